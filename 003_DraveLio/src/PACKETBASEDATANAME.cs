/// <summary>
/// Status keys of the ordeal sea replies. Values the code does not fix carry their own name.
/// </summary>
public static class PACKETBASEDATANAME
{
	public const string MESSAGE = "MESSAGE";
	public const string RESPONE_CODE = "RESPONE_CODE";
}
