/*
 * Drives one row of a guild management list, either a guild member or a pending join request.
 * SetGuildSlot stores the row data and decides the avatar, labels, authority mark and which
 * command buttons show, from the slot type and the viewer's own authority. Each button handler
 * registers a success delegate (and for approval a fail delegate) on NetworkInstance before
 * sending its packet, so the reply returns to this slot. Success handlers update CommunityInstance
 * member data, then either remove this slot through EndGuildInfo_SlotDel and DelSlot_Refresh or
 * ask the guild info view to refresh. SetGuildSlot must run before any handler, because each
 * packet reads the user seq and game DB from m_stGuild_Slot_Info.
 */
using UnityEngine;
using Common;
using System;
using System.Collections.Generic;
using System.Linq;

public class UIGuild_Slot_Large : MonoBehaviour
{
    public UILabel m_lblBtnInfo;
    public UILabel m_lblBtnMandate;
    public UILabel m_lblBtnAppoint;
    public UILabel m_lblBtnDismissal;
    public UILabel m_lblBtnGuildOut;
    public UILabel m_lblBtnApproval;
    public UILabel m_lblBtnRefuse;

    public UILabel m_lblAccountLv;
    public UILabel m_lblGainGuildExp;
    public UISprite m_sprRepresentImg;

    public UISprite m_sprAuthMark;
    public GameObject m_gObjLeaderAuth;
    public GameObject m_gObjAuthCommand;
    public GameObject m_gObjAppoint;
    public GameObject m_gObjDismissal;
    public GameObject m_gObjBtnGuildOut;
    public GameObject m_gObjRequestJoin;

    public UISprite m_sprInfoAreaLayer;

    public Transform m_trAccountInfo;
    public UILabel m_lblAccountLv_Value;
    public UILabel m_lblAccountName;
    public UILabel m_lblGainGuildExp_Value;

    public GameObject m_gObjBtnInfo;
    public GameObject m_gObjBtnMandate;

    [HideInInspector]
    public stGuildSlotInfo_Large m_stGuild_Slot_Info;

    /// <summary>
    /// Only EGST_GUILD_MEMBER_INFO gets the member layout; every other value, EGST_NONE included,
    /// gets the request-style layout from the ternaries in SetGuildSlot, but EGST_NONE matches no
    /// case in its switch.
    /// </summary>
    public enum eGuildSlotType { EGST_NONE = -1, EGST_GUILD_MEMBER_INFO = 0, EGST_GUILD_LEADER_REQUEST_JOIN }

