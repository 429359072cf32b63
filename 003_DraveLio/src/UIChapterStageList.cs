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

	/// <summary>
	/// Puts the chapter's stages (the chapter table's list, in order) into the slots: a stage is open when it names
	/// no previous stage or that stage is cleared, and the current one is the first open stage not cleared.
	/// </summary>
	public void SetStageInfo(int _nChapter)
	{
		m_nChapter = _nChapter;
		StageManager cStageManager = ManagerBase<StageManager>.getInstance();
		ChapterInfo cChapter = cStageManager.getItem<ChapterInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_CHAPTER, _nChapter);
		bool bCurrentGiven = false;
		for (int i = 0; i < m_cStageList.Length; ++i)
		{
			StageInfo cStage = (cChapter != null && i < cChapter.GetStageListCount()) ? cStageManager.getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, cChapter.GetStageListUID(i)) : null;
			m_cStageList[i].SetActive(cStage != null);
			if (cStage == null)
				continue;

			StageInfo cPrev = cStage.m_nLimitStage > 0 ? cStageManager.getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, cStage.m_nLimitStage) : null;
			bool bActive = cPrev == null || UserInfo.getInstance().IsClearStage(cPrev.m_nChapter, cPrev.m_nStageCount);
			bool bClear = UserInfo.getInstance().IsClearStage(cStage.m_nChapter, cStage.m_nStageCount);
			bool bCurrent = bActive && !bClear && !bCurrentGiven;
			bCurrentGiven |= bCurrent;
			m_cStageList[i].GetComponentInChildren<UIChapterStage>(true).SetChapterStage(cStage, bActive, bClear, bCurrent);
		}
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
