using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The hero house table.
/// </summary>
public class HeroHouseManager : ManagerBase<HeroHouseManager>
{
}
