/// <summary>
/// Status keys of the arena replies. Values the code does not fix carry their own name.
/// </summary>
public static class ProtocolManager
{
	public const string RESPONE_KEY_ERROR_CODE = "RESPONE_KEY_ERROR_CODE";
	public const string RESPONE_KEY_ERROR_DESC = "RESPONE_KEY_ERROR_DESC";
}
