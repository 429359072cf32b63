/// <summary>
/// Request keys of the mailbox screen: the mail list and receiving all mails.
/// </summary>
public partial class Protocol
{
	public static class ePacketIndex
	{
		public const string C2G_MAIL_LIST	= "C2G_MAIL_LIST";
		public const string C2G_MAIL_RECV	= "C2G_MAIL_RECV";
	}
}
