using UnityEngine;

/// <summary>
/// Base of the in-game attach dummies. A dummy names its prefab in m_strPrefabPath and calls
/// base.LoadPrefab, which loads the prefab under the dummy into m_gObjPrefab (null when loading
/// failed). InGameUIManager calls LoadPrefab on every dummy, then Init.
/// </summary>
public class InGameAttachUIParent : MonoBehaviour
{
	protected string m_strPrefabPath = string.Empty;
	protected GameObject m_gObjPrefab = null;

	public virtual void LoadPrefab()
	{
		if (string.IsNullOrEmpty(m_strPrefabPath))
		{
			return;
		}

		m_gObjPrefab = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, m_strPrefabPath, "Graphic", true);
		if (m_gObjPrefab == null)
		{
			Debug.LogError("Can't load prefab " + m_strPrefabPath);
		}
	}

	public virtual void Init()
	{
		if (m_gObjPrefab != null)
		{
			m_gObjPrefab.SetActive(true);
		}
	}

	protected virtual void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref m_gObjPrefab);
	}
}
