using System.Collections.Generic;

/// <summary>
/// One saved team of DeckInfoMgr: the hero put in each formation slot, by slot index.
/// </summary>
public class DeckInfo
{
	public Dictionary<int, HeroEquipInfo> m_dicDeckInfo = new Dictionary<int, HeroEquipInfo>();
}
