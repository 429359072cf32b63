/// <summary>ResourceManager lists (first argument of getValue).</summary>
public enum FILEDOWN_LIST
{
	RESOURCE_OBJECT = 0,
	RESOURCE_EFFECT = 1,
}
