using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ranking requests: Init (a step of the login sequence) asks for the player's ranking info.
/// </summary>
public class RankingInstance : SingletonTemplate<RankingInstance>
{
	public const string RANKING_MY_INFO = "ranking/myInfo";

	/// <summary>
	/// The next login step runs once the request is sent, whatever the answer: Packet_Ranking's
	/// reply only reports failures and calls no callback.
	/// </summary>
	public void Init(params object[] _arglist)
	{
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(RANKING_MY_INFO);
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN);
	}
}
