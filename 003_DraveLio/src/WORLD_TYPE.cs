/// <summary>
/// The world a return to the UI main leads to.
/// </summary>
public enum WORLD_TYPE
{
	WORLD_NORMAL,
}
