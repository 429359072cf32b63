/// <summary>
/// NONE is -1, then implicit numbering gives APPEAR 0, VIEW 1 and DISAPPEAR 2.
/// </summary>
public enum ENUM_GROUND_STEP
{
	NONE = -1,
	APPEAR = 0,
	VIEW,
	DISAPPEAR,
}
