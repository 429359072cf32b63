/// <summary>
/// Table names and key columns of the invite data.
/// </summary>
public static class In_DATA_TABLE
{
	public const string InviteRewardInfo = "InviteRewardInfo";
	public const string InviteRewardInfoKey = "grade";
}
