/// <summary>Resource slots of skills and characters used by the skill directions.</summary>
public enum eRESOURCEINFO
{
	/// <summary>Start effect of a skill (SkillInfo.IDX_RES_ACTIVE_ANI slot).</summary>
	RES_SUB_NORMAL_EFFECT = 6,
	/// <summary>Effect of the archer's left skill (SkillInfo.IDX_RES_NAME slot).</summary>
	RES_SUB_LEFT_SKILL_EFFECT = 10,
	/// <summary>Big face of a hero (ObjectStats.IDX_RES_SKILL_CUTIN_ICON_1).</summary>
	RES_EACH_CHAR_HERO_PRIVATE_BIG = 12,
}

/// <summary>The active skill clips, under the names of the skeletal animation set.</summary>
public enum ANIMATION_CLIP
{
	Active_Skill_Skeletal_001 = eANIMATIONCLIP.Skill_Attack_001,
	Active_Skill_Skeletal_006 = eANIMATIONCLIP.Skill_Attack_006,
}

/// <summary>Request keys of the ordeal sea.</summary>
public static class NetworkConstants
{
	public static class ePACKET_TYPE
	{
		public const string ORDEALSEA_END_SEND = "ORDEALSEA_END_SEND";
	}
}

/// <summary>Log texts of the puzzle-style checks of the extension actors.</summary>
public static class PuzzleException
{
	public enum INFO
	{
		INFO_EXTENSIONOBJECT_INVALIDTARGET,
	}

	public static string Message(INFO _eInfo)
	{
		switch (_eInfo)
		{
			case INFO.INFO_EXTENSIONOBJECT_INVALIDTARGET:
				return "Extension object has no valid target.";
		}
		return _eInfo.ToString();
	}
}

/// <summary>ResourceManager lists read by the in-game loaders.</summary>
public enum eMultiype
{
	INGAME = 6,
}

/// <summary>Request keys of the stage result.</summary>
public static class ProtocolRequestPacketType
{
	/// <summary>Reports a cleared normal stage.</summary>
	public const string PLAY_NORMAL_RES = "game/ingame/clear";
}

/// <summary>Parameter names of the requests; getName gives the name sent to the server.</summary>
public enum ProtocolParam
{
	FriendCash,
	RepCharUid,
	LeaderBSkillIndex,
}

public static class ProtocolParamExtension
{
	/// <summary>The parameter name as the server reads it: the first letter in lower case.</summary>
	public static string getName(this ProtocolParam _eParam)
	{
		string strName = _eParam.ToString();
		return char.ToLowerInvariant(strName[0]) + strName.Substring(1);
	}
}

/// <summary>Line-up slots of the four story heroes.</summary>
public enum eACTOR_CORD_DISTINCTION
{
	FIRST,
	SECOND,
	THIRD,
	FOURTH,
	MAX,
}

/// <summary>Resource slot of a skill that names the caster's facial (SkillInfo.IDX_RES_ACTMSG_EFF).</summary>
public enum eSKILL_LEVEL
{
	CUR = 0,
}

/// <summary>Name UI prefabs are loaded under.</summary>
public static class ASSETBUNDLE_PATH
{
	public const string UI_PREFAB_PATH = "UI";
}

/// <summary>Resource folders of the in-game effects.</summary>
public static class Resources_Manager
{
	public static string ObjectPath()
	{
		return ObjectConstValues.OBJECTRESOURCE_PATH;
	}
}

/// <summary>Formation slots of the performers of a meet event.</summary>
public enum ePerformerFormation
{
	PERFORMER_2 = 1,
}
