using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's guild (its info, members and their item scores) and support members, as the guild
/// packets last reported them. Init clears them for a new session.
/// </summary>
public class CommunityInstance : SingletonTemplate<CommunityInstance>
{
	public static GuildInfoAll m_cMyGuild_Info_All = null;
	public static Dictionary<long, GuildMember> m_dicGuildMemberList = new Dictionary<long, GuildMember>();
	public static Dictionary<long, Support> m_dicSupportMemberList = new Dictionary<long, Support>();
	public static Dictionary<long, ItemScoreData> m_dicGuildMemberItemScoreList = new Dictionary<long, ItemScoreData>();

	public void Init()
	{
		m_cMyGuild_Info_All = null;
		m_dicGuildMemberList.Clear();
		m_dicSupportMemberList.Clear();
		m_dicGuildMemberItemScoreList.Clear();
	}
}
