/// <summary>
/// Builds the SQL text of the table reads ({0} is the table) and the preference keys of the local
/// pushes ({0} is the push type).
/// </summary>
public class CQuery
{
	private static CQuery s_instance;

	public static CQuery Inst()
	{
		if (s_instance == null)
			s_instance = new CQuery();
		return s_instance;
	}

	/// <summary>
	/// The query of the kind, ordered by the column; {0} is the table.
	/// </summary>
	public string getQuery(eQueryType _eType, eElement _eOrderBy)
	{
		switch (_eType)
		{
			case eQueryType.QT_SELECT_BY:
				return "SELECT * FROM {0} ORDER BY " + GetColumnName(_eOrderBy);
		}
		return "SELECT * FROM {0}";
	}

	private static string GetColumnName(eElement _eElement)
	{
		switch (_eElement)
		{
			case eElement.E_UID: return "UID";
		}
		return "UID";
	}

	/// <summary>
	/// Preference key of a local push's notification id; {0} is the push type.
	/// </summary>
	public string getHotTimeEvent()
	{
		return "LocalPush_{0}";
	}
}
