/*
 * Builds the party slot list. It clones a hidden template slot once for each connected user other
 * than the local player, and places each clone under the next parent transform in
 * m_arrgObjSlotList. Each clone is then bound to that user's ObjectActor and nickname.
 */
using UnityEngine;

public class UIWorldBossInGameHeroSlotList : MonoBehaviour
{
    public GameObject m_gObjOriginHeroSlot;
    public Transform[] m_arrgObjSlotList;

    public void Init()
    {
        int nSlotCnt = 0;
        GameObject gObj = null;
        // The template stays hidden and is used only as the source for clones.
        m_gObjOriginHeroSlot.SetActive(false);
        for (int i = 0; i < SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER.Count; i++)
        {
            // The local player is matched by account sequence and skipped, because the local
            // player has its own slot elsewhere.
            if (SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_cAck_Account.sequence != UserInfo.getInstance().userSequnce())
            { 
                gObj = Instantiate(m_gObjOriginHeroSlot) as GameObject;
                if (gObj != null)
                {
                    gObj.SetActive(true);
                    // nSlotCnt moves forward only when a clone is made. m_arrgObjSlotList needs at
                    // least as many entries as there are other users.
                    gObj.transform.parent = m_arrgObjSlotList[nSlotCnt++].transform;
                    gObj.transform.localPosition = Vector3.zero;
                    gObj.transform.localScale = Vector3.one;
                    ObjectActor _tgtActor = SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj.GetComponent<ObjectActor>();
                    if (_tgtActor != null)
                    {
                        UIWorldBossInGameHeroSlot _heroSlot = gObj.GetComponent<UIWorldBossInGameHeroSlot>();
                        if (_heroSlot != null)
                        {
                            _heroSlot.SetActor(_tgtActor, SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_cAck_Account.nickname);
                        }
                    }
                }
            }
        }
    }
}
