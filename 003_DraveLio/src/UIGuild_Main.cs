using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild screen. It holds the management view (my guild, or the recommend/search lists when
/// the account has none) and the player's authority in the guild.
/// </summary>
public class UIGuild_Main : UIBaseInstance
{
	public enum eScreenDepth_Guild
	{
		ESDG_GUILD_MANAGE_GUEST,
		ESDG_GUILD_MANAGE,
	}

	/// <summary>The values are the member grades the server sends (GuildInfoAll.grade).</summary>
	public enum eGuildAuthorityType
	{
		EGMT_LEADER,
		EGMT_SECOND_LEADER,
		EGMT_NOMAL_MEMBER,
	}

	public UIGuild_Manage m_cGuild_Manage;

	/// <summary>GUEST while another guild is shown, MANAGE for the account's own guild.</summary>
	[HideInInspector]
	public eScreenDepth_Guild m_eCurScreenDepth = eScreenDepth_Guild.ESDG_GUILD_MANAGE;

	private eGuildAuthorityType m_eAuthorityType = eGuildAuthorityType.EGMT_NOMAL_MEMBER;

	public eGuildAuthorityType GuildAuthorityType
	{
		get { return m_eAuthorityType; }
		set { m_eAuthorityType = value; }
	}

	/// <summary>
	/// Reads the authority from the account's guild (CommunityInstance.m_cMyGuild_Info_All) and
	/// rebuilds the management view.
	/// </summary>
	public void Init()
	{
		GuildInfoAll cMyGuild = CommunityInstance.m_cMyGuild_Info_All;
		if (cMyGuild != null && Enum.IsDefined(typeof(eGuildAuthorityType), cMyGuild.grade))
			m_eAuthorityType = (eGuildAuthorityType)cMyGuild.grade;
		else
			m_eAuthorityType = eGuildAuthorityType.EGMT_NOMAL_MEMBER;

		m_eCurScreenDepth = eScreenDepth_Guild.ESDG_GUILD_MANAGE;

		if (m_cGuild_Manage != null)
		{
			m_cGuild_Manage.m_cGuildMain = this;
			m_cGuild_Manage.Init(m_eAuthorityType);
		}
	}
}
