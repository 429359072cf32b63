/// <summary>Names of the NGUI objects and sprites the in-game loader looks up.</summary>
public static class NGUIManager
{
	public const string STR_OBJ_NAME_STICK = "Stick";
	public const string STR_OBJ_NAME_Pause_UI = "Pause_UI";
	public const string STR_OBJ_NAME_PlayerPortrait_UI = "PlayerPortrait_UI";
	public const string STR_OBJ_NAME_EnemyPortrait_UI = "EnemyPortrait_UI";
	public const string STR_OBJ_NAME_Panel_Skill_Avo = "Panel_Skill_Avo";
	public const string STR_OBJ_NAME_PowerBar = "PowerBar";
	public const string STR_OBJ_NAME_ComboEffect = "ComboEffect";
	public const string STR_OBJ_NAME_Prefab_Cursor = "Prefab_Cursor";
	public const string STR_OBJ_NAME_Boss_Info = "Boss_Info";
	public const string STR_OBJ_NAME_SkillDescription = "SkillDescription";
	/// <summary>Zoom button sprites for the narrow, normal and wide fields.</summary>
	public const string STR_OBJ_NAME_ZOOM0 = "Zoom0";
	public const string STR_OBJ_NAME_ZOOM2 = "Zoom2";
	public const string STR_OBJ_NAME_ZOOM3 = "Zoom3";
}
