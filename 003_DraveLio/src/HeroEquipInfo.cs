/// <summary>
/// A hero placed in a slot of a saved team.
/// </summary>
public class HeroEquipInfo
{
	public long m_lHeroIdx;
}