    /// <summary>
    /// _eAuthType is the viewer's own authority, while _stSlot_Info.m_eAuthType belongs to the
    /// listed member; buttons depend on both. Example: a leader viewing a second leader's member
    /// row sees the command group, Dismissal and the guild-out button.
    /// </summary>
    public void SetGuildSlot(eGuildSlotType _eSlotType, stGuildSlotInfo_Large _stSlot_Info, UIGuild_Main.eGuildAuthorityType _eAuthType)
    {
        m_stGuild_Slot_Info = _stSlot_Info;

        // Image choice: with represent UID > 0 and avatar > 0, a costume entry's ITEM_UID gives
        // the item, else the avatar value is used as the item ID itself; avatar 0 falls back to
        // the hero found by represent UID; represent UID <= 0 shows a fixed default card sprite. A
        // null lookup leaves the sprite as it was.
        if (_stSlot_Info.m_nRepresentUID > 0)
        {
            if (_stSlot_Info.m_nRepresendAvatar > 0)
            {
                ItemBase cItem = null;

                CostumeDataInfo cCostumeInfo = CostumeDataManager.getInstance().getItem<CostumeDataInfo>(_stSlot_Info.m_nRepresendAvatar);

                if (cCostumeInfo != null)
                {
                    cItem = ItemManager.getInstance().getItem<ItemBase>(cCostumeInfo.ITEM_UID);
                }
                else
                {
                    cItem = ItemManager.getInstance().getItem<ItemBase>(_stSlot_Info.m_nRepresendAvatar);
                }

                if (cItem != null)
                {
                    Common.Util.SetAtlasImg(ref this.m_sprRepresentImg, cItem.getResPath(9), cItem.getResPath(10), false);
                }
            }
            else
            {
                HeroInfo cHeroInfo = HeroManager.getInstance().getItem<HeroInfo>(_stSlot_Info.m_nRepresentUID);

                if (cHeroInfo != null)
                {
                    Common.Util.SetAtlasImg(ref this.m_sprRepresentImg, cHeroInfo.getResPath(9), cHeroInfo.getResPath(10), false);
                }
            }
        }
        else
        {
            Common.Util.SetAtlasImg(ref this.m_sprRepresentImg, "card_textures_n@2", "card_n_16_2", false);
        }

        // Resets mandate mode on every setup: leader-auth group shown, mandate button hidden. It
        // reads m_stGuild_Slot_Info, so it must stay after the assignment above.
        SetMandateState(false);

        // Member rows use the 72-high info layer with account info at the origin and the exp label
        // shown; request rows use 36 high, shift the info down 16 and show the join-request
        // buttons instead.
        this.m_sprInfoAreaLayer.spriteName = _eSlotType == eGuildSlotType.EGST_GUILD_MEMBER_INFO ? "Com_I_18_1" : "Com_I_18_4";
        this.m_sprInfoAreaLayer.height = _eSlotType == eGuildSlotType.EGST_GUILD_MEMBER_INFO ? 72 : 36;

        this.m_lblAccountLv_Value.text = _stSlot_Info.m_nAccountLv.ToString();
        this.m_lblAccountName.text = _stSlot_Info.m_strAccountName;
        this.m_trAccountInfo.localPosition = _eSlotType == eGuildSlotType.EGST_GUILD_MEMBER_INFO ? Vector3.zero : new Vector3(0, -16, 0);
        this.m_lblGainGuildExp.gameObject.SetActive(_eSlotType == eGuildSlotType.EGST_GUILD_MEMBER_INFO ? true : false);

        m_gObjRequestJoin.SetActive(_eSlotType == eGuildSlotType.EGST_GUILD_MEMBER_INFO ? false : true);

        // Only leaders and second leaders get an authority mark; it is hidden on other rows so a
        // reused slot does not keep an old mark.
        if (_stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_LEADER || _stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER)
        {
            this.m_sprAuthMark.gameObject.SetActive(true);
            this.m_sprAuthMark.spriteName = _stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_LEADER ? "Com_Icon_07_1" : "Com_Icon_07_2";
        }
        else
        {
            this.m_sprAuthMark.gameObject.SetActive(false);
        }

        switch (_eSlotType)
        {
            case eGuildSlotType.EGST_GUILD_MEMBER_INFO:
                // Groups thousands, e.g. 1234567 becomes "1,234,567" (separator follows the
                // current culture).
                m_lblGainGuildExp_Value.text = string.Format("{0:#,0}", _stSlot_Info.m_nGainGuildExp);
                // The command group (appoint/dismiss) appears only when the viewer is the leader.
                m_gObjAuthCommand.SetActive(_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_LEADER ? true : false);

                switch (_eAuthType)
                {
                    case UIGuild_Main.eGuildAuthorityType.EGMT_LEADER:
                        this.SetAuthCommandBtns(_stSlot_Info);
                        // A leader may expel anyone except the leader row.
                        m_gObjBtnGuildOut.SetActive(_stSlot_Info.m_eAuthType != UIGuild_Main.eGuildAuthorityType.EGMT_LEADER ? true : false);
                        break;
                    case UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER:
                        // A second leader may expel only normal members, so other second leaders
                        // and the leader get no guild-out button.
                        m_gObjBtnGuildOut.SetActive(_stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER ? true : false);
                        break;
                    case UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER:
                        m_gObjBtnGuildOut.SetActive(false);
                        break;
                    default:
                        m_gObjBtnGuildOut.SetActive(false);
                        break;
                }

                break;

            case eGuildSlotType.EGST_GUILD_LEADER_REQUEST_JOIN:
                // Request rows force the leader-auth group on and hide member-management buttons
                // whatever the viewer's authority.
                m_gObjLeaderAuth.SetActive(true);
                m_gObjAuthCommand.SetActive(false);
                m_gObjBtnGuildOut.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Both buttons are hidden first so a reused slot drops stale state. The leader row gets
    /// neither; a second leader always gets Dismissal; any other member gets Appoint only while
    /// second-leader space is not full. Example: full space and a normal member leaves both hidden.
    /// </summary>
    void SetAuthCommandBtns(stGuildSlotInfo_Large _stSlot_Info)
    {
        m_gObjDismissal.SetActive(false);
        m_gObjAppoint.SetActive(false);

        if (_stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_LEADER)
            return;

        if (_stSlot_Info.m_bIsFullSecondLeaderSpace == true)
        {
            if (_stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER)
            {
                m_gObjDismissal.SetActive(true);
            }
        }
        else
        {
            if (_stSlot_Info.m_eAuthType == UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER)
            {
                m_gObjDismissal.SetActive(true);
            }
            else
            {
                m_gObjAppoint.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Points every child UIDragScrollView at the given list so dragging on the slot's buttons
    /// still scrolls it.
    /// </summary>
    public void SetDragScrollView(UIScrollView _cScrollView)
    {
        UIDragScrollView[] aUIDragScrollViews = this.GetComponentsInChildren<UIDragScrollView>();

        foreach (UIDragScrollView cDragScrollView in aUIDragScrollViews)
        {
            cDragScrollView.scrollView = _cScrollView;
        }
    }

    /// <summary>
    /// Needs a parent with UIGrid; without one it returns and the slot is not destroyed. Otherwise
    /// the guild manager repositions the grid, then this object is destroyed at once.
    /// </summary>
    void DelSlot_Refresh(params object[] _arglist)
    {
        UIGrid cGuildSlotGrid = transform.parent.GetComponent<UIGrid>();

        if (cGuildSlotGrid == null) return;

        UIGuild_Main cUI_GuildMain = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);

        if (cUI_GuildMain != null)
            cUI_GuildMain.m_cGuild_Manage.GuildSlotList_Reposition(cGuildSlotGrid);

        DestroyImmediate(gameObject);
    }

    public void SetMemberGradeMark(UIGuild_Main.eGuildAuthorityType _eAuth)
    {

    }

    #region 정보
    // 버튼용
    void OnGuildSlotInfo(GameObject _gObjsender)
    {

    }
    #endregion

    #region 탈퇴
    // 버튼용
    void OnGuildOut(GameObject _gObjsender)
    {
        // The popup text uses the name shown on the label, formatted into a localized template.
        string strMsg = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Msg_Guild_Mgt_09"), this.m_lblAccountName.text);
        UIPopup_Default cPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, strMsg,
            false, string.Empty, true, true, false, "Button_Ok", true);

        if (cPopupDefault != null)
        {
            cPopupDefault.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "ButtonCancel", "ButtonConfirm");
            // The confirm button runs ExpellUserFromGuild; cancel uses the popup's own Cancel.
            cPopupDefault.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, cPopupDefault.Cancel,
                ExpellUserFromGuild, null, null);
        }
    }

    void ExpellUserFromGuild(params object[] _argList)
    {
        // The delegate is set before sending so the LeaveGuild reply reaches EndGuildOut.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("LeaveGuild", EndGuildOut);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("LeaveGuild", CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB);
    }

    void EndGuildOut(params object[] _arglist)
    {
        // The cached member list is keyed by user seq; the slot is removed even if that member was
        // not in it.
        bool bIsRemove = CommunityInstance.m_dicGuildMemberList.Remove(m_stGuild_Slot_Info.m_lUserSeq);

        EndGuildInfo_SlotDel(new object[0]);
    }
    #endregion

    #region 승인
    // 버튼용
    void OnApproval(GameObject _gObjsender)
    {
        // Same packet as OnRefuse except the first argument (1 here, 2 there); only this path
        // registers a fail handler.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ReplyToJoinRequest", EndGuildInfo_SlotDel);
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("ReplyToJoinRequest", EndApproval_Fail);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("ReplyToJoinRequest", 1, CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB);
    }
    #endregion

    #region 거절
    // 버튼용
    void OnRefuse(GameObject _gObjsender)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ReplyToJoinRequest", EndGuildInfo_SlotDel);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("ReplyToJoinRequest", 2, CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB);
    }
    #endregion

