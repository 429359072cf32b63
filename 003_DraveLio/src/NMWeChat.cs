// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
using System.Collections.Generic;

/// <summary>
/// The WeChat channel of the SDK: the answers of its profile and friend requests (the native side
/// answers through BribeZaController).
/// </summary>
public class NMWeChat
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMWeChatProfile profile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMWeChatProfile> appFriendProfileList, List<NMWeChatProfile> nonAppFriendProfileList);
}
