/*
 * Draws one row of the achievement list from an AchievementData record and claims its reward.
 * Reset builds the whole row. It shades the icon when the record is neither completed nor
 * claimable and picks frame and bar sprites by type. It also fills the texts and reward display,
 * sizes the progress bar and sets the receive button. OnReward first checks bag space for
 * summon-ticket rewards. When the target inventory is full, it opens a bag-full popup instead of
 * claiming. Otherwise it asks AchievementManager for the reward, passing RefreshList as the
 * callback, which re-reads and re-sorts the achievement UI. Complete only changes data and the
 * object name, so the view changes on the next Reset.
 */
using UnityEngine;

public class AchievementListSlot : MonoBehaviour
{
    /// <summary>
    /// This must be set before Reset runs, because Reset reads it without a null check.
    /// </summary>
    public AchievementData m_Data;
    public UIOneButtonInstance m_cOneBtnInstRecvReward = null;

	public UISprite m_sprRecvRewardImg	= null;					//! 버튼 스프라이트
    public UILabel m_LbTitle            = null;                 //! 이름
    public UILabel m_LbInfo             = null;                 //! 정보
    public UILabel m_LbRewardInfo       = null;                 //! 보상 정보
    public UILabel m_LbRewardValue      = null;                 //! 보상 값
    public UISprite m_SprRewardIcon     = null;                 //! 보상 아이콘
    public UILabel m_LbCurrentValue     = null;                 //! 현재 값
    public UISprite m_SprAchiIcon       = null;                 //! 아이콘
    public UISprite m_SprAchiIconBg     = null;                 //! 배경

    public UISprite m_SprProccessBar    = null;                 //! 현재 수행 바

    public GameObject m_gObjRewardComplete = null;              //! 완료
    public GameObject m_gObjBright          = null;
    
    /// <summary>
    /// This is the full progress bar width; a completed record uses it directly and partial
    /// progress scales it.
    /// </summary>
    private int BAR_WIDTH = 700;
    
    public void Reset()
    {
        gameObject.SetActive(true);

        // A record counts as collected when it is completed or its reward is claimable; this picks
        // the coloured icon and frame over the shaded ones.
        bool bIsCollect = false;
        if (m_Data.m_bIsCompleted || m_Data.m_bIsRewardEnable)
            bIsCollect = true;

        string strIconName = m_Data.m_arrIconPath[1];
        // For an uncollected record, the last two characters of the sprite name become "_0", so
        // "icon_3" turns into "icon_0" and selects the shaded sprite.
        if (bIsCollect == false)
            strIconName = strIconName.Substring(0, strIconName.Length - 2) + "_0";        //! 획득전이면 음영처리

        Common.Util.SetAtlasImg(ref m_SprAchiIcon, m_Data.m_arrIconPath[0], strIconName, false);

        // Any type other than these three leaves the frame and bar sprites as they were.
        switch (m_Data.m_eType)
        {
            case eACHIEVEMENT_TYPE.DAILY_MISSION:
                {
                    m_SprAchiIconBg.spriteName = bIsCollect ? "Achivement_Today_icon_frame" : "Achivement_Today_icon_frame_0";
                    m_SprProccessBar.spriteName = "Min_mission_Gauge";
                }
                break;

            case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
                {
                    // All three types use the same sprite name for the uncollected frame.
                    m_SprAchiIconBg.spriteName = bIsCollect ? "Achivement_Cha_icon_frame" : "Achivement_Today_icon_frame_0";
                    m_SprProccessBar.spriteName = "Challenge_mission_bar";
                }
                break;

            case eACHIEVEMENT_TYPE.ACHIEVEMENT:
                {
                    m_SprAchiIconBg.spriteName = bIsCollect ? "Achievement_icon_frame" : "Achivement_Today_icon_frame_0";
                    m_SprProccessBar.spriteName = "Achievement_mission_bar";
                }
                break;
        }


		m_LbTitle.text = m_Data.m_strName;
        m_LbInfo.text = m_Data.m_strContents;
        // This shows progress such as "3/10"; the completed branch below replaces it with
        // COMPLETE.
        m_LbCurrentValue.text = string.Format("{0}/{1}", m_Data.m_nCount, m_Data.m_nConditionCount);

        // Summon tickets take their name and icon from the gacha record keyed by m_nRewardCode and
        // show no count. If no record is found, the reward labels and icon keep their previous
        // content.
        if (m_Data.m_eRewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            GachaInfo gachaInfo = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(m_Data.m_nRewardCode);
            if (gachaInfo != null)
            {
                m_LbRewardInfo.text = gachaInfo.m_strName;
                Common.Util.SetAtlasImg(ref m_SprRewardIcon, gachaInfo.m_strAtlasPath, gachaInfo.m_strIconName, false);
                m_LbRewardValue.text = string.Empty;
            }
        }
        else
        {
            // Other reward types get a generic label, an icon name from AchievementManager and a
            // count such as "x 5".
            m_LbRewardInfo.text = Common.Util.GetRewardInfoText(m_Data.m_eRewardType);
            m_SprRewardIcon.spriteName = ManagerBase<AchievementManager>.getInstance().GetRewardIconName(m_Data.m_eRewardType);
            m_LbRewardValue.text = string.Format("x {0}", m_Data.m_nRewardCount);
        }
        Common.Util.SetAtlasRatio(ref m_SprRewardIcon, 50f, 50f);

        // The checks run in order: completed fills the whole bar, a positive count shows a partial
        // bar, and zero or a negative count hides it.
        if (m_Data.m_bIsCompleted)        //완료 메시지
        {
            m_SprProccessBar.enabled = true;
            m_SprProccessBar.width = BAR_WIDTH;
            m_LbCurrentValue.text = "COMPLETE";
        }
		else if(0 < m_Data.m_nCount)
		{
			m_SprProccessBar.enabled = true;		//진행바 On 
			// Multiplying before dividing keeps integer precision: a count of 3 of 10 gives
			// 3*700/10 = 210, while dividing first would give 0.
			m_SprProccessBar.width = m_Data.m_nCount * BAR_WIDTH / m_Data.m_nConditionCount;
		}
		else
		{
			m_SprProccessBar.enabled = false;		//진행바 Off
		}

		m_gObjBright.SetActive(m_Data.m_bIsRewardEnable);							//활성화 됐을때 밝기 효과
        m_gObjRewardComplete.SetActive(m_Data.m_bIsCompleted);						//! 활성화

        // The button event and highlight sprite follow m_bIsRewardEnable only while the record is
        // not completed; a completed row hides the button instead.
        if (false == m_Data.m_bIsCompleted)										//미완료(보상수령/자동달성)시 보상획득 버튼 상태 갱신
        {
            m_cOneBtnInstRecvReward.EventActive = m_Data.m_bIsRewardEnable;
            m_sprRecvRewardImg.enabled = m_Data.m_bIsRewardEnable;
        }

        m_cOneBtnInstRecvReward.gameObject.SetActive(!m_Data.m_bIsCompleted);					//! 완료시(도전과제 삭제시) 수령 버튼 제거
    }
    /// <summary>
    /// Setting the flag makes a later Reset show COMPLETE, a full bar and no receive button.
    /// </summary>
    public void Complete()
    {
        gameObject.name = "Complete";
        m_Data.m_bIsCompleted = true;
    }


