/// <summary>Where a skill effect is attached (SkillInfo.m_nApplySkillLayer).</summary>
public enum eRESOURCE_MODEL_TYPE
{
	NO_ATTACHED = 0,
	PROJECTILE_PARENT,
	PROJECTILE_CHILD,
	FRONT_TARGET,
	AREA_TAGRGET,
}
