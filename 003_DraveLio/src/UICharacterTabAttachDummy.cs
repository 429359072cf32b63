using UnityEngine;

/// <summary>
/// Loads the hero tab list under its own object on demand. The screens then find the list with
/// GetComponentInChildren.
/// </summary>
public class UICharacterTabAttachDummy : MonoBehaviour
{
	[HideInInspector]
	public UICharacterTabList m_cCharTabList;

	public void Init()
	{
		// Init can be called repeatedly; after the first load it keeps the existing list.
		if (m_cCharTabList != null)
			return;

		Common.Util.LoadGameObjectWithScript(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cCharTabList, this.gameObject, "UICharacterTabList", UI_Manager.Instance.ASSET_BUNDLE_FOLDER_NAME, true);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cCharTabList);
	}
}
