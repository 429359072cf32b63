using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world boss map (EUI_WORLD_BOSS_WORLDMAP), opened from the lobby and the challenge popup: one
/// slot for each boss of WorldBossManager. Picking a slot sets GlobalVariables.g_cWorldBossInfo and
/// opens that boss's join screen.
/// </summary>
public class UIWorldBossWorldMap : UIBaseInstance
{
	public UIGrid		m_cGrid;

	// 원본 슬롯: the boss's button with its name label, cloned once for each boss.
	public GameObject	m_gObjOriBossSlot;

	private Dictionary<GameObject, WorldBossInfo> m_dicBossSlot = new Dictionary<GameObject, WorldBossInfo>();

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_WORLD_BOSS_WORLDMAP;
		base.Awake();
	}

	public override void Open()
	{
		base.Open();

		// The slots are built on the first open only.
		if (m_dicBossSlot.Count > 0)
			return;

		foreach (WorldBossInfo cInfo in ManagerBase<WorldBossManager>.getInstance().getItemsAll<int, WorldBossInfo>(0).Values)
		{
			GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriBossSlot);
			gObj.name = string.Format("Boss_{0}", cInfo.m_nUID);
			gObj.SetActive(true);
			gObj.GetComponentInChildren<UILabel>().text = cInfo.m_strName;
			m_dicBossSlot.Add(gObj, cInfo);
		}
		m_cGrid.Reposition();
	}

	// 보스 선택
	void OnSelectBoss(GameObject _gObjsender)
	{
		GlobalVariables.g_cWorldBossInfo = m_dicBossSlot[_gObjsender];
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO, false);
	}
}
