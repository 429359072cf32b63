/// <summary>
/// Implicit values give E_RANGE_ATTACK 0 and E_DEFENSE_ONLY 1, so default(EXTENSION_TYPE) is
/// E_RANGE_ATTACK.
/// </summary>
public enum EXTENSION_TYPE
{
	E_RANGE_ATTACK,
	E_DEFENSE_ONLY,
}
