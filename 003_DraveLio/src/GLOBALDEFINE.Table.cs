/// <summary>Values shared by the table readers.</summary>
public static class GLOBALDEFINE
{
	public const string STR_EMPTY_STRING = "";
}
