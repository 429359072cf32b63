using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The hero table.
/// </summary>
public class HeroManager : ManagerBase<HeroManager>
{
	public enum eFindHeroKeyType
	{
		HEROINFO_NORMAL,
	}

}
