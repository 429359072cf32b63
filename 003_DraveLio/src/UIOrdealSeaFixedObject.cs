/*
 * Loads a fixed scene decoration named by a resource key under this object, moves it to the UI
 * layer, and shows it one frame later. The component then destroys itself, leaving only the loaded
 * object. With an empty key it removes itself at once. With an empty resolved path it stays and
 * does nothing.
 */
using UnityEngine;
using System.Collections;

public class UIOrdealSeaFixedObject : MonoBehaviour
{
    public string m_strResKey = null;

    // Use this for initialization
    void Start()
    {
        if (m_strResKey == null || m_strResKey.Length <= 0)
        {
            Destroy(this);
            return;
        }

        string sObjectPath = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.BASE, m_strResKey);

        if (sObjectPath == null || sObjectPath.Length <= 0)
        {
            return;
        }
        else
        {
            sObjectPath = string.Format(Common.SystemConst.SC_PREVIOUS_PATH_OF_GRAPHIC_RESOURCE_FOLDER, sObjectPath);
        }

        GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, base.gameObject, sObjectPath, Common.ExistMode.Fatal, true);
        Common.Util.setLayerRecursively(gObj, LayerMask.NameToLayer("UI"), true); // layer mismatching

        // Objects whose name contains "vf_seaside" are drawn at the UI base sort order plus 38.
        if (gObj.name.Contains("vf_seaside"))
        {
            Common.Util.setSortingOrder(gObj, SORT_ORDER.SO_UI_BASE + 38);
        }

        gObj.SetActive(false);

        Coroutine cEvt = StartCoroutine(ShowObj(gObj));
    }

    IEnumerator ShowObj(GameObject _gObj)
    {
        // Waiting one frame delays activation until the loaded object is set up.
        yield return null;

        if (_gObj != null)
        {
            _gObj.SetActive(true);
        }
        Destroy(this);
    }
}
