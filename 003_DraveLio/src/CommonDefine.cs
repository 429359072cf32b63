/// <summary>
/// Server result codes of the book replies.
/// </summary>
public static class CommonDefine
{
	/// <summary>
	/// 0 is success, as in every other reply.
	/// </summary>
	public enum EErrorInfoServerPacket
	{
		EEISP_OK = 0,
	}
}
