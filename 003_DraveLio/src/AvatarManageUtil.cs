/// <summary>
/// Shared texts of the soul armor (avatar) skill screens.
/// </summary>
public static class AvatarManageUtil
{
	public static class AvatarManageStr
	{
		/// <summary>The skill level, given as {0}.</summary>
		public const string STR001 = "Lv.{0}";

		/// <summary>The skill level at its maximum, given as {0}.</summary>
		public const string STR002 = "Lv.{0} (MAX)";

		/// <summary>String keys of the lock notice of a skill slot that opens at a grade.</summary>
		public const string STR005 = "AVATAR_SKILL_LOCK_MAGIC";
		public const string STR006 = "AVATAR_SKILL_LOCK_RARE";
		public const string STR007 = "AVATAR_SKILL_LOCK_UNIQUE";
		public const string STR008 = "AVATAR_SKILL_LOCK_LEGEND";
	}
}
