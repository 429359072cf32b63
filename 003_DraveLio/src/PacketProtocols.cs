/// <summary>
/// Request keys of the mail slot: receiving one mail.
/// </summary>
public static class PacketProtocols
{
	public const string CL_REQ_RECV_MAIL	= "CL_REQ_RECV_MAIL";
}
