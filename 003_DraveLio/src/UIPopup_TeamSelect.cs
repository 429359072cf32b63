using UnityEngine;
using Common;

/// <summary>
/// The team save popup of the team screen. In the SELECT_TEAM_IDX step the player picks one of
/// the team buttons (their names carry the team number, from 1); the current stage formation is
/// then saved as that team of DeckInfoMgr and the popup closes.
/// </summary>
public class UIPopup_TeamSelect : UIPopupBase
{
	public enum eTeamSelectStep
	{
		SELECT_TEAM_IDX,
	}

	public GameObject[]		m_arrStepRoot		= null;		// eTeamSelectStep 순서.
	public UISprite[]		m_arrSavedMark		= null;		// 팀 번호 순서, 저장된 팀 표시.

	private eTeamSelectStep	m_eStep				= eTeamSelectStep.SELECT_TEAM_IDX;

	public void SetPopupInfo(eTeamSelectStep _eStep)
	{
		m_eStep = _eStep;

		if (m_arrStepRoot != null)
		{
			for (int i = 0; i < m_arrStepRoot.Length; ++i)
				m_arrStepRoot[i].SetActive(i == (int)m_eStep);
		}

		RefreshSavedMarks();
	}

	private void RefreshSavedMarks()
	{
		if (m_arrSavedMark == null)
			return;

		for (int i = 0; i < m_arrSavedMark.Length; ++i)
			m_arrSavedMark[i].enabled = SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo.ContainsKey(i);
	}

	private void OnSelectTeam(GameObject _gObjsender)
	{
		if (m_eStep != eTeamSelectStep.SELECT_TEAM_IDX || _gObjsender == null)
			return;

		int nTeamNum = 0;
		if (!int.TryParse(Util.getRegexReplace(UNITYg_VALUES.REGEX_NUMBER_PATTERN, _gObjsender.name, string.Empty), out nTeamNum) || nTeamNum <= 0)
			return;

		DeckInfo cDeck = new DeckInfo();
		int[] arrFormation = UserInfo.getInstance().m_cStageFormation.lFormations;
		for (int i = 0; i < arrFormation.Length; ++i)
		{
			HeroEquipInfo cHero = new HeroEquipInfo();
			cHero.m_lHeroIdx = arrFormation[i];
			cDeck.m_dicDeckInfo[i] = cHero;
		}

		SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo[nTeamNum - 1] = cDeck;

		ClosePopup();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<GameObject>(ref m_arrStepRoot);
		Util.Del<UISprite>(ref m_arrSavedMark);
	}
}
