/*
 * Sends game analytics screens and events through a GoogleAnalyticsV4 component attached to the
 * same object. Every public logging helper builds a category, action and label from localized text
 * and current game state, then calls one of the two core methods, LogScreen or the string
 * LogEvent. Those core methods drop everything until SetLogEnable(true) has run and Init has
 * attached the component and started the session. The string LogEvent also drops events whose
 * category matches the deny list filled by AddDenyList. LogEvent_Purchase applies its own deny
 * check for PAY and PACKAGE before it calls LogEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoogleAnalyticsManager : SingletonTemplate<GoogleAnalyticsManager>
{
    /// <summary>
    /// Stays null until Init runs, and both core logging methods return early while it is null.
    /// </summary>
    GoogleAnalyticsV4 m_cGoogleAnalytics = null;
    /// <summary>
    /// Defaults to false, so nothing is sent until SetLogEnable(true) is called.
    /// </summary>
    bool m_bLogEnable;
    /// <summary>
    /// Being public, this list can also be filled outside AddDenyList; a null or empty list denies
    /// nothing.
    /// </summary>
    public List<eGALogCategory> m_eDenyCategoryList;
    public enum eGALogCategory
    {
        NONE,
        DEVICE,
        EXTERNAL_MEMORY,
        PATCH,
        INTRO,
        TUTORIAL,
        TEAMLEADER,
        EQUIPMENT,
        SKILLAVATAR,
        JEWEL,
        EPICSWORD,
        SHOP,
        REFINE,             // 강화 - 에픽소드 강화는 제외
        REFINE_AGAIN,       // 연강
        REFINE_SET,         // 장비 세트 달성
        RESTORE,            // 장비정화
        COSTUME,            // 코스튬 변경
        HEROHOUSE_FISHING,  // 던전-낚시터
        HEROHOUSE_TRAINING, // 던전-도장
        HEROHOUSE_MINING,   // 던전-광산
        ADVENTURE,          // 모험모드
        RAID,               // 주간레이드
        TOWER,              // 무한의탑
        DEFENCE,            // 탈리스만
        FREEMATCH,          // 자유대전
        RANKINGMATCH,       // 원정대전
        PAY,                // 혜택 상품
        PACKAGE             // 성장/이벤트 상품
    }

    /// <summary>
    /// The null check makes only the first call start a session and send the initial logs; later
    /// calls do nothing. Because LogScreen and LogEvent return while logging is disabled,
    /// SetLogEnable(true) must run before this call or the initial screen and device-model logs are
    /// lost, even though the session still starts.
    /// </summary>
    public void Init()
    {
        if (m_cGoogleAnalytics == null)
        {
            // Reuses a component already on the object and adds one only if none is found.
            m_cGoogleAnalytics = GetComponent<GoogleAnalyticsV4>();
            if (m_cGoogleAnalytics == null)
                m_cGoogleAnalytics = gameObject.AddComponent<GoogleAnalyticsV4>();

            m_cGoogleAnalytics.StartSession();

            // 화면 로그
            LogScreen("GA_1");

            // 장치정보 로깅
            LogEvent(eGALogCategory.DEVICE.ToString(), StringMgr.Instance.GetText("GA_3"), SystemInfo.deviceModel);
        }
    }

    public void LogScreen(string title)
    {
        if (m_bLogEnable == false) return ;
        if (m_cGoogleAnalytics == null) return;

        m_cGoogleAnalytics.LogScreen(title);
    }

    /// <summary>LogEvent with the category given as a StringTable number.</summary>
    public void LogEvent(int eventCategoryKey, string eventAction, string eventLabel = "", long value = 1, bool _bSendLevel = false)
    {
        // Resolves the number to category text, then applies the same checks and filtering as the
        // string overload.
        LogEvent(StringTable.GetString(eventCategoryKey), eventAction, eventLabel, value, _bSendLevel);
    }

    /// <summary>
    /// Returns without sending if logging is disabled, Init has not attached the component, or the
    /// category is denied.
    /// </summary>
    public void LogEvent(string eventCategory, string eventAction, string eventLabel = "", long value = 1, bool _bSendLevel = false)
    {
        if (m_bLogEnable == false) return;
        if (m_cGoogleAnalytics == null) return;

        eGALogCategory eDenyCategory = eGALogCategory.NONE;
        if (m_eDenyCategoryList != null)
        {
            if (m_eDenyCategoryList.Count > 0)
            {
                for (int i = 0; i < m_eDenyCategoryList.Count; i++)
                {
                    eDenyCategory = m_eDenyCategoryList[i];
                    // An exact match against the enum name denies any category.
                    if (eventCategory.Equals(eDenyCategory.ToString()) == true) return;

                    // 카테고리 뒤에 Suf가 붙는 경우 처리
                    if (eDenyCategory == eGALogCategory.ADVENTURE || eDenyCategory == eGALogCategory.RAID
                        || eDenyCategory == eGALogCategory.TOWER || eDenyCategory == eGALogCategory.DEFENCE)
                    {
                        // For these four modes a substring match is enough. For example, with RAID
                        // denied, a category "RAID_3" is dropped, whereas "EQUIPMENT_3" still goes
                        // through when EQUIPMENT is denied.
                        if (eventCategory.Contains(eDenyCategory.ToString()) == true) return;
                    }
                }
            }
        }

        // When set, this replaces any label the caller passed with the account level.
        if(_bSendLevel == true)
            eventLabel = UserInfo.getInstance().m_cAccountInfo.level.ToString();

        m_cGoogleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, value);
    }

    #region Contents(Event, Screen) Logging
    // 게임 결과 화면
    public void LogScreen_GameResult(bool _bWin)
    {
        // Fills the "GA_4" format with the game-mode name and the win or loss text.
        string strScreenName = StringMgr.Instance.GetText("GA_4");
        string strContentsName = GetGameModeName();
        string strResult = StringMgr.Instance.GetText(_bWin == true ? "GA_35" : "GA_36");
        this.LogScreen(string.Format(strScreenName, strContentsName, strResult));
    }

    // Party - Character Setting
    public void LogEvent_TeamLeader(int _nCharUID)
    {
        // The int UID is used as the key for the hero lookup. The method logs nothing if there is
        // no hero or the hero has no avatar item equipped.
        InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);
        if (cInvenHeroInfo == null) return;
        InvenItemInfo cAvatarItem = cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
        if (cAvatarItem == null) return;

        // GetCharacterName returns an empty action for UIDs outside 1 to 5.
        this.LogEvent(eGALogCategory.TEAMLEADER.ToString(), GetCharacterName(_nCharUID), cAvatarItem.m_nUID.ToString());
    }

    // 강화 프로세스
    public void LogEvent_ItemUpgrage(UIEnchantMgr.eEnchantProcessType _eMode, ItemBase _cItemBase, int _nCost)
    {
        string strItemUID = string.Empty;
        // Any process type other than PT_ITEM_UPGRADE picks the "GA_38" action text instead of
        // "GA_37".
        bool bEnhancement = _eMode == UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE;
        int nCost = _nCost;

        // Equipment uses its own UID as the label and avatars use the account level. Other base
        // types keep an empty label.
        switch (_cItemBase.m_eBaseType)
        {
            case ITEMTYPE.eBASE.EQUIPMENT:
                strItemUID = _cItemBase.m_nUID.ToString();
                break;
            case ITEMTYPE.eBASE.AVATAR:
                strItemUID = UserInfo.getInstance().m_cAccountInfo.level.ToString();
                break;
        }

        // 에픽소드를 제외
        if (_cItemBase.m_eBaseType != ITEMTYPE.eBASE.EPIC_SWORD)
        {
            string strUpgradeGrade = string.Empty;
            if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
            {
                // Avatars report their grade text, while other non-epic items report m_nGainArea.
                strUpgradeGrade = UI_Manager.Instance.GetGradeText(_cItemBase.m_eGrade);
            }
            else
            {
                strUpgradeGrade = _cItemBase.m_nGainArea.ToString();
            }

            // The cost goes out as the event value, in place of the default 1.
            this.LogEvent(_cItemBase.m_eBaseType.ToString(), string.Format
                (
                    StringMgr.Instance.GetText("GA_4"),
                    StringMgr.Instance.GetText(bEnhancement == true ? "GA_37" : "GA_38"),
                    strUpgradeGrade
                ),
                strItemUID, nCost);
        }
        // 에픽소드일 경우 처리
        else 
        {
            // Epic swords send two events with the cost as value: the first labelled with the
            // account level, the second with the item UID.
            LogEvent(_cItemBase.m_eBaseType.ToString(), StringMgr.Instance.GetText("GA_5"), "", nCost, true);
            LogEvent(_cItemBase.m_eBaseType.ToString(), StringMgr.Instance.GetText("GA_6"), _cItemBase.m_nUID.ToString(), nCost);
        }
    }

    public void LogEvent_ItemSell(ITEMTYPE.eBASE _eItemType, int _nCost)
    {
        // The label is left empty because _bSendLevel swaps in the account level.
        this.LogEvent(_eItemType.ToString(), StringMgr.Instance.GetText("GA_7"), "", _nCost, true);
    }
    public void LogEvent_ExpandBag(ITEMTYPE.eBASE _eItemType, int _nPageIndex, int _nCost)
    {
        // The bag page index goes into the "GA_8" format text.
        this.LogEvent(_eItemType.ToString(), string.Format(StringMgr.Instance.GetText("GA_8"), _nPageIndex), "", _nCost, true);
    }

    // Game Pause
    public void LogEvent_GamePause(bool _bSurrender)
    {
        // The content name is built from the game-mode name and stage UID, as in the other in-game
        // helpers.
        string strContentsName = string.Format(StringMgr.Instance.GetText("GA_4"), GetGameModeName(), GetGameModeUID());
        string strPauseSection = StringMgr.Instance.GetText("GA_9");
        string strResult = StringMgr.Instance.GetText(_bSurrender == true ? "GA_39" : "GA_40");
        this.LogEvent(strContentsName, strPauseSection, strResult);
    }

    // 게임시작 - 유료 버프
    public void LogEvent_GameStart_UseCash()
    {
        this.LogEvent(string.Format(StringMgr.Instance.GetText("GA_4"), GetGameModeName(), GetGameModeUID()), StringMgr.Instance.GetText("GA_10"), "", 1, true);
    }

    // 게임시작 - 조합 스킬 사용
    public void LogEvent_GameStart_ComboSkill()
    {
        // Logs only when a combo skill is set; its UID becomes the label.
        if (BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetSkillCombo() == null) return;

        this.LogEvent(string.Format(StringMgr.Instance.GetText("GA_4"), GetGameModeName(), GetGameModeUID()), StringMgr.Instance.GetText("GA_11"), BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetSkillCombo().m_nUID.ToString());
    }

    // 게임종료 - 실패 대륙 구간 / 슬미 체력 / 타이머, 계정레벨
    public void LogEvent_GameEnd(bool _bWin)
    {
        AccountFormation formation = UserInfo.getInstance().m_cStageFormation;
        int[] listFormation = formation.lFormations;
        System.Text.StringBuilder StringEquipUID = new System.Text.StringBuilder();
        // Formation IDs are joined with no separator and zero slots are skipped. For example, {12,
        // 0, 7} gives "127".
        for (int i = 0; i < listFormation.Length; i++)
        {
            if (listFormation[i] == 0) continue;
            StringEquipUID.Append(listFormation[i]);
        }

        string strContentsName = string.Format(StringMgr.Instance.GetText("GA_4"), GetGameModeName(), GetGameModeUID());

        // Lose Data
        if (_bWin == false)
        {
            // Only these three modes add a loss detail; any other mode skips straight to the
            // shared logs.
            switch (GlobalVariables.g_eGameMode)
            {
                case eGAMEMODE.NORMAL:
                    this.LogEvent(strContentsName, StringMgr.Instance.GetText("GA_12"), InGameLoader.m_cInGameMain.WaveViewer.m_WaveCount.ToString());
                    break;
                case eGAMEMODE.WEEK_RAID:
                    // The remaining foe HP ratio is scaled to a whole percent by truncation. For
                    // example, 0.456 gives "45".
                    this.LogEvent(strContentsName, StringMgr.Instance.GetText("GA_13"), ((int)(InGameLoader.m_cInGameMain.FoeHPRatio() * 100)).ToString());
                    break;
                case eGAMEMODE.DEFENCE:
                    // The remaining time is the limit minus the elapsed time cut to an int. For
                    // example, 180 - (int)62.9 gives 118.
                    int defenseRemainTime = GlobalVariables.g_cDefenceStageInfo.m_shLimitTime - (int)InGameLoader.m_cInGameMain.ElapsedPlayTime;
                    this.LogEvent(strContentsName, StringMgr.Instance.GetText("GA_14"), defenseRemainTime.ToString());
                    break;
            }
        }

        // Win/Lose 공통 Log
        this.LogEvent(strContentsName, StringMgr.Instance.GetText(_bWin == true ? "GA_41" : "GA_42"), "", 1, true);

        // Continue Count : 승리 혹은 실패 후 부활
        if (ActorRevival.REVIVAL_COUNT > 0)
            this.LogEvent(strContentsName, StringMgr.Instance.GetText(_bWin == true ? "GA_43" : "GA_44"), ActorRevival.REVIVAL_COUNT.ToString());

        // Equip
        this.LogEvent(strContentsName, StringMgr.Instance.GetText(_bWin == true ? "GA_45" : "GA_46"), StringEquipUID.ToString());

        // Game Result Screen
        this.LogScreen_GameResult(_bWin);
    }

    // 대전
    public void LogEvent_ArenaEnd(bool _bWin, int _nOpponetLv)
    {
        // 레벨차
        string strLevelGap = string.Empty;
        // FREE arena mode uses "GA_15" and every other arena mode uses "GA_16", matching the PVP
        // branch of GetGameModeName.
        string strContentsName = (GlobalVariables.g_eArenaMode == UIArena.eMode.FREE) ? StringMgr.Instance.GetText("GA_15") : StringMgr.Instance.GetText("GA_16");
        int nLevel = UserInfo.getInstance().m_cAccountInfo.level;
        this.LogEvent(strContentsName, StringMgr.Instance.GetText(_bWin == true ? "GA_47" : "GA_48"), nLevel.ToString());

        // Picks one of three texts by comparing the player's level with the opponent's, so only
        // the direction of the gap is logged, not its size.
        if (nLevel > _nOpponetLv) strLevelGap = StringMgr.Instance.GetText("GA_17");
        else if (nLevel == _nOpponetLv) strLevelGap = StringMgr.Instance.GetText("GA_18");
        else strLevelGap = StringMgr.Instance.GetText("GA_19");

        this.LogEvent(strContentsName, StringMgr.Instance.GetText(_bWin == true ? "GA_49" : "GA_50"), strLevelGap);
    }

    // 입과율
    public void LogEvent_Purchase(ShopDataManager.eBillingShopType _eType, string _strProductId, string _strCurrency)
    {
        // These checks repeat those in LogEvent so the method can return before any category work.
        if (m_bLogEnable == false) return;
        if (m_cGoogleAnalytics == null) return;

        string strEventCategory = string.Empty;

        // Other shop types leave the category empty, and then no deny entry can match it.
        switch(_eType)
        {
            case ShopDataManager.eBillingShopType.EBST_IAP:
                strEventCategory = eGALogCategory.PAY.ToString();
                break;

            case ShopDataManager.eBillingShopType.EBST_EVENT_PACKEGE:
            case ShopDataManager.eBillingShopType.EBST_GROWTH_PACKAGE:
                strEventCategory = eGALogCategory.PACKAGE.ToString();
                break;
        }

        eGALogCategory eDenyCategory = eGALogCategory.NONE;
        if (m_eDenyCategoryList != null)
        {
            if (m_eDenyCategoryList.Count > 0)
            {
                for (int i = 0; i < m_eDenyCategoryList.Count; i++)
                {
                    eDenyCategory = m_eDenyCategoryList[i];

                    // Only PAY and PACKAGE entries are checked here. The category passed on to
                    // LogEvent is the formatted text, so LogEvent's own exact-match check would
                    // not catch these.
                    if ((eDenyCategory == eGALogCategory.PAY || eDenyCategory == eGALogCategory.PACKAGE) == true)
                    {
                        if (strEventCategory.Contains(eDenyCategory.ToString()) == true) return;
                    }
                }
            }
        }

         // The product ID becomes the action and the currency becomes the label.
         this.LogEvent(string.Format(StringMgr.Instance.GetText("GA_4"), strEventCategory, SystemInfo.deviceModel), _strProductId, _strCurrency);
    }
    #endregion

    #region Calling Only One Time
    // Google Analytics Log Setting
    public void SetLogEnable(bool _bEnable)
    {
        m_bLogEnable = _bEnable;
    }
    
    // Deny Category List Reserve
    public void AddDenyList(int _nCategory)
    {
        if (m_eDenyCategoryList == null)
        {
            m_eDenyCategoryList = new List<eGALogCategory>();
        }

        // The int is cast straight to the enum by its position. For example, 21 gives RAID.
        // Duplicates are kept, and they only repeat the same check.
        m_eDenyCategoryList.Add((eGALogCategory)_nCategory);
    }
    #endregion

    #region Private Method
    public string GetCharacterName(int _nCharUID)
    {
        switch (_nCharUID)
        {
            case 1:      return StringMgr.Instance.GetText("GA_20");
            case 2:      return StringMgr.Instance.GetText("GA_21");
            case 3:      return StringMgr.Instance.GetText("GA_22");
            case 4:      return StringMgr.Instance.GetText("GA_23");
            case 5:      return StringMgr.Instance.GetText("GA_24");
            default: return string.Empty;
        }
    }

    /// <summary>
    /// PVP reuses the arena texts, and modes not listed give an empty name.
    /// </summary>
    private string GetGameModeName()
    {
        switch (GlobalVariables.g_eGameMode)
        {
            case eGAMEMODE.NORMAL:
                return StringMgr.Instance.GetText("GA_25");
            case eGAMEMODE.WEEK_RAID:
                return StringMgr.Instance.GetText("GA_26");
            case eGAMEMODE.INFINITY_TOWER:
                return StringMgr.Instance.GetText("GA_27");
            case eGAMEMODE.DEFENCE:
                return StringMgr.Instance.GetText("GA_28");
            case eGAMEMODE.PVP:
                return (GlobalVariables.g_eArenaMode == UIArena.eMode.FREE) ? StringMgr.Instance.GetText("GA_15") : StringMgr.Instance.GetText("GA_16");
            default: 
                return string.Empty;
        }
    }

    /// <summary>
    /// Modes not listed, PVP among them, return 0.
    /// </summary>
    public int GetGameModeUID()
    {
        switch (GlobalVariables.g_eGameMode)
        {
            case eGAMEMODE.NORMAL:
                return GlobalVariables.g_cStageInfo.m_nUID;
            case eGAMEMODE.WEEK_RAID:
                return GlobalVariables.g_nWeekRaidTargetUID;
            case eGAMEMODE.INFINITY_TOWER:
                return GlobalVariables.g_cInfinityTowerStageInfo.m_nUID;
            case eGAMEMODE.DEFENCE:
                return GlobalVariables.g_cDefenceStageInfo.m_nUID;
            default: return 0;
        }
    }
    #endregion

}
