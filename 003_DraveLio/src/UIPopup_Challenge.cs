using UnityEngine;
using Common;

/// <summary>
/// The challenge mode popup of the lobby: one button per challenge content (defence, infinity
/// tower, ordeal sea, world boss), each locked while its building is not open. A button's click
/// arrives here and opens that content's screen.
/// </summary>
public class UIPopup_Challenge : UIPopupBase
{
	public GameObject	m_gObjLockDefence		= null;
	public GameObject	m_gObjLockInfinityTower	= null;
	public GameObject	m_gObjLockOrdealSea		= null;
	public GameObject	m_gObjLockWorldBoss		= null;

	public void SetPopupInfo()
	{
		SetLock(m_gObjLockDefence,			UIMainLobby.eLobbyMenuType.DEFENCE_MODE);
		SetLock(m_gObjLockInfinityTower,	UIMainLobby.eLobbyMenuType.INFINITY_TOWER);
		SetLock(m_gObjLockOrdealSea,		UIMainLobby.eLobbyMenuType.ORDEAL_SEA);
		SetLock(m_gObjLockWorldBoss,		UIMainLobby.eLobbyMenuType.WORLD_BOSS);
	}

	private void SetLock(GameObject _gObjLock, UIMainLobby.eLobbyMenuType _eType)
	{
		if (_gObjLock != null)
			_gObjLock.SetActive(Util.LobbyBuildingState(_eType) != COMMONTYPE.eBuildingState.OPEN);
	}

	void OnDefenceMode()	{ OpenContent(UIMainLobby.eLobbyMenuType.DEFENCE_MODE,		eUI_InstanceType.EUI_DEFENCE_MODE); }
	void OnInfinityTower()
	{
		// The tower screen shows the player's and the guild's floors: their info is asked first.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("v1/infinitytower/info", _args => OpenContent(UIMainLobby.eLobbyMenuType.INFINITY_TOWER, eUI_InstanceType.EUI_INFINITY_TOWER));
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("v1/infinitytower/info");
	}
	void OnOrdealSea()		{ OpenContent(UIMainLobby.eLobbyMenuType.ORDEAL_SEA,		eUI_InstanceType.EUI_ORDEAL_SEA); }
	void OnWorldBoss()		{ OpenContent(UIMainLobby.eLobbyMenuType.WORLD_BOSS,		eUI_InstanceType.EUI_WORLD_BOSS_WORLDMAP); }

	/// <summary>
	/// A closed content shows its lock message instead (the state check does it).
	/// </summary>
	private void OpenContent(UIMainLobby.eLobbyMenuType _eType, eUI_InstanceType _eView)
	{
		if (Util.LobbyBuildingState(_eType, true) != COMMONTYPE.eBuildingState.OPEN)
			return;

		ClosePopup();
		UI_Manager.Instance.OpenView(_eView, false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<GameObject>(ref m_gObjLockDefence);
		Util.Del<GameObject>(ref m_gObjLockInfinityTower);
		Util.Del<GameObject>(ref m_gObjLockOrdealSea);
		Util.Del<GameObject>(ref m_gObjLockWorldBoss);
	}
}
