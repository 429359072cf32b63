/// <summary>
/// The stat block of characters, items and abilities: one protected float per ITEMTYPE.eOPTION,
/// read with getStatValue and written with setStatValue / addStatValue. InitValue puts one option
/// back to 0.
/// </summary>
public class BaseStats
{
	public TORRALOR.TorraLorFloat[] m_arrStats = new TORRALOR.TorraLorFloat[(int)ITEMTYPE.eOPTION.MAX];

	public BaseStats()
	{
		for (int i = 0; i < m_arrStats.Length; i++)
			m_arrStats[i] = new TORRALOR.TorraLorFloat();
	}

	protected void InitValue(ITEMTYPE.eOPTION _eOptionType)
	{
		setStatValue(_eOptionType, 0f);
	}

	public float getStatValue(ITEMTYPE.eOPTION _eOptionType)
	{
		int nIdx = (int)_eOptionType;
		if (nIdx < 0 || nIdx >= m_arrStats.Length || m_arrStats[nIdx] == null)
			return 0f;
		return m_arrStats[nIdx].get();
	}

	public void setStatValue(ITEMTYPE.eOPTION _eOptionType, float _fValue)
	{
		int nIdx = (int)_eOptionType;
		if (nIdx < 0 || nIdx >= m_arrStats.Length)
			return;
		if (m_arrStats[nIdx] == null)
			m_arrStats[nIdx] = new TORRALOR.TorraLorFloat();
		m_arrStats[nIdx].set(_fValue);
	}

	public void setStatValue(ITEMTYPE.eOPTION _eOptionType, TORRALOR.TorraLorFloat _Value)
	{
		setStatValue(_eOptionType, _Value == null ? 0f : _Value.get());
	}

	public void addStatValue(ITEMTYPE.eOPTION _eOptionType, float _fValue)
	{
		setStatValue(_eOptionType, getStatValue(_eOptionType) + _fValue);
	}

	public void addStatValue(ITEMTYPE.eOPTION _eOptionType, TORRALOR.TorraLorFloat _Value)
	{
		addStatValue(_eOptionType, _Value == null ? 0f : _Value.get());
	}

	/// <summary>A copy whose stats no longer share protected floats with this one.</summary>
	public virtual object Clone()
	{
		BaseStats cClone = (BaseStats)MemberwiseClone();
		cClone.m_arrStats = new TORRALOR.TorraLorFloat[m_arrStats.Length];
		for (int i = 0; i < m_arrStats.Length; i++)
		{
			cClone.m_arrStats[i] = new TORRALOR.TorraLorFloat();
			cClone.m_arrStats[i].set(getStatValue((ITEMTYPE.eOPTION)i));
		}
		return cClone;
	}
}
