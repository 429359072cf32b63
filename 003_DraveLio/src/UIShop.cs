using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop screen.
/// </summary>
public class UIShop : UIBaseInstance
{
	public enum eShopCategoryType
	{
		ESCT_ARENA,
		ESCT_RAID,
		ESCT_SOUL,
		ESCT_CASH,
		ESCT_GOLD,
		ESCT_AP,
		ESCT_EVENT,
		ESCT_NONE,
		ESCT_SUMMON,
		ESCT_SUMMON_SPECIAL,
	}

	public enum eShopType
	{
		EST_NORMAL_MONTH,
		EST_NORMAL_GROTH,
		EST_EVENT_LIMIT,
		EST_EVENT_PACKEGE,
		EST_NORMAL,
	}

	public enum eShopProductType
	{
		ITEM,
		SUMMON,
		AP,
		CASH,
		GOLD,
	}

}
