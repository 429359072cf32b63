// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
/// <summary>
/// A WeChat profile as the SDK reports it.
/// </summary>
public class NMWeChatProfile
{
	public string UserID { get; private set; }
	public string Nickname { get; private set; }
	public string Gender { get; private set; }
	public string FigureURL { get; private set; }
	public string FigureURL1 { get; private set; }
	public string FigureURL2 { get; private set; }
	public string FigureURLQQ1 { get; private set; }
	public string FigureURLQQ2 { get; private set; }
	public string Vip { get; private set; }
	public float Level { get; private set; }
	public bool IsVip { get; private set; }
	public long MonthsOfVip { get; private set; }
	public string CreateTime { get; private set; }
	public string NameplateLevel { get; private set; }

	public NMWeChatProfile(string userID, string nickname, string gender, string figureurl, string figureurl1, string figureurl2,
		string figureurlQQ1, string figureurlQQ2, string vip, float level, bool isVip, long monthsOfVip, string createTime, string nameplateLevel)
	{
		UserID = userID;
		Nickname = nickname;
		Gender = gender;
		FigureURL = figureurl;
		FigureURL1 = figureurl1;
		FigureURL2 = figureurl2;
		FigureURLQQ1 = figureurlQQ1;
		FigureURLQQ2 = figureurlQQ2;
		Vip = vip;
		Level = level;
		IsVip = isVip;
		MonthsOfVip = monthsOfVip;
		CreateTime = createTime;
		NameplateLevel = nameplateLevel;
	}

	public override string ToString()
	{
		return string.Format("NMWeChatProfile(userID={0}, nickname={1})", UserID, Nickname);
	}
}
