using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The craft screen.
/// </summary>
public class UIProduce : UIBaseInstance
{
	public enum eMainTitleItemType
	{
		NONE,
		EPIC,
		WEAPON,
		ARMOR,
		GUARD,
	}

	public enum eProduceType
	{
		SOUL_CRAFT,
		NONE,
		JEWEL,
	}

}
