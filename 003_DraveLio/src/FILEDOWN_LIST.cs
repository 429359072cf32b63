/// <summary>ResourceManager lists (first argument of getValue).</summary>
public enum FILEDOWN_LIST
{
	RESOURCE_EFFECT = 1,
}
