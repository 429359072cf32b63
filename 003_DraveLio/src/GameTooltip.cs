using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short messages shown over the screen.
/// </summary>
public class GameTooltip : MonoBehaviour
{
	public enum eTooltipType
	{
		E_LOBBY_OPEN_ROOM_DELAY,
	}

}
