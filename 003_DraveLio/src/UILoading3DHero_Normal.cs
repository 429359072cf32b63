/*
 * Loads a random monster model as the 3D loading character, with an effect and a speech bubble
 * showing the current game tip. SetShow(true) calls LoadCharacter, which first destroys any
 * earlier character, so each show builds a new one.
 */
using UnityEngine;
using Common;

public class UILoading3DHero_Normal : MonoBehaviour {
    //캐릭터 Root Path.
    public GameObject m_gObjCharacterRoot;

    //캐릭터 오브젝트.
    [HideInInspector]
    public GameObject m_gObjCharacter;

    public void SetShow(bool _bShow)
    {
        if(_bShow)
        {
            LoadCharacter();
        }

        // The Move clip is played on hide as well as on show.
        if(m_gObjCharacter != null)
        {
            m_gObjCharacter.SetActive(_bShow);
            
            m_gObjCharacter.animation.Play( StringsManager.GetAnimationString( eANIMATIONCLIP.Move ) );
        }
    }

    public void LoadCharacter()
    {
        if(m_gObjCharacter != null)
        {
            // Removed at once so the old model is gone before the new one is created under the
            // same root.
            DestroyImmediate(m_gObjCharacter);
        }

        // Random.Range with int bounds excludes the upper one, so with 5 monsters the index runs
        // from 1 to 4.
        int nMonsterRand = Random.Range(1, MonsterManager.getInstance().getItemsAll<long, MonsterInfo>().Count);
        MonsterInfo monsterInfo = MonsterManager.getInstance().getItem<MonsterInfo>(nMonsterRand);

        m_gObjCharacter = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjCharacterRoot, monsterInfo.getResPath(0), "prefab");
        m_gObjCharacter.name = "3DCharacter";
        m_gObjCharacter.transform.localScale = (Vector3.one * 1.5f);     

        string path = monsterInfo.getResPath(8);

        GameObject parent = Util.getFindChild(m_gObjCharacter, "pos_loading");

        GameObject DestroyObj = (GameObject)Instantiate(Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, path));
        DestroyObj.tag = "NoTouchObject";

        // The effect's own local position and rotation are read before reparenting and applied
        // again under the pos_loading child, so it keeps its prefab offset.
        Vector3 pos = DestroyObj.transform.localPosition;
        Quaternion rot = DestroyObj.transform.localRotation;

        DestroyObj.transform.parent = parent.transform;
        DestroyObj.transform.localPosition = pos;
        DestroyObj.transform.localRotation = rot;
        DestroyObj.transform.localScale = Vector3.one * 1.5f;

        SkillActMsg msg;

        Util.LoadGameObjectWithScript<SkillActMsg>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out msg, parent, "SkillActMsgObj", "prefab");

        if(msg != null)
        {
            msg.gameObject.transform.localScale = (Vector3.one * 0.005f);
            msg.gameObject.transform.localPosition = Vector3.up;


            // Reads the tip text from the LoadingInstance singleton's game tip label, so that
            // singleton and its loading UI must already exist.
            string loadingTipString = string.Format("{0} : {1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("로딩_팁"), SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cGameTip.m_lblGameTip.text);
            msg.Init(false, true, loadingTipString, false);
        }

        Util.setLayerRecursively(m_gObjCharacterRoot, LayerMask.NameToLayer("UI"), true);
    }

    public void OnDestroy()
    {
        Util.Del<GameObject>(ref m_gObjCharacterRoot);
        Util.Del<GameObject>(ref m_gObjCharacter);
    }
}
