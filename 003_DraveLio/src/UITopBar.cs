using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar at the top of the lobby screens with the player's goods.
/// </summary>
public class UITopBar : MonoBehaviour
{
	public enum eRefreshType
	{
		RT_ALL,
		RT_NONE,
		RT_AP,
		RT_CASH,
		RT_GOLD,
		RT_RAID_P,
		RT_ARENA_P,
		RT_GUILD_P,
		RT_DEFENCE_MODE_JOIN_COUNT,
	}

	public enum eTopBarTitleType
	{
		TTT_HERO,
		TTT_COLLECTION,
		TTT_CRAFT,
	}

	public enum eTopBarType
	{
		ETBT_ARENA,
		ETBT_RAID,
		ETBT_ORDEAL_SEA_WORLD,
		ETBT_INFINITY_TOWER,
		ETBT_DEFENCE_MODE,
		ETBT_NORMAL,
	}

}
