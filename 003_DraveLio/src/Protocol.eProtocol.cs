/// <summary>
/// Protocol ids of the simple net messages that Network.cs sends.
/// </summary>
public partial class Protocol
{
	public enum eProtocol : long
	{
		REQ_LOGIN_1 = 1,
		REQ_LOGOUT_1,
		REQ_PLAY_FINISH,
	}
}
