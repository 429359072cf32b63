/// <summary>
/// Names shared by the screens: the game camera, preload prefix, sound and effect keys, and
/// request names.
/// </summary>
public static class GlobalDefine
{
	/// <summary>
	/// Story chapters with their own boss appearance.
	/// </summary>
	public enum eSTORY_CHAPTER_TYPE
	{
		SC_7 = 7,
		SC_8 = 8,
		SC_12 = 12,
	}

	/// <summary>Name of the in-game camera object.</summary>
	public const string g_strGameCamera = "GameCamera";

	/// <summary>Prefix of effect paths that are preloaded; it is stripped before loading.</summary>
	public const string g_strPreLoadPath = "PreLoad/";

	/// <summary>Language marker of English clients.</summary>
	public const string g_strDefCheckStrEn = "en";

	public const string g_strGamePreArcherOpeningEffectSoundKey = "PreArcher_Opening";
	public const string g_strGamePreArcherHitSoundKey = "PreArcher_Hit";
	public const string g_strGamePreArcherHitSoundKeyKR = "PreArcher_Hit_KR";
	public const string g_strGamePreSwordHitEffectSoundKey = "PreSword_Hit";
	public const string g_strGamePreHitEffect = "PreHitEffect";
	public const string g_strGamePreMeetHITEffect = "PreMeetHitEffect";

	/// <summary>Guild emblem shown when there is none.</summary>
	public const string c_Empty = "Empty";

	/// <summary>Request for the guild info of the ordeal sea: PacketGuild's guild info request.</summary>
	public const string c_strCmdOrdealGetGuildInfo = PacketStructures.ePacketType_Guild.ePACKET_C_1909;
}
