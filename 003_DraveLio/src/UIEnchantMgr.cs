using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enchant screen.
/// </summary>
public class UIEnchantMgr : UIBaseInstance
{
	public enum eEnchantProcessType
	{
		PT_ENCHANT_EQUIPMENT,
		PT_ITEM_UPGRADE,
		PT_NONE,
	}

}