	private void OnReward(GameObject _gObjsender)
	{
		// With no record there is nothing to claim.
		if(null == m_Data)
			return;

		//------------------------------------------------인벤체크
		if(m_Data.m_eRewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
		{
			// Only summon-ticket rewards get a bag-space check; every other reward type goes
			// straight to the request.
			int nUID = m_Data.m_nRewardCode;
			GachaInfo gachaInfo = ManagerBase<GachaInfoManager>.getInstance().getItem<GachaInfo>(nUID);
			if(null != gachaInfo)
			{
				// Only gacha items bound for the item or soul-armor inventory are checked, by
				// calling IsFull_Inventory with 1.
				if(gachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM ||
					gachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR)
				{
					if(BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(gachaInfo.m_eInvenType, 1))
					{
						//----------------------팝업
						BaseDelegate.delegateFunc del_yes = null;
						BaseDelegate.delegateFunc del_no =  null;

						// If the bag can still be expanded, a three-button popup offers cancel
						// plus two open-bag handlers picked by inventory type; otherwise a
						// two-button popup offers cancel and opening the bag.
						if(UserInfo.getInstance().IsPossibleExpandBag(gachaInfo.m_eInvenType))
						{
							UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
								"OBTAIN_ITEM_MAX",
								true,
								"BAG_MAX_TITLE",
								true,
								true,
								true);

							if(gachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
							{
								del_yes = popup.OpenInvenBag;
								del_no = popup.OpenInvenBagToLastPage;
							}
							else
							{
								del_yes = popup.OpenInvenSkillArmor;
								del_no = popup.OpenInvenSkillArmorTohLastPage;
							}
							popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
								popup.Cancel,
								del_yes,
								del_no,
								null);
							popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, string.Empty, string.Empty, string.Empty);
						}
						else
						{
							UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
								"OBTAIN_ITEM_MAX",
								true,
								"BAG_MAX_TITLE",
								true,
								true,
								true);

							if(gachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
								del_yes = popup.OpenInvenBag;
							else
								del_yes = popup.OpenInvenSkillArmor;

							popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
								popup.Cancel,
								del_yes,
								null,
								null);
							popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, string.Empty, string.Empty, null);
						}
						// Returning here skips the reward request, so nothing is claimed while the
						// bag is full.
						return;
					}
				}
			}
		}


		//------------------------------------------------
		ManagerBase<AchievementManager>.getInstance().RequestAchieveReward(m_Data.m_nUID, RefreshList);
	}

    /// <summary>
    /// This is the callback of the reward request, and it ignores its arguments. It updates the
    /// achievement UI for this row's type and re-sorts by the currently selected tab, doing nothing
    /// if that UI is not found.
    /// </summary>
    public void RefreshList(params object[] _arglist)
    {
        UIAchievement ui = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);

        if (ui != null)
        {
            ui.UpdateData(m_Data.m_eType);
            ui.Sort(ui.m_cAchievementTab.m_eTab);
        }
    }

	public  void OnDestroy()
	{
		// Only the completion marker is released here, through Common.Util.Del, which takes the
		// reference by ref.
		Common.Util.Del<GameObject>(ref m_gObjRewardComplete);
	}
}
