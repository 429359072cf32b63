/*
 * Static SetUserInfo accepts a user-list acknowledgement and changes no state.
 */
using Charts;
using packet;

public static class TCPSetInfo
{
	public static void SetUserInfo(packet.ack_user_list _userlist)
	{

	}
}
