using System.Data;

/// <summary>
/// Column checks on table rows.
/// </summary>
public static class DataRowExtension
{
	/// <summary>
	/// Whether the row's table has the column.
	/// </summary>
	public static bool ContainsKey(this DataRow _cRow, string _strKey)
	{
		return _cRow != null && _strKey != null && _cRow.Table.Columns.Contains(_strKey);
	}
}
