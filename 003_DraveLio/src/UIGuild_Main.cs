using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild screen.
/// </summary>
public class UIGuild_Main : UIBaseInstance
{
	public enum eScreenDepth_Guild
	{
		ESDG_GUILD_MANAGE_GUEST,
		ESDG_GUILD_MANAGE,
	}

	public enum eGuildAuthorityType
	{
		EGMT_LEADER,
		EGMT_SECOND_LEADER,
		EGMT_NOMAL_MEMBER,
	}

}
