/*
 * Loads a UIItemSlot prefab under this object from the UI contents asset bundle on demand,
 * initializes it, and keeps the script in m_cUIItemSlot.
 */
using UnityEngine;

public class UIItemSlotAttachDummy : MonoBehaviour
{
    [HideInInspector]
    public UIItemSlot m_cUIItemSlot;
  
    public void Init()
    {
        // Once a slot exists, repeated Init calls return here, so only one instance is loaded.
        if (m_cUIItemSlot != null)
            return;

        Common.Util.LoadGameObjectWithScript(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cUIItemSlot, this.gameObject, "UIItemSlot", UI_Manager.Instance.ASSET_BUNDLE_FOLDER_NAME, true);
        
        m_cUIItemSlot.Init();
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_cUIItemSlot);
    }
}
