/// <summary>Resource slots named per data class.</summary>
public static class ConstDefine
{
	public static class MonsterInfo
	{
		public static readonly int SkinAssetBundleName = ObjectStats.IDX_RES_ICON_ATLAS;
		public static readonly int SkinResPath = ObjectStats.IDX_RES_ICON;
	}
}
