namespace Common
{
	/// <summary>Names of the shared damage effects, sprites and clips of the battle.</summary>
	public static class Consts
	{
		/// <summary>Suffix of the mirrored (back-facing) variant of an effect prefab.</summary>
		public const string strBackString = "_back";
		public const string strCommonDamageHealSpriteName = "Damage_Heal";
		public const string strCommonDamageReflectSpriteName = "Damage_Reflect";
		public const string strEffectCommonPhysicalWeaponDamageClip = "Common_Physical_Damage";
		public const string strEffectCommonMagicalWeaponDamageClip = "Common_Magical_Damage";
	}

	/// <summary>Log texts and request keys of the raid mode.</summary>
	public static class Constants
	{
		public const string DEBUG_001 = "Can't get in-game objects or UserInfo.";
		/// <summary>Request key that saves a finished raid.</summary>
		public const string SOCKET_PROCESS_SAVERAIDDATA = "SOCKET_PROCESS_SAVERAIDDATA";
	}

	/// <summary>Texts of the in-game logs, looked up in the string table by id.</summary>
	public static class Localization
	{
		public static string GetText(int _nIndex)
		{
			return global::StringTable.Get(_nIndex);
		}
	}
}
