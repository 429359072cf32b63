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
	/// The query of the kind, ordered by the column; {0} is the table. Each enum has one value
	/// (QT_SELECT_BY, E_UID), so this is always a select ordered by UID.
	/// </summary>
	public string getQuery(eQueryType _eType, eElement _eOrderBy)
	{
		return "SELECT * FROM {0} ORDER BY UID";
	}

	/// <summary>
	/// Preference key of a local push's notification id; {0} is the push type.
	/// </summary>
	public string getHotTimeEvent()
	{
		return "LocalPush_{0}";
	}
}
