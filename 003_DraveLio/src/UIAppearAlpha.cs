/*
 * Shows or hides a group of NGUI sprites and GameObjects together. SetAlpha clamps the value to
 * 0..1 and writes it to every non-null sprite in m_lActiveSpr. SetCharacterRenderer then activates
 * the listed GameObjects only while the alpha is above zero. Enable and Disable set the process
 * flag and apply full or zero alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

public class UIAppearAlpha : MonoBehaviour
{
	public List<UISprite>			m_lActiveSpr;
	public List<GameObject>			m_gObjListMeshRenderer;

	private bool					m_bUpdate;
	private bool					m_bEnableAlphaProcess;

	public void DisableAlpha()
	{
		m_bEnableAlphaProcess = false;
	}

	public void SetAlpha(float _fAlpha)
	{
		// Example: 1.5 becomes 1 and -0.2 becomes 0, and the 0 hides the GameObjects.
		_fAlpha = Mathf.Clamp01 (_fAlpha);
		
		if (null != m_lActiveSpr)
		{
			for(int i = 0 ; i < m_lActiveSpr.Count ; ++i)
			{
				if (null == m_lActiveSpr[i])
					continue;
				m_lActiveSpr[i].alpha = _fAlpha;
			}
		}
		SetCharacterRenderer (_fAlpha);
	}

	public void SetCharacterRenderer(float _fAlpha)
	{
		if (null != m_gObjListMeshRenderer)
		{
			if (m_gObjListMeshRenderer.Count > 0)
			{
				for (int i = 0; i < m_gObjListMeshRenderer.Count; ++i)
				{
					m_gObjListMeshRenderer[i].SetActive(_fAlpha > 0 && true);
				}
			}
		}
	}

	public void Enable()
	{
		m_bEnableAlphaProcess = true;
		SetAlpha (1.0f);
	}

	IEnumerator AppearAlpha()
	{
		if (false == m_bUpdate && true == m_bEnableAlphaProcess)
		{
			m_bUpdate = true;
		}
		yield break;
	}
	
	public void Disable()
	{
		m_bEnableAlphaProcess	= false;
		m_bUpdate				= false;
		SetAlpha (0.0f);
	}

	public void OnDestroy()
	{
		Util.Del < UISprite > (ref m_lActiveSpr);
		
		Util.Del < GameObject > (ref m_gObjListMeshRenderer);
	}

	
	
}
