using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One item option row.
/// </summary>
public class ItemOptionInfo
{
	public enum eOptionCategoryType
	{
		OpType_None,
		OpType_Fixed,
	}

}
