using UnityEngine;

/// <summary>
/// The defence mode screen (EUI_DEFENCE_MODE, prefab UI_DEFENCE_MODE), opened from the challenge
/// popup. Joining enters the mode on the server (a join of the day is spent) and opens the team
/// screen, which starts the defence battle from here.
/// </summary>
public class UIDefenceMode : UIBaseInstance
{
	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_DEFENCE_MODE;
		base.Awake();
	}

	// 입장 버튼
	void OnJoin(GameObject _gObjsender)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketBase._packetdef.PKDEF_DEFENCE_MODE_ENTER, SuccessEnter);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketBase._packetdef.PKDEF_DEFENCE_MODE_ENTER);
	}

	void SuccessEnter(params object[] _arglist)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE, false);
	}
}
