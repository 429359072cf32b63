/*
 * Finds or loads a "UI_Added_Buff" child once and caches it. It then shows the absolute buff value
 * in labels named with "label_Num". A zero value or an inactive host hides the child and returns
 * null.
 */
using UnityEngine;

public class UIAddedBuff : MonoBehaviour {

	GameObject m_gObjPrefab;


	public GameObject Init(int _nBuffValue)
	{
		if( m_gObjPrefab == null )
		{
			m_gObjPrefab = Common.Util.getFindChild(gameObject, "UI_Added_Buff", false);
			if( m_gObjPrefab == null )
			{
				m_gObjPrefab = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, "AB_UI_Prefab/ui_common/UI_Added_Buff", "UI_Added_Buff", false);
				if( m_gObjPrefab == null )
					return null;
				
				m_gObjPrefab.name = "UI_Added_Buff";
			}
		}
		
		// Hiding the child here keeps an earlier value from staying visible.
		if(_nBuffValue == 0 || !this.gameObject.activeSelf)
		{
			m_gObjPrefab.SetActive(false);
			return null;
		}
		else
			m_gObjPrefab.SetActive(true);

		var comps = m_gObjPrefab.GetComponentsInChildren<UILabel>(true);
		for( int i = 0; i < comps.Length; ++i)
		{
			if( comps[i].name.Contains("label_Num"))
				comps[i].text = string.Format("{0}", Mathf.Abs(_nBuffValue));
		}

		return m_gObjPrefab;
	}

	public void OnDestroy () {

		Common.Util.Del(ref m_gObjPrefab);
	}
}
