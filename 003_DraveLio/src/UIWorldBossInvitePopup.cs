/*
 * Popup that lists every hero in InvenHeroManager as a cloned slot, highlights the account's
 * representative hero, and lets the player pick a new one. Open rebuilds the slot list from
 * scratch each time. OnCharSlot marks the clicked slot, sends the change through TCPInstance and
 * closes the popup through OnClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWorldBossInvitePopup : UIBaseInstance
{
    public UIWorldBossRoomMyHeroSlot m_cOriginSlot;
    public UIScrollView m_cScrollView;
    public UIGrid m_cGrid;

    List<UIWorldBossRoomMyHeroSlot> m_listSlot;

    public UIWorldBossInvitePopup()
    {
    }

    public override void Awake()
    {
        m_eUI_InstanceType = eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP;

        base.Awake();

        if (null == m_listSlot)
            m_listSlot = new List<UIWorldBossRoomMyHeroSlot>();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Open()
    {
        // Destroys the slots from the previous opening first, so reopening does not duplicate
        // them.
        for (int i = 0; i < m_listSlot.Count; i++)
        {
            DestroyImmediate(m_listSlot[i].gameObject);
        }
        m_listSlot.Clear();

        TCP_UserInfo cTCP_UserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(UserInfo.getInstance().userSequnce());
        // Without the account data the method returns before base.Open, leaving the list empty.
        if (null == cTCP_UserInfo)
            return;

        foreach (var item in InvenHeroManager.getInstance().getList())
        {
            // Each hero gets a clone of m_cOriginSlot, parented to the grid and given the
            // template's scale.
            GameObject gobj = (GameObject)GameObject.Instantiate(m_cOriginSlot.gameObject);
            gobj.SetActive(true);
            gobj.transform.parent = m_cGrid.transform;
            gobj.transform.localScale = m_cOriginSlot.gameObject.transform.localScale;

            UIWorldBossRoomMyHeroSlot cWorldBossRoomMyHeroSlot = gobj.GetComponent<UIWorldBossRoomMyHeroSlot>();
            cWorldBossRoomMyHeroSlot.SetHeroInfo(item.Value.getHeroInfo(), item.Value.GetBattlePower(true), item.Value.getEquipAvatarAttr());
            // Only the hero whose UID equals the account's representChar starts selected.
            cWorldBossRoomMyHeroSlot.SetSelect(item.Value.getHeroInfo().m_nUID == cTCP_UserInfo.m_cAck_Account.representChar);

            m_listSlot.Add(cWorldBossRoomMyHeroSlot);
        }

        // The grid and scroll view are reset only after every slot is added, so the layout covers
        // all of them.
        m_cGrid.Reposition();
        m_cScrollView.ResetPosition();

        base.Open();
    }

    public override void Close()
    {
        base.Close();
    }

    public void OnClose(GameObject _gObjsender)
    {
        // If the world boss room UI exists, one entry is taken off its m_queCloseEscUI before this
        // popup closes.
        UIBaseInstance ui_Base = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_WORLD_BOSS_ROOM);
        if (null != ui_Base)
        {
            GameObject gObjesc = ui_Base.m_queCloseEscUI.Dequeue();
        }

        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP);
    }

    public override void OpenPreUI()
    {
        CloseChangeRepresentChar();
    }

    /// <summary>
    /// 대표영웅 변경 UI 닫기
    /// </summary>
    void CloseChangeRepresentChar()
    {
        UI_Manager.Instance.SerPrev();
    }

    public void Init()
    {
    }

    public void OnCharSlot(GameObject _gObjsender)
    {
        // All highlights are cleared before the clicked slot is selected, so at most one slot
        // shows as selected.
        for (int i = 0; i < m_listSlot.Count; i++)
        {
            m_listSlot[i].m_sprSelect.enabled = false;
        }

        UIWorldBossRoomMyHeroSlot cUIWorldBossCharSlot = _gObjsender.GetComponent<UIWorldBossRoomMyHeroSlot>();
        cUIWorldBossCharSlot.SetSelect(true);

        SingletonTemplate<TCPInstance>.Instance.sendCharChange(cUIWorldBossCharSlot.m_nUID);

        OnClose(null);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
