using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The in-game result screen. The modes fill the rewards with setRewardResult, then open the
/// screen with the Show*Result call of their mode; m_cWin shows a win, m_gObjLose a loss.
/// </summary>
public class UIInGameResult : MonoBehaviour
{
	public UIInGame_Win m_cWin = null;
	public GameObject m_gObjLose = null;
	public GameObject m_gObjEnding = null;
	public UILabel m_lblAccountExp = null;
	public UILabel m_lblHeroExp = null;
	public UILabel m_lblMoney = null;
	public UILabel m_lblPoint = null;
	public UISprite[] m_sprRankStar = null;

	[HideInInspector]
	public int m_nTotalExp = 0;
	[HideInInspector]
	public int m_nTotalMoney = 0;
	/// <summary>Called once the win screen is shown, so a tutorial can show its skip button.</summary>
	public BaseDelegate.delegateFunc m_dgDelaySkipBtnForTutorial = null;

	/// <summary>
	/// Sums the money and items dropped by the enemies the player killed. A loss earns nothing.
	/// Returns the items as UID to count.
	/// </summary>
	public Dictionary<int, int> setRewardResult(bool _bIsWin)
	{
		Dictionary<int, int> dicReward = new Dictionary<int, int>();
		m_nTotalMoney = 0;
		if (_bIsWin == false || InGameLoader.m_cInGameMain == null)
			return dicReward;

		List<InGameMonsterDropItem> listDrop = InGameLoader.m_cInGameMain.m_listDropInfo;
		for (int i = 0; i < listDrop.Count; ++i)
		{
			if (listDrop[i] == null || listDrop[i].m_bDead == false)
				continue;
			m_nTotalMoney += listDrop[i].m_nMoney;
			if (listDrop[i].m_listItems == null)
				continue;
			for (int j = 0; j < listDrop[i].m_listItems.Count; ++j)
			{
				int nUID = listDrop[i].m_listItems[j];
				dicReward[nUID] = dicReward.ContainsKey(nUID) ? dicReward[nUID] + 1 : 1;
			}
		}
		return dicReward;
	}

	private void Open(bool _bIsWin)
	{
		gameObject.SetActive(true);
		if (m_cWin != null)
			m_cWin.gameObject.SetActive(_bIsWin);
		if (m_gObjLose != null)
			m_gObjLose.SetActive(!_bIsWin);
		if (_bIsWin && m_cWin != null)
			m_cWin.Show();
		if (_bIsWin && m_dgDelaySkipBtnForTutorial != null)
			m_dgDelaySkipBtnForTutorial();
	}

	private void SetLabel(UILabel _lbl, int _nValue)
	{
		if (_lbl != null)
			_lbl.text = _nValue.ToString();
	}

	public void ShowResult(bool _bIsWin, int _nTotalExp, int _nHeroExp, int _nRank, int _nMoney, int _nCash, int _nStartLevel, int _nStartExp)
	{
		m_nTotalExp = _nTotalExp;
		Open(_bIsWin);
		SetLabel(m_lblAccountExp, _nTotalExp);
		SetLabel(m_lblHeroExp, _nHeroExp);
		SetLabel(m_lblMoney, _nMoney);
		if (m_sprRankStar != null)
		{
			for (int i = 0; i < m_sprRankStar.Length; ++i)
				m_sprRankStar[i].enabled = i < _nRank;
		}
	}

	public void ShowRaidResult(bool _bIsWin, int _nAccExp, int _nCharExp, int _nMoney, int _nValue1, int _nValue2, int _nStartLevel, int _nStartExp)
	{
		m_nTotalExp = _nAccExp;
		Open(_bIsWin);
		SetLabel(m_lblAccountExp, _nAccExp);
		SetLabel(m_lblHeroExp, _nCharExp);
		SetLabel(m_lblMoney, _nMoney);
	}

	public void ShowPVPResult(bool _bIsWin, int _nStartLevel, int _nStartExp, int _nPoint, int _nRank)
	{
		Open(_bIsWin);
		SetLabel(m_lblPoint, _nPoint);
	}

	public void ShowOrdealSeaResult(bool _bIsWin)
	{
		Open(_bIsWin);
		SetLabel(m_lblMoney, m_nTotalMoney);
	}

	public void ShowInfinityTowerResult(bool _bIsWin, COMMONTYPE.eREWARDTYPE _eRewardType, int _nRewardUID, int _nRewardCount)
	{
		Open(_bIsWin);
		if (_nRewardCount >= 0)
			SetLabel(m_lblMoney, _nRewardCount);
	}

	public void SetArenaPoint(int _nPoint)
	{
		SetLabel(m_lblPoint, _nPoint);
	}

	public void SetRaidPoint(int _nPoint)
	{
		SetLabel(m_lblPoint, _nPoint);
	}

	/// <summary>True while the ending panel of the last stage is open.</summary>
	public bool IsOpenEnding()
	{
		return m_gObjEnding != null && m_gObjEnding.activeSelf;
	}

	/// <summary>Leaves the result screen for the lobby (the back key).</summary>
	public void GoBack()
	{
		if (InGameLoader.m_cInGameMain != null)
			InGameLoader.m_cInGameMain.ReturnUIMain();
	}
}
