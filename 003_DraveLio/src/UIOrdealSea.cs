using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ordeal sea screen; bClosingUI is set while it closes. Sailing opens the sea world.
/// </summary>
public class UIOrdealSea : UIBaseInstance
{
	public bool bClosingUI = false;

	public override void Open()
	{
		bClosingUI = false;
		base.Open();
	}

	public override void Close()
	{
		bClosingUI = true;
		base.Close();
		bClosingUI = false;
	}

	// 출항 버튼: the sea's data (the player's ship and stage) is asked, then the sea world opens.
	void OnSail(GameObject _gObjsender)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PACKETNAME.OPEN_ORDEAL_DATA, OpenSeaWorld);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PACKETNAME.OPEN_ORDEAL_DATA);
	}

	void OpenSeaWorld(params object[] _arglist)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD, false);
	}
}
