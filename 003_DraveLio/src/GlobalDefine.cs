using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Names and paths shared by the screens.
/// </summary>
public static class GlobalDefine
{
	public enum eSTORY_CHAPTER_TYPE
	{
		SC_7,
		SC_8,
		SC_12,
	}

}
