using UnityEngine;

/// <summary>
/// One asset bundle listed by the CDN's version list: an entry read like a data file's, and the
/// bundle once loaded.
/// </summary>
public class AssetBundleRef : DataFileInfo
{
	public AssetBundle m_cAssetBundle = null;
}
