/*
 * Fills one mail row of the post list from a Mail record and handles its receive button. SetParent
 * must be given the owning UIPost before a receive, because OnRecv and both network callbacks use
 * it to read the gacha count, delete the mail and show the failure popup. SetPostData turns
 * '#'-prefixed text into string-table lookups, formats the time left until deleteDate against the
 * server clock, and picks the reward icon and title. OnRecv runs local checks in order: inventory
 * space for summon tickets, expiry, then the cash and admission caps. It sends the receive packet
 * only when all of them pass, and the reply lands in SuccessReceiveMail or FailReceiveMail.
 */
using UnityEngine;

//*************************************************
// 포스트 슬롯 
//
// 나온 UI에 데이터 넣어주는 함수
// 받기 버튼 누를 시 처리
//*************************************************
public class UIPostSlot : MonoBehaviour
{
    /// <summary>
    /// Mail record shown by this slot; set by SetPostData and read again by OnRecv and the network
    /// callbacks.
    /// </summary>
    public Mail m_cPostData;
    /// <summary>
    /// Sequence id copied from the mail; it is what the parent is asked to delete after a
    /// successful receive or when the mail has expired.
    /// </summary>
    private long m_lSeqID;

    public UISprite m_cSenderIcon;
    public UISprite m_cRewardIcon;
    public UILabel m_lblRewardTitle;
    public UILabel m_cLeftDays;
    public UILabel m_cRewardCount;

    public UILabel m_cSenderName;
    public UILabel m_cMessage;

    /// <summary>
    /// Owning post window; stays null until SetParent receives a non-null value, and a later null
    /// argument leaves the earlier parent in place.
    /// </summary>
    private UIPost m_cParent;

    public void SetParent(UIPost _cParent)
    {
        if (null != _cParent)
        {
            m_cParent = _cParent;
        }
    }

