namespace COMMONTYPE
{
	/// <summary>Resource slots of skills and characters (see SkillInfo's and ObjectStats' IDX_RES_*).</summary>
	public enum eRESOURCE
	{
		PROJ = 1,
		SKILL = 2,
		DMG = 6,
		/// <summary>The move dust effect (ObjectStats.IDX_RES_RUN_EFFECT).</summary>
		MOVING_DUST = 8,
	}

	/// <summary>Sound slots of characters (ObjectStats.IDX_SOUND_*).</summary>
	public enum eRESOURCE_SOUND
	{
		ATK = 0,
	}
}
