/*
 * Each call to ActiveOn randomly shows one ambient sea effect under this object, or hides the
 * object. m_bDoRnadShow must be set for anything to load. The effect is loaded from the UI
 * contents bundle, set to the UI layer and activated a frame later by ShowObj. ShowObj then
 * destroys the component.
 */
using UnityEngine;
using System.Collections;

public class UIOrdealSeaRandObject : MonoBehaviour
{
    public bool m_bDoRnadShow = false;

    private string[] m_arrResKey = new string[]
    {
        "SceneOrdealSea_Bird",
        "SceneOrdealSea_Wave_1",
        "SceneOrdealSea_Wave_2",
        "SceneOrdealSea_Wave_3",
        "SceneOrdealSea_Wave_4",
        "SceneOrdealSea_Wave_5",
        "SceneOrdealSea_wind_1_1",
        "SceneOrdealSea_wind_2_1"
    };

    public void ActiveOn()
    {
        if (m_bDoRnadShow)
        {
            // The roll runs from 0 to one less than the array length. A roll of 0 hides the
            // object. Any other roll n loads key n-1, so a roll of 3 loads
            // "SceneOrdealSea_Wave_2".
            int nRandIdx = UnityEngine.Random.Range(0, m_arrResKey.Length);
            if (nRandIdx > 0)
            {
                base.gameObject.SetActive(true);

                string sObjectPath = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.BASE, m_arrResKey[nRandIdx - 1]);

                if (sObjectPath == null || sObjectPath.Length <= 0)
                {
                    return;
                }
                else
                {
                    sObjectPath = string.Format(Common.SystemConst.SC_PREVIOUS_PATH_OF_GRAPHIC_RESOURCE_FOLDER, sObjectPath);
                }

                GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, base.gameObject, sObjectPath, Common.ExistMode.Fatal, true);

                if (gObj == null)
                {
                    return;
                }

                Common.Util.setLayerRecursively(gObj, LayerMask.NameToLayer("UI"), true); // layer mismatching

                gObj.SetActive(false);

                Coroutine cEvt = StartCoroutine(ShowObj(gObj));
                // This return skips the Destroy below because ShowObj destroys the component after
                // it shows the object.
                return;
            }
            else
            {
                base.gameObject.SetActive(false);
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }

        // Reached only when the object is hidden, so the component removes itself at once.
        Destroy(this);
    }

    IEnumerator ShowObj(GameObject _gObj)
    {
        yield return null;

        if (_gObj != null)
        {
            _gObj.SetActive(true);
        }
        Destroy(this);
    }
}
