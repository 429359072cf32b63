/// <summary>
/// Holds an integer type and a format string, both set by the constructor.
/// </summary>
public class SkillDesc
{
	public SkillDesc( int _nType, string _strFormat )
	{
		m_nType = _nType;
		m_strFormat = _strFormat;
	}

	public int		m_nType;
	public string	m_strFormat;
};
