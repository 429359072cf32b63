/// <summary>
/// Kinds of table read.
/// </summary>
public enum eQueryType
{
	QT_SELECT_BY,
}
