/*
 * Picks one random background and one random decoration for the ordeal sea stage at startup, then
 * removes itself. Each pick is a key from its array. The key is turned into a resource name
 * through the resource manager's category 6, formatted into a path and loaded from the background
 * asset bundle under a named child of this object. Only the background gets a MoveBackground.
 * Destroy(this) removes just this component, so the loaded objects stay.
 */
using UnityEngine;
using App.StaticHolders;

public class InGameOrdealSeaBackgroundSet : MonoBehaviour
{
    /// <summary>
    /// Candidate keys for the background layer; one is chosen in Start.
    /// </summary>
    string[] m_arrRandResKey_BG = new string[6] { StringTable.Get(132239),
                                                    StringTable.Get(132284),
                                                    StringTable.Get(132329),
                                                    StringTable.Get(132374),
                                                    StringTable.Get(132419),
                                                    StringTable.Get(132464)};

    /// <summary>
    /// Candidate keys for the decoration layer, which is loaded under a different child than the
    /// background.
    /// </summary>
    string[] m_arrRandResKey_Obj = new string[8] { StringTable.Get(132509),
                                                    StringTable.Get(132574),
                                                    StringTable.Get(132633),
                                                    StringTable.Get(132694),
                                                    StringTable.Get(132755),
                                                    StringTable.Get(132816),
                                                    StringTable.Get(132891),
                                                    StringTable.Get(132950)};

    void Start()
    {
        int nRandNum = Random.Range(0, m_arrRandResKey_BG.Length - 1);
        string strResPath = string.Format(StringTable.Get(97558), MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, m_arrRandResKey_BG[nRandNum]));
        GameObject gget = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_BackGround_001, transform.FindChild(StringTable.Get(132221)).gameObject, strResPath, StringTable.Get(62281), false);
        MoveBackground cMo = gget.AddComponent<MoveBackground>();

        nRandNum = Random.Range(0, m_arrRandResKey_Obj.Length - 1);
        strResPath = string.Format(StringTable.Get(97558), MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, m_arrRandResKey_Obj[nRandNum]));
        gget = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_BackGround_001, transform.FindChild(StringTable.Get(132226)).gameObject, strResPath, StringTable.Get(62281), false);

        Destroy(this);
    }

}
