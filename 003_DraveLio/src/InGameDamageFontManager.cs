using UnityEngine;

/// <summary>
/// Pool of the in-game damage labels, cloned from InGameLoader's damage font template under the
/// damage font parent. A label is taken with GetUseableFont and freed by its DamageLabel.
/// </summary>
public class InGameDamageFontManager
{
	public const int FONT_COUNT = 20;
	private ActorDamageFont[] m_arrDamageFont = new ActorDamageFont[FONT_COUNT];
	private System.Collections.Generic.List<Texture_Plane> m_listTexturePlane = new System.Collections.Generic.List<Texture_Plane>();
	private bool m_bCreated = false;

	public void AddDamageFont()
	{
		if (m_bCreated || InGameLoader.m_gObjDamageFont == null)
			return;

		Transform tmParent = InGameLoader.m_gObjDmgFontParent != null ? InGameLoader.m_gObjDmgFontParent.transform : null;
		for (int i = 0; i < m_arrDamageFont.Length; ++i)
		{
			m_arrDamageFont[i] = new ActorDamageFont();
			m_arrDamageFont[i].m_bUse = false;
			m_arrDamageFont[i].m_gObj = Object.Instantiate(InGameLoader.m_gObjDamageFont) as GameObject;
			m_arrDamageFont[i].m_gObj.name = string.Format("{0}_Parent_{1}", InGameLoader.m_gObjDamageFont.name, i);

			Transform tmDamageFont = m_arrDamageFont[i].m_gObj.transform;
			tmDamageFont.parent = tmParent;
			tmDamageFont.localScale = Vector3.one;
			tmDamageFont.localPosition = Vector3.zero;
			tmDamageFont.localRotation = Quaternion.identity;

			m_arrDamageFont[i].m_cScript = m_arrDamageFont[i].m_gObj.GetComponent<DamageLabel>();
			m_arrDamageFont[i].m_cScript.SetDamageFontClass(m_arrDamageFont[i]);
			m_arrDamageFont[i].m_gObj.SetActive(false);
		}
		m_bCreated = true;
	}

	public ActorDamageFont GetUseableFont()
	{
		AddDamageFont();
		for (int i = 0; i < m_arrDamageFont.Length; ++i)
		{
			if (m_arrDamageFont[i].m_bUse == false)
			{
				m_arrDamageFont[i].m_gObj.SetActive(true);
				return m_arrDamageFont[i];
			}
		}
		// When every label is in use, the last one is reused.
		return m_arrDamageFont[m_arrDamageFont.Length - 1];
	}

	/// <summary>Gives every depth type its own band of 30 depths, in pool order.</summary>
	public void SortDamageUI()
	{
		int[] arrSize = new int[(int)DefineDB.eFONT_PLACE_TYPE.MAX];
		for (int i = 0; i < m_arrDamageFont.Length; ++i)
		{
			if (m_arrDamageFont[i] == null || m_arrDamageFont[i].m_bUse == false)
				continue;

			int zType = (int)m_arrDamageFont[i].m_cScript.DepthType;
			int nDepth = zType * 30;
			arrSize[zType] = m_arrDamageFont[i].m_cScript.SetDamageUIDepth(nDepth + arrSize[zType]) - nDepth;
		}
	}

	/// <summary>A free texture plane; a new one is made when all are in use.</summary>
	public Texture_Plane GetUseableTexturePlane()
	{
		for (int i = 0; i < m_listTexturePlane.Count; ++i)
		{
			if (m_listTexturePlane[i] != null && m_listTexturePlane[i].m_bUse == false)
				return m_listTexturePlane[i];
		}

		GameObject gObjPlane = GameObject.CreatePrimitive(PrimitiveType.Quad);
		gObjPlane.name = string.Format("Texture_Plane_{0}", m_listTexturePlane.Count);
		if (InGameLoader.m_gObjDmgFontParent != null)
			gObjPlane.transform.parent = InGameLoader.m_gObjDmgFontParent.transform;
		Texture_Plane cPlane = gObjPlane.AddComponent<Texture_Plane>();
		gObjPlane.SetActive(false);
		m_listTexturePlane.Add(cPlane);
		return cPlane;
	}
}
