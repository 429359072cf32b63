/// <summary>
/// Pieces of the SQLite queries the table managers build: Query_Table starts a select on a table,
/// Query_Where and the FIELD_WHERE formats add conditions, and the rules turn the separators of a
/// table cell into tags.
/// </summary>
public static class XlsTableBase
{
	public const string Query_Table = "SELECT * FROM {0} WHERE 1=1";
	public const string Query_Where = " AND {0}";
	public const string Rule_Separator = "|";
	public const string Rule_Tag = ",";
}
