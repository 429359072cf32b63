using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chapter of the world map: its stage slots, the chapter's character and whether its stage
/// list is shown.
/// </summary>
public class UIChapterStageList : MonoBehaviour
{
	/// <summary>
	/// The stage slots of the chapter, in order.
	/// </summary>
	public GameObject[] m_cStageList;
	public GameObject m_gObjStageListRoot;
	public UI3DCharacterLoad m_cCharacter;
	public UIWorldMap m_cParentClass;

	public int m_nChapter = 0;

	public void SetStageInfo(int _nChapter)
	{
		m_nChapter = _nChapter;
	}

	public void SetShowStageList(bool _bShow)
	{
		if (m_gObjStageListRoot != null)
			m_gObjStageListRoot.SetActive(_bShow);
	}

	/// <summary>
	/// Shows the chapter's character only on the chapter open now.
	/// </summary>
	public void SetShowCharacter(int _nOpenChapter)
	{
		if (m_cCharacter != null)
			m_cCharacter.gameObject.SetActive(m_nChapter == _nOpenChapter);
	}

	public void UpdateCharacter()
	{
		SetShowCharacter(UserInfo.getInstance().m_nOpenChapterID);
	}
}