    /// <summary>
    /// The slot leaves the guild info slot list before being destroyed. If the guild main UI cannot
    /// be found, it returns and the slot stays.
    /// </summary>
    void EndGuildInfo_SlotDel(params object[] _arglist)
    {
        UIGuild_Main cGuildMain = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);

        if (cGuildMain == null) return;

        cGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildSlotList.Remove(this);

        DelSlot_Refresh(new object[0]);
    }

    /// <summary>
    /// The first argument is parsed as an int error code, so a non-numeric value makes int.Parse
    /// throw. 1609 shows a fixed message; 1619, 1620 and 1602 show "Msg_GuildResult_&lt;code&gt;"
    /// (e.g. "Msg_GuildResult_1620") and also drop the request locally; any other code shows its
    /// message only.
    /// </summary>
    void EndApproval_Fail(params object[] _arglist)
    {
        if (_arglist == null) return;
        if (_arglist[0] == null) return;

        int nErrorCode = int.Parse(_arglist[0].ToString());

        switch (nErrorCode)
        {
            case 1609:
                UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Msg_Guild_Mgt_08", true, string.Empty, true, true, false, "Button_Ok", true);
                break;

            case 1619:
            case 1620:
            case 1602:
                string strErrorMsg = string.Format("Msg_GuildResult_{0}", nErrorCode);
                UIPopup_Default cPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strErrorMsg, true, string.Empty, true, true, false, "Button_Ok", true);
                UIGuild_Main cUIGuildMain = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);

                if (cUIGuildMain != null)
                {
                    // The popup is already open, so an empty request list just ends here.
                    if (cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList == null || cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList.Count < 1)
                        return;

                    GuildRequest cGuildRequest = null;

                    for (int nIdx = 0; nIdx < cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList.Count; nIdx++)
                    {
                        if (cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList[nIdx].requestUserSeq == m_stGuild_Slot_Info.m_lUserSeq)
                        {
                            cGuildRequest = cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList[nIdx];
                            break;
                        }
                    }

                    // With no match, cGuildRequest is null, Remove returns false and the request
                    // view is still refreshed.
                    bool bIsRemove = cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList.Remove(cGuildRequest);
                    cUIGuildMain.m_cGuild_Manage.m_cGuild_Info.Refresh(UIGuild_Info_Large.eRefreshType.Request);
                }

                break;

            default:
                string _strErrorMsg = string.Format("Msg_GuildResult_{0}", nErrorCode);
                UIPopup_Default _cPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, _strErrorMsg, true, string.Empty, true, true, false, "Button_Ok", true);
                break;
        }
    }

    #region 길드장/길드부장 임명
    /// <summary>
    /// true hides the leader-auth group and shows the mandate button, except on the viewer's own
    /// row, where that button is always hidden; false does the opposite.
    /// </summary>
    public void SetMandateState(bool _bIsOn)
    {
        m_gObjLeaderAuth.SetActive(!_bIsOn);

        if (m_stGuild_Slot_Info.m_lUserSeq == UserInfo.getInstance().m_cAccountInfo.userSeq)
        {
            m_gObjBtnMandate.SetActive(false);
        }
        else
        {
            m_gObjBtnMandate.SetActive(_bIsOn);
        }
    }

    void OnMandate(GameObject _gObjsender)
    {
        // The message is the bracketed target name followed by the localized confirmation text.
        string strMsg = "[" + m_stGuild_Slot_Info.m_strAccountName + "]";

        strMsg = string.Format("{0}{1}", strMsg, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Msg_Guild_Mgt_07"));

        UIPopup_Default cPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
            strMsg, false, "Msg_Guild_Mgt_12", true, true, true, "Button_Ok", true);

        if (cPopupDefault != null)
        {
            cPopupDefault.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "ButtonCancel", "ButtonConfirm");
            // Cancel closes the common popup through SelectPopupCancel; confirm sends the
            // leadership change.
            cPopupDefault.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, SelectPopupCancel, SendMandate, null, null);
        }
    }

    void SendMandate(params object[] _arglist)
    {
        // The delegate is set before sending so the ChangeGuildMaster reply reaches RecvMandate.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ChangeGuildMaster", RecvMandate);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("ChangeGuildMaster", CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB);
    }

    /// <summary>
    /// In the cached member list, the viewer (the old leader) becomes a normal member and the
    /// target becomes leader; continue skips the target check for the viewer's own entry. If the
    /// guild main UI is not open, only these grades change.
    /// </summary>
    void RecvMandate(params object[] _arglist)
    {
        var cUserInfo = UserInfo.getInstance();

        foreach (var stMemberSlot in CommunityInstance.m_dicGuildMemberList)
        {
            if(stMemberSlot.Value.userSeq == cUserInfo.m_cAccountInfo.userSeq)
            {
                stMemberSlot.Value.grade = (int)UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER;
                continue;
            }

            if(stMemberSlot.Value.userSeq == m_stGuild_Slot_Info.m_lUserSeq)
            {
                stMemberSlot.Value.grade = (int)UIGuild_Main.eGuildAuthorityType.EGMT_LEADER;
            }
        }

        UIGuild_Main cUIGuildMain = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);

        if (cUIGuildMain != null)
        {
            // Guild info, the main UI authority and the manage view are all moved to normal-member
            // rights so the old leader's buttons disappear.
            CommunityInstance.m_cMyGuild_Info_All.masterNickName = m_stGuild_Slot_Info.m_strAccountName;
            CommunityInstance.m_cMyGuild_Info_All.grade = (int)UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER;
            cUIGuildMain.GuildAuthorityType = UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER;
            cUIGuildMain.m_cGuild_Manage.Init(cUIGuildMain.GuildAuthorityType);

            UIPopup_Default _cPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                "Msg_Guild_Mgt_13", true, string.Empty, true, true, false, "Button_Ok", true);
        }
    }
    #endregion

    #region 부길드장 임명
    /// <summary>
    /// Appoint and dismiss share the ChangeGuildMemberGrade packet and differ only in the requested
    /// grade and the success delegate, so the delegate is set just before each send.
    /// </summary>
    void OnAppoin(GameObject _gObjsender)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ChangeGuildMemberGrade", EndAppoin);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("ChangeGuildMemberGrade", CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB, (int)UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER);
    }

    /// <summary>
    /// The local grade changes and the list refreshes only when the member is found in the cached
    /// list.
    /// </summary>
    void EndAppoin(params object[] _arglist)
    {
        if (CommunityInstance.m_dicGuildMemberList != null)
        {
            GuildMember cGuildMemberInfo = null;

            if (CommunityInstance.m_dicGuildMemberList.TryGetValue(m_stGuild_Slot_Info.m_lUserSeq, out cGuildMemberInfo) && cGuildMemberInfo != null)
            {
                cGuildMemberInfo.grade = (int)UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER;
                RefreshSlotList();
            }
        }
    }
    #endregion

    #region 부길드장 해임
    void OnDismissal(GameObject _gObjsender)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ChangeGuildMemberGrade", EndDismissal);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("ChangeGuildMemberGrade", CommunityInstance.m_cMyGuild_Info_All.guildSeq, m_stGuild_Slot_Info.m_lUserSeq, m_stGuild_Slot_Info.m_nGameDB, (int)UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER);
    }

    /// <summary>
    /// Mirrors EndAppoin, but sets the grade back to normal member.
    /// </summary>
    void EndDismissal(params object[] _arglist)
    {
        if (CommunityInstance.m_dicGuildMemberList != null)
        {
            GuildMember cGuildMemberInfo = null;

            if (CommunityInstance.m_dicGuildMemberList.TryGetValue(m_stGuild_Slot_Info.m_lUserSeq, out cGuildMemberInfo) && cGuildMemberInfo != null)
            {
                cGuildMemberInfo.grade = (int)UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER;
                RefreshSlotList();
            }
        }
    }
    #endregion

    /// <summary>
    /// After a grade change, asks the guild info view for a full refresh; nothing happens if the
    /// guild main UI is not found.
    /// </summary>
    void RefreshSlotList()
    {
        UIGuild_Main cGuildMain = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);

        if (cGuildMain != null)
        {
            cGuildMain.m_cGuild_Manage.m_cGuild_Info.Refresh(UIGuild_Info_Large.eRefreshType.All);
        }
    }

    /// <summary>
    /// Closes the common popup view, used as the cancel action of the mandate popup.
    /// </summary>
    void SelectPopupCancel(params object[] _arglist)
    {
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }

    /// <summary>
    /// Passes each of the 24 inspector-assigned references to Common.Util.Del by ref;
    /// m_stGuild_Slot_Info is not included.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del(ref m_lblBtnInfo);
        Common.Util.Del(ref m_lblBtnMandate);
        Common.Util.Del(ref m_lblBtnAppoint);
        Common.Util.Del(ref m_lblBtnDismissal);
        Common.Util.Del(ref m_lblBtnGuildOut);
        Common.Util.Del(ref m_lblBtnApproval);
        Common.Util.Del(ref m_lblBtnRefuse);
        Common.Util.Del(ref m_lblAccountLv);
        Common.Util.Del(ref m_lblGainGuildExp);
        Common.Util.Del(ref m_sprRepresentImg);
        Common.Util.Del(ref m_sprAuthMark);
        Common.Util.Del(ref m_gObjLeaderAuth);
        Common.Util.Del(ref m_gObjAuthCommand);
        Common.Util.Del(ref m_gObjAppoint);
        Common.Util.Del(ref m_gObjDismissal);
        Common.Util.Del(ref m_gObjBtnGuildOut);
        Common.Util.Del(ref m_gObjRequestJoin);
        Common.Util.Del(ref m_sprInfoAreaLayer);
        Common.Util.Del(ref m_trAccountInfo);
        Common.Util.Del(ref m_lblAccountLv_Value);
        Common.Util.Del(ref m_lblAccountName);
        Common.Util.Del(ref m_lblGainGuildExp_Value);
        Common.Util.Del(ref m_gObjBtnInfo);
        Common.Util.Del(ref m_gObjBtnMandate);
    }
}
