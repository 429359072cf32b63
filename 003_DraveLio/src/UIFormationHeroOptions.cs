using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The hero list of the team screen: one UIFormationHeroOptionSlot per hero the player owns,
/// marked when the hero is in the formation the screen edits (the arena formation in arena mode,
/// the stage formation otherwise). Slots are kept by hero UID.
/// </summary>
public class UIFormationHeroOptions : MonoBehaviour
{
	public UIGrid										m_cGrid			= null;
	public UIScrollView									m_cScrollView	= null;
	public GameObject									m_gObjOriSlot	= null;

	private Dictionary<int, UIFormationHeroOptionSlot>	m_dicSlots		= new Dictionary<int, UIFormationHeroOptionSlot>();

	public Dictionary<int, UIFormationHeroOptionSlot> GetAllSlots()
	{
		return m_dicSlots;
	}

	public UIFormationHeroOptionSlot GetOptionSlot(int _nCharUID)
	{
		UIFormationHeroOptionSlot cSlot = null;
		m_dicSlots.TryGetValue(_nCharUID, out cSlot);
		return cSlot;
	}

	/// <summary>
	/// Builds a slot for every owned hero, making new slots only for heroes not listed yet.
	/// </summary>
	public void RefreshLists()
	{
		Dictionary<long, InvenHeroInfo> dicHeroes = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();

		foreach (KeyValuePair<long, InvenHeroInfo> pair in dicHeroes)
		{
			InvenHeroInfo cHero = pair.Value;
			if (cHero == null || cHero.getHeroInfo() == null)
				continue;

			UIFormationHeroOptionSlot cSlot = GetOptionSlot(cHero.code);
			if (cSlot == null)
			{
				GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriSlot);
				gObj.SetActive(true);
				cSlot = gObj.GetComponent<UIFormationHeroOptionSlot>();
				m_dicSlots.Add(cHero.code, cSlot);
			}

			cSlot.SetSlot(cHero, IsOnFormation(cHero.code));
		}

		if (m_gObjOriSlot != null)
			m_gObjOriSlot.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// Marks each slot again from the formation, after the formation was replaced.
	/// </summary>
	public void RefreshSelectInfo()
	{
		foreach (KeyValuePair<int, UIFormationHeroOptionSlot> pair in m_dicSlots)
		{
			pair.Value.Activate(IsOnFormation(pair.Key));
		}
	}

	private bool IsOnFormation(int _nCharUID)
	{
		UITeamManage cTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if (cTeamManage != null && cTeamManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_ARENA)
			return UserInfo.getInstance().IsOnArenaFormation(_nCharUID);

		return UserInfo.getInstance().IsOnFormation(_nCharUID);
	}

	public void OnDestroy()
	{
		Util.Del<UIGrid>(ref m_cGrid);
		Util.Del<UIScrollView>(ref m_cScrollView);
		Util.Del<GameObject>(ref m_gObjOriSlot);
		Util.Del<int, UIFormationHeroOptionSlot>(ref m_dicSlots);
	}
}
