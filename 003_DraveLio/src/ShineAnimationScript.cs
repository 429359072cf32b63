/*
 * Sweeps a texture offset across materials loaded from the graphic asset bundle, producing a
 * repeating shine. A subclass fills m_szPathOfMaterials and m_szTexPropertyName, calls init to
 * load each material at the start offset, then calls updateMaterial every frame to advance the
 * cycle.
 */
using UnityEngine;

public class ShineAnimationScript : MonoBehaviour 
{
	readonly private Vector2 MATERIAL_START_POS = new Vector2(-0.2f, 0.0f);
	readonly private Vector2 MATERIAL_END_POS = new Vector2(2.8f, 0.0f);
	readonly private float MATERIAL_PLAY_TIME = 0.5f;
	readonly private int NUM_OF_MATERIAL_ANIME_STEP = 3;
	
	private Material[] m_AttrMaterials = null;
	private float m_fMaterialsLerpOffset = 0.0f;
	/// <summary>
	/// Phase counter modulo 3: 0 sweeps forward, 1 sweeps back and 2 is a pause.
	/// </summary>
	private int m_nMaterialStatsCount = 0;
	private bool m_bIsWait = false;
    protected string m_szTexPropertyName = null;
	protected int m_nNumOfMaterial = 0;
    protected string[] m_szPathOfMaterials = null;
	
	private void Awake() {}
	
	protected virtual bool init()
	{
        if (m_szPathOfMaterials.Length <= 0)
		{
			return false;
		}
        if (m_szTexPropertyName == null)
        {
            return false;
        }
		
		m_nNumOfMaterial = m_szPathOfMaterials.Length;

		if(m_nNumOfMaterial == 0)
		{
			return true;
		}

        m_AttrMaterials = new Material[m_nNumOfMaterial];
		m_nMaterialStatsCount = 0;
		m_fMaterialsLerpOffset = 0.0f;

        for (int i = 0; i < m_nNumOfMaterial; i++)
        {
			m_AttrMaterials[i] = Common.Util.getObject<Material>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_szPathOfMaterials[i]);
			if (m_AttrMaterials[i] != null)
			{
				m_AttrMaterials[i].SetTextureOffset(m_szTexPropertyName, MATERIAL_START_POS);
			}
        }

		return true;
	}
	
	protected virtual void updateMaterial()
	{
		if (m_szTexPropertyName == null)
		{
			return ;
		}
		if (m_nNumOfMaterial <= 0)
		{
			return ;
		}
		
		float fRate = 1.0f / MATERIAL_PLAY_TIME;
		// At a time scale of 1 the offset moves 2 per second, so each phase lasts 0.5 s; phase 1
		// counts down.
		m_fMaterialsLerpOffset += (Time.deltaTime * Time.timeScale * fRate) * (m_nMaterialStatsCount == 1 ? -1 : 1);
		
		// During the pause the materials are not written, so they stay at the start offset set on
		// the last frame of the back sweep.
		if(m_bIsWait)
		{
			if(m_fMaterialsLerpOffset >= 1.0f)
			{
				m_bIsWait = false;
				m_fMaterialsLerpOffset = 0.0f;
				m_nMaterialStatsCount = ++m_nMaterialStatsCount % NUM_OF_MATERIAL_ANIME_STEP;
			}
			
			return ;
		}
		
		if(m_fMaterialsLerpOffset >= 1.0f)
		{
			m_fMaterialsLerpOffset = 1.0f;
			m_nMaterialStatsCount = ++m_nMaterialStatsCount % NUM_OF_MATERIAL_ANIME_STEP;
		}
		else if(m_fMaterialsLerpOffset <= 0.0f)
		{
			m_fMaterialsLerpOffset = 0.0f;
			m_nMaterialStatsCount = ++m_nMaterialStatsCount % NUM_OF_MATERIAL_ANIME_STEP;
			m_bIsWait = true;
		}
		
		// Entries that failed to load are null and skipped.
		for (int i = 0; i < m_nNumOfMaterial; i++)
		{
			if (m_AttrMaterials[i] != null)
			{
				m_AttrMaterials[i].SetTextureOffset(m_szTexPropertyName, Vector2.Lerp(MATERIAL_START_POS, MATERIAL_END_POS, m_fMaterialsLerpOffset));
			}
		}
	}
	public virtual void OnDestroy()
	{
	}
}
