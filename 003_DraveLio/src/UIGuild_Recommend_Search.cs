using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild lists for an account without a guild: the recommended guilds and the guilds the
/// account asked to join (at most m_nMaxRequestCount). The dictionaries are filled by the guild
/// packets, keyed by guildSeq.
/// </summary>
public class UIGuild_Recommend_Search : MonoBehaviour
{
	public Dictionary<int, GuildObject> m_dicGuildList = new Dictionary<int, GuildObject>();
	public Dictionary<int, GuildObject> m_dicJoinMineRequestList = new Dictionary<int, GuildObject>();

	[HideInInspector]
	public List<UIGuild_Slot_Small> m_cGuildSlotList_Recommend = new List<UIGuild_Slot_Small>();
	[HideInInspector]
	public List<UIGuild_Slot_Small> m_cGuildSlotList_Request = new List<UIGuild_Slot_Small>();

	public UIScrollView m_cSV_Recommend_List;
	public UIGrid m_cGrid_Recommend_List;
	public UIScrollView m_cSV_JoinRequest_List;
	public UIGrid m_cGrid_JoinRequest_List;

	/// <summary>"n/max" count of the join requests.</summary>
	public UILabel m_lblWail_Count_Value;

	/// <summary>Shown while the request list is empty.</summary>
	public UISprite m_sprEctImg;

	public int m_nMaxRequestCount = 3;

	public void OnDestroy()
	{
		m_dicGuildList.Clear();
		m_dicJoinMineRequestList.Clear();
		Common.Util.Del(ref m_cGuildSlotList_Recommend);
		Common.Util.Del(ref m_cGuildSlotList_Request);
		Common.Util.Del(ref m_cSV_Recommend_List);
		Common.Util.Del(ref m_cGrid_Recommend_List);
		Common.Util.Del(ref m_cSV_JoinRequest_List);
		Common.Util.Del(ref m_cGrid_JoinRequest_List);
		Common.Util.Del(ref m_lblWail_Count_Value);
		Common.Util.Del(ref m_sprEctImg);
	}
}
