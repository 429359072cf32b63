/*
 * Loads achievement guide rows from a data table into a UID-keyed cache and links each guide to
 * its previous and next entries. It then tracks the player's progress along the NORMAL and
 * COMPLETE_QUEST guide chains using server replies. parsingDetailAndKey turns each row into an
 * info object and hands it to addCacheItem through the base cache delegate. InitializeGuide must
 * run next so that GetCurrentGuide can follow previous links, and UpdateList applies server state
 * and picks the current guide of each type. Progress reports (UpdateNormalGuide) and reward claims
 * (ReceiveReward) send socket packets and keep their context in fields until SuccessUpdate or
 * SucessReceiveReward applies the reply, refreshes the lobby UI and fires a one-shot callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class AchievementGuideManager : ManagerBase<AchievementGuideManager> {
    public static int TYPE_ACHIEVEMENT_GUIDE;
    public static int TYPE_MAX;
    
    /// <summary>
    /// When false, ShowCompleteQuestPopup does nothing; ReceiveReward clears it while its
    /// inventory-full popup is open and, within this class, only Cancel sets it back to true.
    /// </summary>
    public bool AUTO_SHOW_COMPLETE_POPUP = true;

    /// <summary>
    /// Cache of parsed guides keyed by the ID column value; within this class it is filled only by
    /// addCacheItem, which keeps the first entry for a duplicate key.
    /// </summary>
    Dictionary<int, AchievementGuideInfo> m_dicAchievementGuide;

    /// <summary>
    /// Guide of each type chosen by GetCurrentGuide; the normal one is what UpdateNormalGuide
    /// reports on and what SuccessUpdate writes the server reply into.
    /// </summary>
    AchievementGuideInfo m_cCurrentNormalGuide;
    AchievementGuideInfo m_cCurrentQuestGuide;
    
    /// <summary>
    /// One-shot callbacks, cleared right after being called in the success handlers so a later
    /// reply can't fire them again.
    /// </summary>
    BaseDelegate.delegateFunc m_dgFinishNormalUpdate;
    BaseDelegate.delegateFunc m_dgFinishGuideUpdate;
    BaseDelegate.delegateFunc m_dgFinishReward;

    /// <summary>
    /// Guide type passed to ReceiveReward, kept so SucessReceiveReward can choose which completed
    /// entry the reward popup names.
    /// </summary>
    AchievementGuideInfo.eType m_eRewardSendType;

    /// <summary>
    /// Created on first use by ShowCompleteQuestPopup and reused afterwards.
    /// </summary>
    UIGuideHandler m_cHandler;

    /// <summary>
    /// New and previous condition counts sent by UpdateNormalGuide, kept for the log call in
    /// SuccessUpdate.
    /// </summary>
    int m_nCount;
    int m_nPrevCount;

    public AchievementGuideManager()
    {
        // Table name and key are only filled while still unset, so values already present are
        // kept; the single key column is what DoParseAchievementGuide reads as the UID.
        if (m_arrTableName == null)
        {
            m_arrTableName = new string[1];
            m_arrTableName[0] = StringTable.ACHIEVEMENT_GUIDE;
        }
        
        if (m_arrTableKey == null)
        {
            m_arrTableKey = new string[1];
            m_arrTableKey[0] = StringTable.ID;
        }

        m_dicAchievementGuide = new Dictionary<int, AchievementGuideInfo>();

        // Turning on the cache and pointing the base delegates at these two methods is what routes
        // parsed rows into m_dicAchievementGuide.
        m_bUseCache = true;
        m_delGetCachedItem = getCachedItem;
        m_delAddCacheItem = addCacheItem;
    }

    ~AchievementGuideManager()
    {
        clearValues();
    }

    /// <summary>
    /// Runs the base clean-up first, then empties and releases the guide cache; the finalizer calls
    /// it too.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();

        if (m_dicAchievementGuide != null)
        {
            m_dicAchievementGuide.Clear();
            m_dicAchievementGuide = null;
        }
    }

    /// <summary>
    /// Argument 0 is a cache type and argument 1 a UID. With type 0 and a null UID the whole
    /// dictionary is returned, otherwise the matching guide or null; for example (0, "105") returns
    /// the guide cached under 105.
    /// </summary>
    public object getCachedItem(params object[] _arglist)
    {
        if (_arglist == null)
            return null;
        
        if (_arglist[0] == null)
            return null;
        
        int type = int.Parse(_arglist[0].ToString());
        // The range check admits type 0 alone, the only case the switch handles.
        if (type < 0 || type >= 1)
            return null;
        
        switch (type)
        {
        	case 0:
            {
            	if (_arglist[1] == null)
            		return m_dicAchievementGuide;
                
                int uid = int.Parse(_arglist[1].ToString());
            	if (m_dicAchievementGuide.ContainsKey(uid))
                    return m_dicAchievementGuide[uid];
            }
            break;
        }
        
        return null;
    }
    
    /// <summary>
    /// Expects (type, key, info) with none of them null. Only type 0 is stored, and a key already
    /// present or an object that is not an AchievementGuideInfo is ignored, so the first row parsed
    /// for a UID wins.
    /// </summary>
    public void addCacheItem(params object[] _arglist)
    {
        if (_arglist == null)
            return;

        if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
            return;

        int type = int.Parse(_arglist[0].ToString());
        int key = int.Parse(_arglist[1].ToString());
        
        if (type < 0 || type >= 1)
            return;
        
        switch (type)
        {
        	case 0:
            {
            	AchievementGuideInfo info = _arglist[2] as AchievementGuideInfo;
                if (!m_dicAchievementGuide.ContainsKey(key) && info != null)
                    m_dicAchievementGuide.Add(key, info);
            }
            break;
        }
    }
    
    /// <summary>
    /// Creates a fresh T, fills it from the row when _nType is 0, and returns the parsed UID. That
    /// UID is also the cache key, so a row with ID "105" ends up as m_dicAchievementGuide[105].
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        if (m_arrTableKey.Length == 0)
        {
            string strError = "error!! no have m_arrTableKey length 0!!";
            Debug.LogError(strError);
            return null;
        }

        object retObject = null;

        // _out is replaced by a new instance before parsing, so the caller gets an object built
        // from this row rather than the one it passed in.
        _out = new T();

        switch (_nType)
        {
        	case 0:
            {
            	AchievementGuideInfo info = _out as AchievementGuideInfo;
                retObject = DoParseAchievementGuide(ref info, _cDataRow);
            }
            break;
        }

        // The returned UID is unboxed to int for the cache key, so retObject must hold an int when
        // caching is on.
        if (m_delAddCacheItem != null && m_bUseCache)
            m_delAddCacheItem(_nType, (int)retObject, _out);
        
        return retObject;
    }

    /// <summary>
    /// Reads the UID from the key column first and returns it even when _cInfo is null, which
    /// happens when T is not an AchievementGuideInfo and the as cast yields null.
    /// </summary>
    object DoParseAchievementGuide(ref AchievementGuideInfo _cInfo, DataRow _cDataRow)
    {
        object uidObject = getIntToString(_cDataRow[m_arrTableKey[0]].ToString());

        if (_cInfo == null) return uidObject;

        _cInfo.UID = (int)uidObject;
        // Each optional column has a fallback when absent: enum fields become 0, and numeric
        // fields (PREV/NEXT UID, VALUE_1/2, reward code and count) become -1.
        _cInfo.TYPE = ExistData(_cDataRow, StringTable.TYPE) ? (AchievementGuideInfo.eType)getIntToString(_cDataRow[StringTable.TYPE].ToString()) : 0;
        _cInfo.PREV_ACHIEVE_UID = ExistData(_cDataRow, StringTable.PREV_ACHIEVE_UID) ? getIntToString(_cDataRow[StringTable.PREV_ACHIEVE_UID].ToString()) : -1;
        _cInfo.NEXT_ACHIEVE_UID = ExistData(_cDataRow, StringTable.NEXT_ACHIEVE_UID) ? getIntToString(_cDataRow[StringTable.NEXT_ACHIEVE_UID].ToString()) : -1;
        _cInfo.CONTENTS_TYPE = ExistData(_cDataRow, StringTable.CONTENTS_TYPE) ? (AchievementGuideInfo.eContentsType)getIntToString(_cDataRow[StringTable.CONTENTS_TYPE].ToString()) : 0;
        _cInfo.CONDITION_TYPE = ExistData(_cDataRow, StringTable.CONDITION_TYPE) ? (AchievementGuideInfo.eConditionType)getIntToString(_cDataRow[StringTable.CONDITION_TYPE].ToString()) : 0;
        _cInfo.GRADE_TYPE = ExistData(_cDataRow, StringTable.GRADE_TYPE) ? (AchievementGuideInfo.eGradeType)getIntToString(_cDataRow[StringTable.GRADE_TYPE].ToString()) : 0;
        _cInfo.ACTION_TYPE = ExistData(_cDataRow, StringTable.ACTION_TYPE) ? (AchievementGuideInfo.eActionType)getIntToString(_cDataRow[StringTable.ACTION_TYPE].ToString()) : 0;
        _cInfo.VALUE_1 = ExistData(_cDataRow, StringTable.VALUE_1) ? getIntToString(_cDataRow[StringTable.VALUE_1].ToString()) : -1;
        _cInfo.VALUE_2 = ExistData(_cDataRow, StringTable.VALUE_2) ? getIntToString(_cDataRow[StringTable.VALUE_2].ToString()) : -1;
        _cInfo.MOVE_TYPE = ExistData(_cDataRow, StringTable.MOVE_TYPE) ? (AchievementGuideInfo.eMoveType)getIntToString(_cDataRow[StringTable.MOVE_TYPE].ToString()) : 0;
        _cInfo.REWARD_TYPE = ExistData(_cDataRow, StringTable.REWARD_TYPE) ? (COMMONTYPE.eREWARDTYPE)getIntToString(_cDataRow[StringTable.REWARD_TYPE].ToString()) : 0;
        _cInfo.REWARD_CODE = ExistData(_cDataRow, StringTable.REWARD_CODE) ? getIntToString(_cDataRow[StringTable.REWARD_CODE].ToString()) : -1;
        _cInfo.REWARD_COUNT = ExistData(_cDataRow, StringTable.REWARD_COUNT) ? getIntToString(_cDataRow[StringTable.REWARD_COUNT].ToString()) : -1;
        _cInfo.POPUP_ACTIVE_TYPE = ExistData(_cDataRow, StringTable.POPUP_ACTIVE_TYPE) ? (AchievementGuideInfo.ePopupActiveType)getIntToString(_cDataRow[StringTable.POPUP_ACTIVE_TYPE].ToString()) : 0;

        // Text fields hold the string that StringsManager returns for the column's value and stay
        // unset when the column is missing.
        if (ExistData(_cDataRow, StringTable.NAME))
            _cInfo.TITLE = MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(_cDataRow[StringTable.NAME].ToString());

        if (ExistData(_cDataRow, StringTable.CONTENT_SUMMARY))
            _cInfo.CONTENTS = MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(_cDataRow[StringTable.CONTENT_SUMMARY].ToString());

        if (ExistData(_cDataRow, StringTable.CONTENT_STORY))
            _cInfo.STORY = MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(_cDataRow[StringTable.CONTENT_STORY].ToString());

        return uidObject;
    }

    /// <summary>
    /// Links every guide returned by getItemsAll to its previous and next guide by UID. A UID of 0
    /// means no link, while a UID missing from the table logs an error and leaves that link null.
    /// Run this after the table is loaded, because GetCurrentGuide walks the previous links.
    /// </summary>
    public void InitializeGuide()
    {
        Dictionary<int, AchievementGuideInfo> dicInfo = getItemsAll<int, AchievementGuideInfo>();
        foreach (AchievementGuideInfo cInfo in dicInfo.Values)
        {
            AchievementGuideInfo cPrev = null;
            AchievementGuideInfo cNext = null;

            if (cInfo.PREV_ACHIEVE_UID != 0)
            {
                if (dicInfo.ContainsKey(cInfo.PREV_ACHIEVE_UID))
                    cPrev = dicInfo[cInfo.PREV_ACHIEVE_UID];
                else
                    Debug.LogError("[AchievementGuideManager]Dont Exist PREV_ACHIEVE_UID : " + cInfo.PREV_ACHIEVE_UID + " ---> check data table !!");
            }
            if (cInfo.NEXT_ACHIEVE_UID != 0)
            {
                if (dicInfo.ContainsKey(cInfo.NEXT_ACHIEVE_UID))
                    cNext = dicInfo[cInfo.NEXT_ACHIEVE_UID];
                else
                    Debug.LogError("[AchievementGuideManager]Dont Exist NEXT_ACHIEVE_UID : " + cInfo.NEXT_ACHIEVE_UID + " ---> check data table !!");
            }

            cInfo.SetLinkedInfo(cPrev, cNext);
        }
    }

    /// <summary>
    /// Returns the first guide of the type, in dictionary enumeration order, that is not
    /// ALL_COMPLETE and whose previous guide is ALL_COMPLETE or absent. Take a chain 1→2→3 with 1
    /// complete and 2 in progress: 1 is skipped as complete and 2 is returned, while 3 would be
    /// skipped because 2 is not complete. The result is also stored as the current guide for NORMAL
    /// or COMPLETE_QUEST.
    /// </summary>
    public AchievementGuideInfo GetCurrentGuide(AchievementGuideInfo.eType _eType)
    {
        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE != _eType)
                continue;

            if (cInfo.CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.ALL_COMPLETE)
                continue;
            
            // GetPrevInfo relies on InitializeGuide having linked the chain.
            if (cInfo.PREV_ACHIEVE_UID != 0 && cInfo.GetPrevInfo().CURRENT_CONDITION.STATUS != AchieveGuide.eStatus.ALL_COMPLETE)
                continue;
            
            if (_eType == AchievementGuideInfo.eType.NORMAL)
                m_cCurrentNormalGuide = cInfo;
            else if (_eType == AchievementGuideInfo.eType.COMPLETE_QUEST)
                m_cCurrentQuestGuide = cInfo;
            else
                Debug.LogError("wrong type parameter !!");
            
            return cInfo;
        }

        // When every guide of the type is complete, this falls back to the chain's last entry;
        // that fallback is returned without being stored in the current-guide fields.
        return GetLastGuide(_eType);
    }

    /// <summary>
    /// The last guide is the first one of the type whose NEXT_ACHIEVE_UID is 0; if none has it, an
    /// error is logged and null returned.
    /// </summary>
    AchievementGuideInfo GetLastGuide(AchievementGuideInfo.eType _eType)
    {
        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE != _eType)
                continue; 

            if (cInfo.NEXT_ACHIEVE_UID == 0)
                return cInfo;
        }

        Debug.LogError("we can't find last quest !!");

        return null;
    }

    /// <summary>
    /// Copies the server's count and status into each matching guide, then recomputes the current
    /// normal and quest guides.
    /// </summary>
    public void UpdateList(List<AchieveGuide> _lData)
    {
        if (_lData == null)
        {
            Debug.LogError("data is null !! check net pacakge, table !!");
            return;
        }

        for (int i = 0; i < _lData.Count; ++i)
        {
            AchieveGuide cData = _lData[i];
            // An unknown achieveId ends the whole method: later entries are not applied and the
            // current guides are not recomputed.
            if (!m_dicAchievementGuide.ContainsKey(cData.achieveId))
                return;
            
            AchievementGuideInfo cInfo = m_dicAchievementGuide[_lData[i].achieveId];
            cInfo.CURRENT_CONDITION.COUND = cData.myConditionCount;
            cInfo.CURRENT_CONDITION.STATUS = cData.status;
        }

        m_cCurrentNormalGuide = GetCurrentGuide(AchievementGuideInfo.eType.NORMAL);
        m_cCurrentQuestGuide = GetCurrentGuide(AchievementGuideInfo.eType.COMPLETE_QUEST);
    }

    /// <summary>
    /// Collects non COMPLETE_QUEST guides of the given contents type with a CERTAIN_STAGE
    /// condition, keeping only those whose UID equals the current normal guide's. The list stays
    /// empty unless the current normal guide itself matches, and m_cCurrentNormalGuide must be set
    /// before such a guide is met.
    /// </summary>
    public List<AchievementGuideInfo> GetClearCertainStages(AchievementGuideInfo.eContentsType _eContentsType)
    {
        List<AchievementGuideInfo> lInfo = new List<AchievementGuideInfo>();

        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE == AchievementGuideInfo.eType.COMPLETE_QUEST)
                continue;

            if (cInfo.CONTENTS_TYPE != _eContentsType)
                continue;

            if (cInfo.CONDITION_TYPE == AchievementGuideInfo.eConditionType.CERTAIN_STAGE)
            {
                if (m_cCurrentNormalGuide.UID != cInfo.UID)
                    continue;
                
                lInfo.Add(cInfo);
            }
        }

        return lInfo;
    }
    
    /// <summary>
    /// Same filtering as GetClearCertainStages, but for INFINITY_TOWER guides whose action is
    /// CLEAR_INFINITY.
    /// </summary>
    public List<AchievementGuideInfo> GetClearInfinityTower()
    {
        List<AchievementGuideInfo> lInfo = new List<AchievementGuideInfo>();

        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE == AchievementGuideInfo.eType.COMPLETE_QUEST)
                continue;

            if (cInfo.CONTENTS_TYPE != AchievementGuideInfo.eContentsType.INFINITY_TOWER)
                continue;

            if (cInfo.ACTION_TYPE == AchievementGuideInfo.eActionType.CLEAR_INFINITY)
            {
                if (m_cCurrentNormalGuide.UID != cInfo.UID)
                    continue;
                
                lInfo.Add(cInfo);
            }
        }

        return lInfo;
    }

    /// <summary>
    /// Reports a new count for the current normal guide only when it matches all four of contents,
    /// condition, action and grade and is still in PROGRESS; otherwise nothing is sent and _dgFunc
    /// is never called.
    /// </summary>
    public void UpdateNormalGuide(AchievementGuideInfo.eContentsType _eContentsType, AchievementGuideInfo.eConditionType _eConditionType, AchievementGuideInfo.eActionType _eActionType, int _nCount, AchievementGuideInfo.eGradeType _eGrade = AchievementGuideInfo.eGradeType.MAX, BaseDelegate.delegateFunc _dgFunc = null)
    {
        if (m_cCurrentNormalGuide == null) return;

        // _eGrade defaults to MAX, so a caller that passes no grade only matches guides whose
        // GRADE_TYPE is MAX.
        if (m_cCurrentNormalGuide.CONTENTS_TYPE != _eContentsType
            || m_cCurrentNormalGuide.CONDITION_TYPE != _eConditionType
            || m_cCurrentNormalGuide.ACTION_TYPE != _eActionType
            || m_cCurrentNormalGuide.GRADE_TYPE != _eGrade)
            return;

        if (m_cCurrentNormalGuide.CURRENT_CONDITION.STATUS != AchieveGuide.eStatus.PROGRESS) return;

        // Callback and counts are held in fields until SuccessUpdate runs; a second call before
        // the reply replaces them.
        m_dgFinishNormalUpdate = _dgFunc;

        m_nCount = _nCount;
        m_nPrevCount = m_cCurrentNormalGuide.CURRENT_CONDITION.COUND;

        // Handlers are registered before sending so the reply to this command reaches
        // SuccessUpdate or FailUpdate; the packet carries the guide UID, the new count and the
        // previous count.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_QUEST_UPDATE, SuccessUpdate);
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_QUEST_UPDATE, FailUpdate);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_QUEST_UPDATE, m_cCurrentNormalGuide.UID, m_nCount, m_nPrevCount);
    }

    /// <summary>
    /// Returns true as soon as one NORMAL guide is not ALL_COMPLETE; the lobby uses this after a
    /// reward to enable the guide button.
    /// </summary>
    public bool ExistNormalGuide()
    {
        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE != AchievementGuideInfo.eType.NORMAL)
                continue;

            if (cInfo.CURRENT_CONDITION.STATUS != AchieveGuide.eStatus.ALL_COMPLETE)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the completion popup for the first NORMAL guide whose status is AVAILABLE_REWARD;
    /// nothing is shown when the flag is off or no such guide exists.
    /// </summary>
    public void ShowCompleteQuestPopup()
    {
        if (!AUTO_SHOW_COMPLETE_POPUP)
            return;

        // The handler lives on a new child object of the scene's CommandHandler object; without
        // that object the method logs and returns before showing anything.
        if (m_cHandler == null)
        {
            GameObject go = GameObject.Find("CommandHandler");
            if (go == null)
            {
                Debug.LogError("Dont Exist UIGuideHandler !!");
                return;
            }
            GameObject goGuideHandler = new GameObject();
            goGuideHandler.transform.parent = go.transform;
            m_cHandler = goGuideHandler.AddComponent<UIGuideHandler>();
        }

        AchievementGuideInfo cInfo = null;
        foreach (AchievementGuideInfo _cInfo in m_dicAchievementGuide.Values)
        {
            if (_cInfo.CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.AVAILABLE_REWARD)
            {
                if (_cInfo.TYPE == AchievementGuideInfo.eType.NORMAL)
                {
                    cInfo = _cInfo;
                    break;
                }
            }
        }
        if (cInfo != null)
            m_cHandler.ShowCompleteQuestPopup(cInfo);
    }

    /// <summary>
    /// Expects exactly one argument, the AchieveGuide reply. The reply's count and status go into
    /// the current normal guide that was reported, before the achieveId is checked.
    /// </summary>
    void SuccessUpdate(params object[] _arglist)
    {
        if (_arglist == null || _arglist.Length != 1)
        {
            Debug.LogError("error!! socket result!!");
            return;
        }

        AchieveGuide retInfo = _arglist[0] as AchieveGuide;

        m_cCurrentNormalGuide.CURRENT_CONDITION.COUND = retInfo.myConditionCount;
        m_cCurrentNormalGuide.CURRENT_CONDITION.STATUS = retInfo.status;

        SendLog.SL_GuideQuestUpdate(m_cCurrentNormalGuide.UID, m_nCount, m_nPrevCount);

        // An unknown achieveId stops here, after the state write and log but before the popup,
        // lobby refresh and callbacks, so the pending callbacks stay stored.
        if (!m_dicAchievementGuide.ContainsKey(retInfo.achieveId))
        {
            Debug.LogError("[ManagerUpdate]m_dicAchievementGuield not exist id : " + retInfo.achieveId + " --->[ACHIEVE_GUIDE != test server]<--- check table data!!");
            return;
        }

        AchievementGuideInfo cInfo = m_dicAchievementGuide[retInfo.achieveId];

        ShowCompleteQuestPopup();

        // The lobby is only touched when it is the current UI; its preview is handed the guide
        // only for NORMAL guides but is refreshed in both cases.
        UIMainLobby cMainLobby = null;
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_MAIN_LOBBY)
            cMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

        if (cInfo.TYPE == AchievementGuideInfo.eType.NORMAL)
        {
            if (cMainLobby != null)
                cMainLobby.m_cGuidePreview.SetInfo(cInfo);
        }
        
        if (cMainLobby != null)
            cMainLobby.RefreshGuideQuestPreview();

        // Each callback is cleared after its call so it fires once.
        if (m_dgFinishNormalUpdate != null)
        {
            m_dgFinishNormalUpdate(new object[0]);
            m_dgFinishNormalUpdate = null;
        }

        if (m_dgFinishGuideUpdate != null)
        {
            m_dgFinishGuideUpdate(new object[0]);
            m_dgFinishGuideUpdate = null;
        }
    }

    void FailUpdate(params object[] _arglist)
    {
        
    }

    /// <summary>
    /// Sends a reward claim and returns true only when the request went out. False means no packet
    /// was sent (unknown UID, not yet claimable, missing gacha data or full inventory), and _dgFunc
    /// is not stored in that case.
    /// </summary>
    public bool ReceiveReward(AchievementGuideInfo.eType _eType, int _nUID, BaseDelegate.delegateFunc _dgFunc = null)
    {
        AchievementGuideInfo cInfo = getItem<AchievementGuideInfo>(_nUID);

        if (cInfo == null)
        {
            Debug.LogError("[AchievementGuideManager]dont exist nUID : " + _nUID + " --->[ACHIEVE_GUIDE != test server]<--- check table data!!");
            return false;
        }
        
        if (!cInfo.IsAbleToReceiveReward()) return false;
        
        // Summon-ticket rewards need room for one item in the inventory that the ticket's gacha
        // fills; when that inventory is full the claim is refused and an inventory-full popup
        // opens instead.
        if (cInfo.REWARD_TYPE == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            GachaInfo cGachaInfo = ManagerBase<GachaInfoManager>.getInstance().getItem<GachaInfo>(0, cInfo.REWARD_CODE);

            if (cGachaInfo == null) 
            {
                Debug.LogError("gachaInfo is null !! check table data!!");
                return false;
            }

            if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(cGachaInfo.m_eInvenType, 1))
            {
                UIPopup_Default cPopup = null;

                BaseDelegate.delegateFunc dgFunc1 = null;
                BaseDelegate.delegateFunc dgFunc2 = null;

                // The automatic completion popup is suppressed so it does not open over this one;
                // Cancel turns it back on.
                AUTO_SHOW_COMPLETE_POPUP = false;

                // An expandable bag gets three buttons (cancel, open inventory, open inventory on
                // its last page); otherwise there are two (cancel, open inventory). Equipment
                // opens the bag view, and any other inventory type opens the skill-armor view.
                if (UserInfo.getInstance().IsPossibleExpandBag(cGachaInfo.m_eInvenType))
                {
                    cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "INVENTORY_IS_FULL", true, "TAB_CHANGE_INVENTORY", true, true, true, "BTN_PUB_CANCEL", true);

                    if (cGachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
                    {
                        dgFunc1 = cPopup.OpenInvenBag;
                        dgFunc2 = cPopup.OpenInvenBagToLastPage;
                    }
                    else
                    {
                        dgFunc1 = cPopup.OpenInvenSkillArmor;
                        dgFunc2 = cPopup.OpenInvenSkillArmorTohLastPage;
                    }
                    
                    cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "TAB_CHANGE", "BTN_INVENTORY", "BTN_SELL_ITEM", false);
                    cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, Cancel, dgFunc1, dgFunc2);
                }
                else
                {
                    cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "INVENTORY_IS_FULL", true, "TAB_CHANGE_INVENTORY", true, true, true, "BTN_PUB_CANCEL", true);

                    if (cGachaInfo.m_eInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
                        dgFunc1 = cPopup.OpenInvenBag;
                    else
                        dgFunc1 = cPopup.OpenInvenSkillArmor;
                    
                    cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "TAB_CHANGE", "BTN_INVENTORY", null, false);
                    cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, Cancel, dgFunc1);
                }

                return false;
            }
        }
        
        // Type and callback are kept for SucessReceiveReward; the packet carries the UID and the
        // type as an int.
        m_eRewardSendType = _eType;
        m_dgFinishReward = _dgFunc;

        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_REWARD_RECEIVE, SucessReceiveReward);
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_REWARD_RECEIVE, FailReceiveReward);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(StringTable.SOCKET_COMMAND_ACHIEVE_GUIDE_REWARD_RECEIVE, _nUID, (int)_eType);

        return true;
    }

    /// <summary>
    /// Button handler for the inventory-full popup: re-enables the automatic popup and closes the
    /// common popup.
    /// </summary>
    void Cancel(params object[] _arglist)
    {
        AUTO_SHOW_COMPLETE_POPUP = true;
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }

    /// <summary>
    /// Applies the updated guide list from the reward reply and fires the stored callback. It then
    /// shows the reward popup for the completed guide of the claimed type, refreshes the current
    /// guides and the lobby, and logs the reward.
    /// </summary>
    void SucessReceiveReward(params object[] _arglist)
    {
        if (_arglist == null || _arglist.Length == 0)
        {
            Debug.LogError("error!! socket result!!");
            return;
        }

        AchievementGuideInfo.RewardReceiveInfo retInfo = _arglist[0] as AchievementGuideInfo.RewardReceiveInfo;

        List<AchieveGuide> lInfo = retInfo.achieveGuildeList;
        AchievementGuideInfo cInfo = null;
        
        for (int i = 0; i < lInfo.Count; ++i)
        {
            AchieveGuide cData = lInfo[i];
            // An unknown achieveId aborts the whole handler, so later entries, the callback and
            // the popup are all skipped.
            if (!m_dicAchievementGuide.ContainsKey(cData.achieveId))
            {
                Debug.LogError("[ManagerUpdate]m_dicAchievementGuield not exist id --->[ACHIEVE_GUIDE != test server]<--- check table data!!");
                return;
            }

            AchievementGuideInfo info = m_dicAchievementGuide[cData.achieveId];
            info.CURRENT_CONDITION.COUND = cData.myConditionCount;
            info.CURRENT_CONDITION.STATUS = cData.status;
            
            // A completed guide moves its next guide, if cached, to PROGRESS locally. Among
            // completed guides, the last one whose type matches m_eRewardSendType becomes the
            // popup subject; for example, a NORMAL claim that completes a NORMAL and a
            // COMPLETE_QUEST guide picks the NORMAL one.
            if (info.CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.ALL_COMPLETE)
            {
                AchievementGuideInfo nextInfo = null;
                if (m_dicAchievementGuide.ContainsKey(info.NEXT_ACHIEVE_UID))
                {
                    nextInfo = m_dicAchievementGuide[info.NEXT_ACHIEVE_UID];
                    nextInfo.CURRENT_CONDITION.STATUS = AchieveGuide.eStatus.PROGRESS;
                }

                if (m_eRewardSendType == AchievementGuideInfo.eType.NORMAL)
                {
                    if (info.TYPE == AchievementGuideInfo.eType.NORMAL)
                        cInfo = info;
                }
                else if (m_eRewardSendType == AchievementGuideInfo.eType.COMPLETE_QUEST)
                {
                    if (info.TYPE == AchievementGuideInfo.eType.COMPLETE_QUEST)
                        cInfo = info;
                }
                else if (m_eRewardSendType == AchievementGuideInfo.eType.MAX)
                {
                    // A MAX send type aborts as soon as a completed guide is met, before the
                    // callback runs.
                    Debug.LogError("type is max !!");
                    return;
                }
            }
        }

        // The callback fires even when no matching completed guide was found, a case the next
        // check then logs.
        if (m_dgFinishReward != null)
        {
            m_dgFinishReward(new object[0]);
            m_dgFinishReward = null;
        }

        if (cInfo == null)
        {
            Debug.LogError("dont exist updated quest info!!");
            return;
        }

        // The popup kind follows the reward type in the reply, not the guide's REWARD_TYPE: summon
        // tickets show the gacha result for retInfo.code, and other rewards show the guide title
        // and count.
        COMMONTYPE.eREWARDTYPE eType = (COMMONTYPE.eREWARDTYPE)retInfo.type;

        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);
        UIPopup_Common cCommonPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

        if (cCommonPopup == null)
            return;

        if (eType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            UIPopup_Gacha_Result cPopup = (UIPopup_Gacha_Result)cCommonPopup.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);

            if (cPopup != null)
                cPopup.SetGachaResult(retInfo.code, false, string.Empty);
        }
        else
        {
            UIPopup_Reward cPopup = (UIPopup_Reward)cCommonPopup.ShowPopup(UIPopup_Common.ePopupType.PT_REWARD);
            
            if (cPopup != null)
                cPopup.SetRewardInfo(cInfo.TITLE, string.Empty, eType, retInfo.count);
        }

        // GetCurrentGuide stores the recomputed current guides, so later progress reports use the
        // updated chain position.
        AchievementGuideInfo cCurrentNormalInfo = GetCurrentGuide(AchievementGuideInfo.eType.NORMAL);
        AchievementGuideInfo cCurrentQuestInfo = GetCurrentGuide(AchievementGuideInfo.eType.COMPLETE_QUEST);

        UIMainLobby cMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        if (cMainLobby != null)
        {
            cMainLobby.EnableGuideQuestBtn(ExistNormalGuide());
            cMainLobby.RefreshGuideQuestPreview();
        }

        SendLog.SL_GuideQuestReward(cInfo.UID, retInfo.type, retInfo.code, retInfo.count, string.Empty);

        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("Gametypes_Code_Count", "Normal_Quest_Reward", string.Empty, 1);
    }

    void FailReceiveReward(params object[] _arglist)
    {
        
    }

    /// <summary>
    /// A COMPLETE_QUEST guide covers normal guide UIDs from VALUE_1 through VALUE_2 inclusive; with
    /// 101 and 110, UID 105 matches. The first covering guide in enumeration order is returned, or
    /// null if none covers the UID.
    /// </summary>
    AchievementGuideInfo GetQuestGuideWithNormalGuideUID(int _nNormalGuideUID)
    {
        foreach (AchievementGuideInfo cInfo in m_dicAchievementGuide.Values)
        {
            if (cInfo.TYPE != AchievementGuideInfo.eType.COMPLETE_QUEST)
                continue;

            int nStart = cInfo.VALUE_1;
            int nEnd = cInfo.VALUE_2;

            if (nStart <= _nNormalGuideUID && nEnd >= _nNormalGuideUID)
                return cInfo;
        }

        return null;
    }

    /// <summary>
    /// Plain lookup in the guide cache; returns null when the UID is absent.
    /// </summary>
    public AchievementGuideInfo GetAchievementGuideWithUID(int _nUID)
    {
        if (m_dicAchievementGuide.ContainsKey(_nUID))
            return m_dicAchievementGuide[_nUID];

        return null;
    }
}