    public void SetPostData(Mail _cPostData)
    {
        m_cPostData = _cPostData;

        m_lSeqID = m_cPostData.mailSequence;
        
        // Starts empty so that a mail with neither title nor sender nickname ends up empty and
        // falls through to the system-sender label below.
        string strMailTitle = string.Empty;
        if (m_cPostData.mailTitle != null)
		{
			// A leading '#' marks a string-table key, so "#KEY" is looked up as "KEY";
			// IndexOf('#',0,1) only inspects the first character, and the Length check keeps that
			// call off an empty string.
			if (m_cPostData.mailTitle.Length > 0 && m_cPostData.mailTitle.IndexOf('#',0,1)==0)
			{
				strMailTitle = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_cPostData.mailTitle.Substring(1));
			}
			else
			{
				strMailTitle = m_cPostData.mailTitle;
			}
		}
        if (m_cPostData.fromNickName != null)
		{
			if (m_cPostData.fromNickName.Length > 0 && m_cPostData.fromNickName.IndexOf('#',0,1)==0)
			{
				// A keyed nickname is appended inside a localized sender phrase with spaces around
				// it, while a plain nickname is appended straight after the title with no
				// separator.
				strMailTitle = strMailTitle + " " + "from" + " " + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_cPostData.fromNickName.Substring(1)) + " "+ "님으로부터";
			}
			else
			{
				strMailTitle = strMailTitle + m_cPostData.fromNickName;
			}
		}
        m_cSenderName.text = strMailTitle;

        // Falls back to the localized system-sender label when the title and nickname together
        // produced no text.
        if (m_cSenderName.text.Length == 0)
            m_cSenderName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_SYSTEM");

        // 메세지 내용
        if (m_cPostData.mailContents != null)
        {
            // Unlike the title check, IndexOf searches the whole text, so only a '#' at position 0
            // selects a lookup; a '#' later on, or none (-1), keeps the text as it is. Null
            // contents leave the label's previous text untouched.
            int n = m_cPostData.mailContents.IndexOf('#');
            if (n == 0)
            {
                string str = m_cPostData.mailContents.Substring(1);
                m_cMessage.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(str);
            }
            else
            {
                m_cMessage.text = m_cPostData.mailContents;
            }
        }

        // 받기 제한시간 계산
        System.DateTime ConvertDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // deleteDate is milliseconds since the Unix epoch; DateTime subtraction ignores Kind, so
        // ServerTime is compared as if it were on the same UTC basis.
        System.DateTime ConvertDateTime = ConvertDate.AddMilliseconds(m_cPostData.deleteDate);
        System.TimeSpan diff = ConvertDateTime - DontDestroyInstance.Instance.ServerTime;

        // Ninety or more whole days left is shown as an unlimited-time label instead of a
        // countdown; for example, a gap of 120 days shows the unlimited label.
        if (diff.Days >= 90)
        {
            m_cLeftDays.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_UNLIMIT");
        }
        else
        {
            m_cLeftDays.text = GetTimeSpan(m_cPostData.deleteDate);
        }

        // 우편 보상
        m_cRewardCount.gameObject.SetActive(true);
        // Count is shown comma-grouped, and the label is hidden again below for summon tickets,
        // which show a name instead.
        m_cRewardCount.text = Common.Util.GetCommaString(m_cPostData.count);
        // Currency-like rewards use the shared icon for their type. Summon tickets look up their
        // gacha entry by code and, when it is found, use its name and icon and return early so the
        // generic title below does not overwrite it. An unknown gacha code, or any other type,
        // falls through to the generic reward-type title.
        switch ((COMMONTYPE.eREWARDTYPE)m_cPostData.attachedType)
        {
            case COMMONTYPE.eREWARDTYPE.GOLD:
            case COMMONTYPE.eREWARDTYPE.CASH:
            case COMMONTYPE.eREWARDTYPE.ACTION:
            case COMMONTYPE.eREWARDTYPE.ADMISSION:
                {
                    Common.Util.SetRewardTypeAtlasImg(ref m_cRewardIcon, (COMMONTYPE.eREWARDTYPE)m_cPostData.attachedType);
                    break;
                }
            case COMMONTYPE.eREWARDTYPE.SUMMON_TICKET:
                {
                    m_cRewardCount.gameObject.SetActive(false);

                    GachaInfo info = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(m_cPostData.code);
                    if (null != info)
                    {
                        m_lblRewardTitle.text = info.m_strName;
                        Common.Util.SetRewardTypeAtlasImg(ref m_cRewardIcon, (COMMONTYPE.eREWARDTYPE)m_cPostData.attachedType, false, info);
                        return;
                    }
                    break;
                }
        }
        m_lblRewardTitle.text = Common.Util.GetRewardInfoText((COMMONTYPE.eREWARDTYPE)m_cPostData.attachedType);
    }

    // 만료일 표시 패치
    private string GetTimeSpan(double _InDay, long _lTime)
    {
        string str = string.Empty;
        if (_lTime <= 0)
        {
            str = string.Empty;
            return str;
        }

        System.DateTime ConvertDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        System.DateTime ConvertDateTime = ConvertDate.AddMilliseconds(_lTime);

        System.DateTime DateTime = ConvertDateTime.AddDays(_InDay);

        System.TimeSpan diff = ConvertDateTime - DontDestroyInstance.Instance.ServerTime;

        string TimeTerm = (diff.ToString().Contains("-")) ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_DETEBUTTON_DELETETIME") : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_DETEBUTTON_DELETE");

        if (0 != diff.Days)
        {
            str = string.Format("{0}{1} {2}", Mathf.Abs((int)diff.TotalDays), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_DAY"), TimeTerm);
        }
        else if (0 != diff.Hours)
        {
            str = string.Format("{0}{1} {2}{3} {4}", Mathf.Abs(diff.Hours), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_TIME"), Mathf.Abs(diff.Minutes), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_MINUTE"), TimeTerm);
        }
        else
        {
            str = string.Format("{0}{1} {2}", Mathf.Abs((int)diff.TotalMinutes), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_MINUTE"), TimeTerm);
        }
        return str;
    }

    /// <summary>
    /// 남은 시간 표시용
    /// </summary>
    private string GetTimeSpan(long _lDelTime)
    {
        string str = string.Empty;
        // Zero or negative input returns an empty string, so the left-days label goes blank.
        if (_lDelTime <= 0)
        {
            str = string.Empty;
            return str;
        }

        System.DateTime ConvertDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        System.DateTime ConvertDateTime = ConvertDate.AddMilliseconds(_lDelTime);
        System.TimeSpan diff = ConvertDateTime - DontDestroyInstance.Instance.ServerTime;

        // Days use the truncated TotalDays: 2 days 5 hours gives "2" plus the day label. Under a
        // day, 3 h 20 m gives "3" plus the hour label and " 20" plus the minute label. Under an
        // hour, whole minutes are shown. Mathf.Abs drops the sign, so a time already passed prints
        // in the same shape as one still ahead.
        if (0 != diff.Days)
        {
            str = string.Format("{0}{1}", Mathf.Abs((int)diff.TotalDays), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_DAY"));
        }
        else if (0 != diff.Hours)
        {
            str = string.Format("{0}{1} {2}{3}", Mathf.Abs(diff.Hours), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_TIME"), Mathf.Abs(diff.Minutes), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_MINUTE"));
        }
        else
        {
            str = string.Format("{0}{1}", Mathf.Abs((int)diff.TotalMinutes), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_SLOT_LEFTTIME_MINUTE"));
        }
        return str;
    }

    /// <summary>
    /// Receive-button handler; every check that fails shows a popup or deletes the mail and returns
    /// before any packet is sent, so the receive request is only issued once all local rules pass.
    /// </summary>
    private void OnRecv(GameObject _gObjsender)
    {
        // 소환서 우편 받기 예외 처리 해주기 
        if (m_cPostData.attachedType == (int)COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            // A negative gacha code or a missing gacha entry ends the click without any popup.
            if (0 > m_cPostData.code)
                return;

            GachaInfo cInfo = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(m_cPostData.code);
            if (null == cInfo)
                return;

            // The parent's gacha count is passed as the space the ticket needs; when the target
            // inventory can't take it, a popup offers inventory actions instead of receiving.
            if (true == BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(cInfo.m_eInvenType, m_cParent.m_nGachaCount))
            {
                UIPopup_Default popup;
                BaseDelegate.delegateFunc func = null;
                BaseDelegate.delegateFunc func1 = null;

                // If the bag can still be expanded, the popup has three buttons: cancel, open the
                // inventory, and open it at its last page. Otherwise it has two: cancel and open
                // the inventory. Item tickets open the item bag, and the others open the
                // skill/armor inventory.
                if (UserInfo.getInstance().IsPossibleExpandBag(cInfo.m_eInvenType))
                {
                    popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "S_GACHA_FULLINVEN_TITLE_MSG", true,
                        "S_GACHA_POPUP_TITLE", true, true, true, "S_CANCEL");

                    if (cInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
                    {
                        func = new BaseDelegate.delegateFunc(popup.OpenInvenBag);
                        func1 = new BaseDelegate.delegateFunc(popup.OpenInvenBagToLastPage);
                    }
                    else
                    {
                        func = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmor);
                        func1 = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmorTohLastPage);
                    }

                    popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, new BaseDelegate.delegateFunc(popup.Cancel), func, func1, null);
                    popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "S_POSTBOX_INVEN_TO_BUY", "S_BAG_INVEN_EXPANSION", "S_SELECT_ORE_ARRANGE");
                }
                else
                {
                    popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "S_GACHA_FULLINVEN_TITLE_MSG", true,
                        "S_GACHA_POPUP_TITLE", true, true, true, "S_CANCEL");

                    if (cInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
                        func = new BaseDelegate.delegateFunc(popup.OpenInvenBag);
                    else
                        func = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmor);

                    popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, new BaseDelegate.delegateFunc(popup.Cancel), func, null, null);
                    popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "S_POSTBOX_INVEN_TO_BUY", "S_BAG_INVEN_EXPANSION", null);
                }

                return;
            }
        }

        // 받을 수 없는 패킷을 보내지 말자.
        if (m_cPostData != null)
        {
            long lPostLimitTime = m_cPostData.deleteDate;
            System.DateTime ConvertDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            System.DateTime ConvertDateTime = ConvertDate.AddMilliseconds(lPostLimitTime);
            System.TimeSpan diff = ConvertDateTime - DontDestroyInstance.Instance.ServerTime;

            // Zero or less time left means the mail has expired, so a notice is shown and the
            // parent deletes the mail locally instead of sending a request.
            if (diff.TotalMilliseconds <= 0)
            {
                UIPopup_Default cWarningPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                                                            "S_NOTICE_POPUP_TITLE", true,
                            "S_MAIL_RECEIVE_TIMEOVER", true, true, false, "S_OK_BUTTON_TEXT");
                m_cParent.DeleteMail(m_lSeqID);
                return;
            }
        }

        // 받을 수 없는 패킷을 보내지 말자 2.
        if (m_cPostData.attachedType == (int)COMMONTYPE.eREWARDTYPE.CASH)
        {
            // Refuses cash that would push the account above 9,999,999; for example, 9,999,000
            // held plus 1,000 in the mail gives 10,000,000 and is refused.
            if (9999999 < UserInfo.getInstance().m_cAccountInfo.cash + m_cPostData.count)
            {
                // 최대 소지량 초과팝업
                UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "S_NOTICE_POPUP_TITLE", true,
                               "S_POPUP_TEXT", true, true, false, "S_OK_BUTTON_TEXT");

                return;
            }
        }

        if (m_cPostData.attachedType == (int)COMMONTYPE.eREWARDTYPE.ADMISSION)
        {
            // Admission is capped at 9,999, and the cap is formatted into the localized message;
            // for example, 9,990 held plus 20 gives 10,010 and is refused.
            if (9999 < UserInfo.getInstance().m_cAccountInfo.admission + m_cPostData.count)
            {
                // 최대 소지량 초과팝업
                string str = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POPUP_TEXT4"), 9999);
                UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "S_NOTICE_POPUP_TITLE", true,
                               str, false, true, false, "S_OK_BUTTON_TEXT");

                return;
            }
        }

        // Both callbacks are registered before sending, so the reply to the receive request reaches
        // this slot's handlers.
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0, FailReceiveMail);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0, SuccessReceiveMail);
        // The Mail record is handed to sendPacket under the same packet key the two callbacks were
        // registered with.
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0, m_cPostData); 
    }

    private void SuccessReceiveMail(params object[] _arglist)
    {
        Debug.Log("메일 받기 성공 - 보상 UI 넣어야 함");

        // Summon tickets show no reward popup here. When the reply's first argument is a non-empty
        // List<Item>, its first item is logged with the mail. Other types open the common popup's
        // reward page with the mail's type and count, then log the mail alone.
        if (m_cPostData.attachedType == (int)COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            if (_arglist != null)
            {
                if (_arglist[0] != null)
                {
                    System.Collections.Generic.List<Item> rewardlist = _arglist[0] as System.Collections.Generic.List<Item>;
                    if (rewardlist != null)
                    {
                        if (rewardlist.Count > 0)
                        {
                            Item item = rewardlist[0];

                            SendLog.SL_MailRecv(m_cPostData, item);
                        }
                    }
                }
            }
        }
        else
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
            UIPopup_Common cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
            if( null != cPopup)
            {
                UIPopup_Reward cPopupReward = (UIPopup_Reward)cPopup.ShowPopup(UIPopup_Common.ePopupType.PT_REWARD);
                if (null != cPopupReward)
                {
                    cPopupReward.SetRewardInfo(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("S_POST_RECEIVE"), (COMMONTYPE.eREWARDTYPE)m_cPostData.attachedType, m_cPostData.count , false);
                }        
            }

			SendLog.SL_MailRecv(m_cPostData);
        }

        // Every success path reaches this line, so the mail leaves the parent's list even when the
        // reward popup could not be shown.
        m_cParent.DeleteMail(m_lSeqID);
    }

    private void FailReceiveMail(params object[] _arglist)
    {
        // Failure leaves the mail in place and defers to the parent's shared error popup.
        m_cParent.CommonFailPopup();
    }

    public void OnDestroy()
    {
        // Each serialized reference and the parent link are passed by ref to Common.Util.Del as
        // the slot is destroyed.
        Common.Util.Del<Mail>(ref m_cPostData);
        Common.Util.Del<UISprite>(ref m_cSenderIcon);
        Common.Util.Del<UISprite>(ref m_cRewardIcon);
        Common.Util.Del<UILabel>(ref m_lblRewardTitle);
        Common.Util.Del<UILabel>(ref m_cLeftDays);
        Common.Util.Del<UILabel>(ref m_cRewardCount);
        Common.Util.Del<UILabel>(ref m_cSenderName);
        Common.Util.Del<UILabel>(ref m_cMessage);

        Common.Util.Del<UIPost>(ref m_cParent);
    }
}
