/// <summary>Resource paths and animation layers shared by the boss directions.</summary>
public static class ShareDefine
{
	/// <summary>Animation layers: the body plays on layer 1, additive parts on layer 2.</summary>
	public enum eENIMATIONLAYER
	{
		E_ANILAYER_0 = 0,
		E_ANILAYER_1 = 1,
		E_ANILAYER_2 = 2,
	}

	public const string g_szPrefabPath = "Prefabs/";
	public const string g_szEffectPath = "Effect/";
	/// <summary>Name part of the third-skin field-3 boss, which keeps its own paper effect.</summary>
	public const string g_szBossField3Skin3Gailgame = "Skin3";
}
