/// <summary>Paths and names of the in-game object resources.</summary>
public static class ObjectConstValues
{
	/// <summary>Root of the in-game object resources; a path equal to it names no resource.</summary>
	public const string OBJECTRESOURCE_PATH = "Prefabs/InGame/Object/";
	/// <summary>Tag and layer of effects that live in world space.</summary>
	public const string STR_WORLD_EFFECT = "WorldEffect";
	/// <summary>Resource key of the ally belt marker.</summary>
	public const string IFF_BELT_ALLY = "IFF_BELT_ALLY";
}
