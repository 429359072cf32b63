/// <summary>
/// Resource path indices under the names some screens use for them. They are the indices of
/// SkillInfo and ObjectStats (items).
/// </summary>
public static class ITEM
{
	/// <summary>
	/// A skill's icon sprite and the atlas it is in.
	/// </summary>
	public static class eRESOURCE
	{
		public static readonly int SKILL_ICON = SkillInfo.IDX_RES_ICON_NAME;
		public static readonly int ATTACH_ATLASE = SkillInfo.IDX_RES_ICON_ATLAS;
	}

	/// <summary>
	/// An item's icon atlas and icon sprite.
	/// </summary>
	public static class BASE_RES_IDX
	{
		public static readonly int eRES_NAV = ObjectStats.IDX_RES_ICON_ATLAS;
		public static readonly int eRES_ICON = ObjectStats.IDX_RES_ICON;
	}
}
