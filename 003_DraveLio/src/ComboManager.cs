/// <summary>Names used when loading combo projectiles.</summary>
public static class ComboManager
{
	/// <summary>Suffix of the mirrored projectile prefab.</summary>
	public const string INVERSE_PROJ_PATH_EXT = "_inv";
	/// <summary>Name given to loaded combo projectiles.</summary>
	public const string tagComboType = "ComboProjectile";
}
