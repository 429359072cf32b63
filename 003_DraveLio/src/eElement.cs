/// <summary>
/// Columns a table read is ordered by.
/// </summary>
public enum eElement
{
	E_UID,
}
