/// <summary>Resource slots (see SkillInfo's and ObjectStats' IDX_RES_*) under the names the actors use.</summary>
public enum eSKILLINFO_RES_PATH
{
	eSKILLINFO_RES_PATH_ACT_ANI = 6,
	eSKILLINFO_RES_PATH_OBJECT_ANI = 7,
}

public enum eRESOURCETYPE
{
	/// <summary>A skill's buff effect (the skill's damage effect slot).</summary>
	RESOURCETYPE_BUFF = 3,
	/// <summary>A character's element body effect (ObjectStats.IDX_RES_BODY_EFFECT).</summary>
	RESOURCETYPE_FIREEFFECT = 4,
}

public enum eCHARACTER_PART
{
	WEAPON = 1,
	GRACE = 3,
}

public enum eSKILL_RESOURCE_INDEX
{
	BASE_ANIMATION_DESTROY_EFFECT = 6,
	INVINCIBLE_DESTROY_EFFECT = 10,
}

/// <summary>Tags of in-game objects.</summary>
public enum eTAG
{
	DamageCollider,
	PROJECTILE,
}

/// <summary>SkillManager table types of the monster skills and buffs.</summary>
public static class eSTATICDATA_TYPE
{
	public const int eSTATICDATA_MONSTERSKILL = (int)SkillManager.eSKILLTABLETYPE.SKILL;
	public const int eSTATICDATA_MONSTERBUFF = (int)SkillManager.eSKILLTABLETYPE.BUFF;
}

/// <summary>Resource ids of the boss direction effects.</summary>
public enum eEFFECT
{
	EFFECT_080 = 80,
	EFFECT_087 = 87,
	EFFECT_089 = 89,
	EFFECT_091 = 91,
}

/// <summary>String ids of the boss direction speech.</summary>
public enum eSTRING_DEFINE
{
	eSTRING_DEFINE_1000296 = 1000296,
	eSTRING_DEFINE_1000297 = 1000297,
	eSTRING_DEFINE_1000298 = 1000298,
	eSTRING_DEFINE_1000299 = 1000299,
	eSTRING_DEFINE_1000300 = 1000300,
}

/// <summary>iTween hash keys.</summary>
public static class HashKey
{
	public const string MOVEBY_AMOUNT = "amount";
	public const string EASE_TYPE = "easetype";
}
