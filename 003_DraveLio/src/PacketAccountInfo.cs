/*
 * Sends account requests to the game server and applies the JSON reply to client state. sendPacket
 * takes a server sub path as its first argument, builds the request URL from it and hands off to
 * the base class send. Process runs as a coroutine over the stored response string. It parses the
 * string into a dictionary and stops on an error code or a message. Otherwise it routes each key,
 * by packet name and key, into UserInfo, the inventory, tutorial, attendance and event buff
 * managers. A second switch on the packet name then does follow-up work before the success
 * callback starts and the URL is cleared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 파 일 명 : PacketAccountInfo.cs
/// 설    명 : 서버 유저 정보 패킷
/// </summary>
public class PacketAccountInfo : PacketBase
{
    public PacketAccountInfo() : base() { }

    #region PacketSend
    /// <summary>
    /// 오브젝트 리스트를 이용해서 패킷을 보낸다.
    /// </summary> 
    /// <param name="_arglist">오브젝트 리스트</param>
    public override void sendPacket(params System.Object[] _arglist)
    {
        // With no arguments nothing is sent, and m_dicSendValues keeps whatever it held from the
        // previous request, because the clear below has not run yet.
        if (_arglist.Length <= 0)
        {
            return;
        }

        // 패킷 파라미터가 없다면 문제가 있기 때문에 패킷을 보내지 않는다.
        if (_arglist[0] == null)
        {
            return;
        }

        // Values from the previous request are dropped here, and this method adds none, so the
        // request goes out with an empty value set.
        m_dicSendValues.Clear();
        string subUrl = "";
        // 서브 URL 을 변경한다.
        subUrl = _arglist[0].ToString();

        if (subUrl == null)
        {
            return;
        }
        // An empty sub path would make the URL the bare server address, so nothing is sent in that
        // case.
        if (subUrl.Length <= 0)
        {
            return;
        }

        // The base address and the sub path are joined as they are, with no separator added; for
        // example "account/read" gives GAME_SERVER_URL followed directly by "account/read".
        m_strPacketURL = Settings.GAME_SERVER_URL + subUrl;

        // Only "account/refresh" changes state here; the other listed paths just log, and any
        // other path, such as "account/update" or "account/attendance/read", passes through
        // unchanged.
        switch (subUrl)
        {
            case "account/read"://계정갱신
                Debug.Log("패킷준비_계정갱신");
                break;
            case "account/refresh":
                // The cached guild name is cleared before the refresh is sent, so it is filled
                // again only if the reply carries a non-empty "guild" entry; otherwise the user
                // ends up with no guild name.
                UserInfo.getInstance().m_strGuildName = string.Empty;
                Debug.Log("패킷준비_옵션갱신");
                break;
            case "account/event/read":
                Debug.Log("패킷준비_자신이 속한 길드정보불러오기");
                break;
        }

        // The base send is called with no arguments and relies on m_strPacketURL and
        // m_dicSendValues set above.
        base.sendPacket();
    }

    #endregion

    #region recvPacket
    /// <summary>
    /// Reception is left entirely to the base class, which is expected to fill m_strResponseString
    /// before Process runs.
    /// </summary>
    public override void recvPacket(params System.Object[] _arglist)
    {
        base.recvPacket(_arglist);
    }

    #region Packet_Process
    protected override System.Collections.IEnumerator Process()
    {
        #region 패킷 변수 설정
        // The response is copied to a local once, so all parsing below works on this one value.
        string strResponse = m_strResponseString;
        Debug.ColorLog(strResponse, "red");//일단 for Debug

        string strKey = SDefine.EMPTY;
        string strValue = SDefine.EMPTY;
        // Stays -1 unless the reply has an "error" entry; its value is used only to decide whether
        // to stop.
        int nErrorCode = -1;
        #endregion

        #region 
        // A null or empty response skips all parsing and goes straight to the failure callback in
        // the else branch.
        if (strResponse != null && strResponse.Length > 0)
        {
            // A reply that is not a JSON object starts the failure handler.
            m_dicObjects = Json.Deserialize(strResponse) as Dictionary<string, object>;
            if (m_dicObjects == null)
            {
                // A reply that does not parse to a dictionary (for example a JSON array) counts as
                // a failure, and the URL is cleared before leaving.
                StartCoroutine(StartFailFunc());
                m_strPacketURL = string.Empty;
                yield break;
            }

            InvenHeroManager invenHeroMgr = InvenHeroManager.getInstance();
            UserInfo userInfo = UserInfo.getInstance();
            // Without a UserInfo instance the coroutine ends here, with neither the success nor
            // the failure callback started and the URL left set.
            if (userInfo == null)
                yield break;

            #region 패킷 파라미터 확인
            // 패킷 내부의 각 내용물을 분리해낸다.
            foreach (KeyValuePair<string, object> pair in m_dicObjects)
            {
                // Both strings are reset for each entry so a skipped entry cannot reuse the
                // previous key or value.
                strKey = SDefine.EMPTY;
                strValue = SDefine.EMPTY;

                //키나 밸류가 없다면 다음 싸이클로 넘어간다.
                if (pair.Key == null || pair.Value == null)
                    continue;

                // Values are turned into strings only to test for emptiness and for the error,
                // message and guild cases; an entry whose value is an empty string is skipped
                // entirely, while nested objects and lists are read from pair.Value below.
                strKey = pair.Key.ToString();
                strValue = pair.Value.ToString();

                //키나 밸류가 없다면 다음 싸이클로 넘어간다.
                if (strKey == null || strKey.Length <= 0
                    || strValue == null || strValue.Length <= 0)
                    continue;

                // Every entry goes through this check before the packet handlers, so entries read
                // before "error" or "message" have already been applied when one of them ends the
                // coroutine.
                switch (strKey)
                {
                    case "error":
                        // A non-numeric error value makes Int32.Parse throw; any code other than
                        // the success code is handed to PacketFailCode and processing stops
                        // without the success callback.
                        nErrorCode = Int32.Parse(strValue);
                        if (nErrorCode != (int)ePACKET_ERROR_CODE.ePACKET_ERROR_SUCCESS)
                        {
                            // PacketFailCode handles the failure here, so StartFailFunc is not
                            // started on this path.
                            PacketFailCode(nErrorCode, eUI_InstanceType.EUI_NONE);
                            m_strPacketURL = string.Empty;
                            yield break;
                        }
                        break;
                    case "message":
                        // 패킷에러팝업
                        if (strValue != "nX5yp7lq3p3lKQF6f9sUaA==")
                        {
                            // Any message other than the one fixed value opens a one-button popup
                            // showing the text and stops processing; the fixed value is treated as
                            // no message and processing goes on.
                            UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                strValue, false, string.Empty, true, true, false, "Common_Commit", true);
                            m_strPacketURL = string.Empty;
                            yield break;
                        }
                        break;
                }

                // 각 내용에 따라 처리를 한다.
                object objParam = pair.Value;

                // These locals are declared inside the loop, so each entry starts with all of them
                // null.
                AccountDetail accountDetail = null;
                List<Character> charList = null;
                List<Item> itemList = null;
                List<int> skillList = null;
                List<ItemCostume> costumeList = null;
                List<string> itemRewardList = null;
                List<ShopSummon> shopSummonList = null;

                // Entries are routed by m_strPacketName first and then by key; keys not listed for
                // that packet, including "error" and "message", match no case and change nothing.
                switch (m_strPacketName)
                {
                    #region account/read
                    case "account/read":
                        switch (strKey)
                        {
                            // 유저 상세 정보를 갱신해준다.
                            case "account":
                                accountDetail = PacketStructures.getObjectType<AccountDetail>(ref objParam);
                                // The whole AccountDetail is replaced; the guild sequence is
                                // cached only when it is non-zero, so a reply with 0 keeps the
                                // previously cached value.
                                userInfo.m_cAccountInfo = accountDetail;

                                // 유저의 guildSeq를 임시로 저장
                                if (userInfo.m_cAccountInfo.guildSeq != 0)
                                    UserInfo.getInstance().m_nCachedGuildSeq = userInfo.m_cAccountInfo.guildSeq;
                                break;

                            // 유저가 보유한 영웅들을 갱신해준다.
                            case "heroes":
                                charList = PacketStructures.getObjectListType<Character>(ref objParam);
                                // The parsed hero list is handed to the hero inventory by
                                // reference.
                                invenHeroMgr.setCharacterList_FromServer(ref charList);
                                break;

                            case "initial_stages":
                                // Initial stages reset progress to the start: current chapter 1,
                                // cleared stage -1, last played chapter 0 and open chapter 1.
                                GlobalVariables.g_nCurrentChapter = 1;
                                userInfo.m_nClearStageID = -1;
                                userInfo.m_nLastPlayChapterID = 0;
                                userInfo.m_nOpenChapterID = 1;

                                if (userInfo.m_TryStageList != null)
                                    userInfo.m_TryStageList.Clear();

                                // The old stage list is cleared before being replaced, and
                                // SetStageState(true) runs only when the new list has at least one
                                // stage.
                                userInfo.m_TryStageList = PacketStructures.getObjectListType<Stage>(ref objParam);
                                if (userInfo.m_TryStageList != null && userInfo.m_TryStageList.Count > 0)
                                    userInfo.SetStageState(true);
                                break;

                            // 유저가 보유한 진형 정보들을 갱신해준다.
                            case "formations":
                                userInfo.SetStageFormation(PacketStructures.getObjectType<AccountFormation>(ref objParam));
                                break;

                            // 유저가 보유한 아이템들을 갱신해준다.
                            case "items":
                                itemList = PacketStructures.getObjectListType<Item>(ref objParam);

                                #region INVAN_ITEM
                                // m_bFirstSet is true only for the duration of the item list load
                                // and is turned off right after it.
                                InvenItemManager.getInstance().m_bFirstSet = true;
                                InvenItemManager.getInstance().setItemList_FromServer(ref itemList, true);
                                InvenItemManager.getInstance().m_bFirstSet = false;

                                // Collects each distinct positive skill ID named by skill book
                                // items so their skill data can be fetched in one call.
                                skillList = new List<int>();

                                for (int i = 0; i < itemList.Count; i++)
                                {
                                    // Items with a code of 0 or less are ignored, and only skill
                                    // book items are examined further.
                                    if ((int)itemList[i].code <= 0)
                                    {
                                        continue;
                                    }

                                    if ((int)itemList[i].type == (int)COMMONTYPE.eSTANDARD_ITEM_TYPE.ITEM_TYPE_SKILLBOOK)
                                    {
                                        // 스킬북 타입 일때.. attribute의 string 을 분리해서 스킬 ID를 생성한다.
                                        if (itemList[i].attribute == null || itemList[i].attribute.Length <= 0)
                                        {
                                            continue;
                                        }

                                        // The attribute holds comma-separated entries whose text
                                        // before the first colon is a skill ID; for example
                                        // "101:3,205:1,101:2" yields 101, 205 and 101 again,
                                        // leaving skillList as [101, 205].
                                        string[] strTempSplit1 = itemList[i].attribute.Split(',');
                                        string[] strTempSplit2 = null; ;

                                        for (int j = 0; j < strTempSplit1.Length; j++)
                                        {
                                            strTempSplit2 = strTempSplit1[j].Split(':');

                                            if (strTempSplit2 == null)
                                            {
                                                continue;
                                            }
                                            // IDs of 0 or less are skipped, and a part that is not
                                            // an integer makes Int32.Parse throw.
                                            if (Int32.Parse(strTempSplit2[0]) <= 0)
                                            {
                                                continue;
                                            }
                                            if (skillList.Contains(Int32.Parse(strTempSplit2[0])) == false)
                                            {
                                                skillList.Add(Int32.Parse(strTempSplit2[0]));
                                            }
                                        }

                                        strTempSplit1 = null;
                                        strTempSplit2 = null;
                                    }
                                }

                                // The collected skill IDs are passed to the skill manager in a
                                // single getItems call.
                                Dictionary<int, SkillInfo> SkillTable = SkillManager.getInstance().getItems(skillList);

                                #endregion

                                itemList.Clear();
                                itemList = null;
                                skillList = null;
                                break;

                            case "costumes":
                                // The parsed costume list goes straight to the hero inventory
                                // manager.
                                costumeList = PacketStructures.getObjectListType<ItemCostume>(ref objParam);
                                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().SetCostumeList(costumeList);
                                costumeList = null;
                                break;
                        }
                        break;
                    #endregion
                    #region update
                    case "account/update":
                        switch (strKey)
                        {
                            // 튜토리얼 삭제 리스트를 받아온다.
                            case "tuto_added": //보상받은 튜토리얼 리스트(클리어하고 받지않은)
                                // Each entry is a tutorial index as a string; for example "3" is
                                // parsed and cast to TutorialInfo.eIndex value 3, then removed
                                // from the tutorial manager.
                                itemRewardList = PacketStructures.getObjectStringList(ref objParam);
                                if (itemRewardList != null)
                                {
                                    // 튜토리얼 리스트에서 해당 튜토리얼을 지운다.
                                    if (itemRewardList.Count > 0)
                                    {
                                        for (int item = 0; item < itemRewardList.Count; ++item)
                                        {
                                            if (itemRewardList[item] == null)
                                                continue;

                                            // A null entry is skipped, but a non-numeric one makes
                                            // int.Parse throw.
                                            TutorialManager.Instance.RemoveItem((TutorialInfo.eIndex)int.Parse(itemRewardList[item]));
                                        }
                                        itemRewardList.Clear();
                                    }
                                }
                                break;
                            case "shop_summons":
                                // The shop summon list is replaced only when parsing returns a
                                // list; a null result keeps the old one.
                                shopSummonList = PacketStructures.getObjectListType<ShopSummon>(ref objParam);

                                if (shopSummonList != null)
                                {
                                    if (userInfo != null)
                                        userInfo.m_cShopSummonList = shopSummonList;
                                }
                                break;
                        }
                        break;
                    #endregion
                    #region refresh
                    case "account/refresh":
                        switch (strKey)
                        {
                            // 유저 상세 정보를 갱신해준다.
                            case "account":
                                accountDetail = PacketStructures.getObjectType<AccountDetail>(ref objParam);

                                // 계정 레벨업 시 SDK 리더보드 갱신
                                {
                                    // Needs an AccountDetail already stored; the leaderboard is
                                    // reported only when the old level is above 0 and differs from
                                    // the new one, so a previous level 5 and a new level 6 report
                                    // 6.
                                    if (userInfo.m_cAccountInfo.level > 0)
                                    {
                                        if (accountDetail.level != userInfo.m_cAccountInfo.level)
                                            SDKManager.getInstance.ReportLeaderBoard("LVUP", accountDetail.level);
                                    }
                                }

                                // 길드 가입/탈퇴
                                if (accountDetail.guildSeq == 0)
                                {
                                    // A guild sequence of 0 means the user has no guild, so the
                                    // cached full guild data is dropped.
                                    if (CommunityInstance.m_cMyGuild_Info_All != null)
                                        CommunityInstance.m_cMyGuild_Info_All = null;
                                }

                                userInfo.m_cAccountInfo = accountDetail;

                                // 유저의 guildSeq를 임시로 저장
                                if (userInfo.m_cAccountInfo.guildSeq != 0)
                                    UserInfo.getInstance().m_nCachedGuildSeq = userInfo.m_cAccountInfo.guildSeq;

                                // The UI is refreshed only after the new account data is stored,
                                // so it reads the updated values.
                                userInfo.RefreshUI();

                                // 계정 레벨 업적 카운트를 현재 레벨에 맞춘다.
                                AchievementData CountData = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 2);
                                // The account-level achievement count is moved to the current
                                // level by adding the difference; a count of 8 at level 10 adds 2,
                                // and a count above the level adds a negative amount.
                                if (CountData != null)
                                {
                                    if (CountData.m_nCount != userInfo.m_cAccountInfo.level)
                                    {
                                        int calcCount = userInfo.m_cAccountInfo.level - CountData.m_nCount;
                                        ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 2, calcCount);
                                        ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
                                    }
                                }

                                // Remaining seconds for action points are copied into a global
                                // after the account data is replaced.
                                GlobalVariables.g_nActionPointSec = userInfo.m_cAccountInfo.actionRemainSec;
                                break;
                            case "guild":
                                // Only non-empty guild names reach this line, because empty values
                                // are skipped earlier.
                                UserInfo.getInstance().m_strGuildName = strValue;
                                break;
                            // 서버 시간을 갱신해 준다.
                            case "server_time":
                                // The value is parsed as a long and converted to a DateTime before
                                // being stored as the shared server time.
                                SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = Common.Util.GetDateTime(long.Parse(objParam.ToString()));
                                break;
                        }
                        break;
                    #endregion
                    #region attendance
                    case "account/attendance/read":
                        switch (strKey)
                        {
                            // 출석한 정보를 갱신해준다.
                            case "attendance":
                                userInfo.m_cAttendance = PacketStructures.getObjectType<Attendance>(ref objParam);
                                break;

                            // 재접한 정보를 갱신해준다.
                            case "attendance2":
                                userInfo.m_cReturnAttendance = PacketStructures.getObjectType<Attendance>(ref objParam);
                                break;

                            // 이벤트 출석 정보를 갱신해준다.
                            case "event_attendance":
                                userInfo.m_cEventAttendanceList = PacketStructures.getObjectListType<Attendance>(ref objParam);

                                // 그룹별로 정렬
                                if (userInfo.m_cEventAttendanceList != null)
                                {
                                    // Event attendance entries are ordered by ascending group;
                                    // List.Sort is not stable, so entries with the same group may
                                    // change their order.
                                    userInfo.m_cEventAttendanceList.Sort((Attendance aAttendance, Attendance bAttendance) =>
                                    {
                                        if (aAttendance.group < bAttendance.group)
                                            return -1;
                                        else if (aAttendance.group > bAttendance.group)
                                            return 1;
                                        else
                                            return 0;
                                    });
                                }
                                break;

                            // 출석 보상 정보
                            case "rewards":
                                userInfo.m_AttendanceTableList = PacketStructures.getObjectListType<AttendanceTable>(ref objParam);
                                break;

                            // 재접 보상 정보
                            case "rewards2":
                                userInfo.m_ReturnAttendanceTableList = PacketStructures.getObjectListType<AttendanceTable>(ref objParam);
                                break;

                            // 뉴비 이벤트 정보
                            case "new_rewards":
                                userInfo.m_NewAttendanceTableList = PacketStructures.getObjectListType<AttendanceTable>(ref objParam);
                                break;

                            // 이벤트 출석 보상 정보
                            case "event_rewards":
                                userInfo.m_EventAttendanceTableList = PacketStructures.getObjectListType<AttendanceTable>(ref objParam);
                                break;

                            // 일부 출석 보상 기능 로그 남기기
                            case "login_rewards":
                                // Each login reward mail raises the new mail count by one and the
                                // whole list is logged; an empty or null list changes nothing.
                                List<Mail> mailList = PacketStructures.getObjectListType<Mail>(ref objParam);

                                if (mailList != null)
                                {
                                    if (mailList.Count > 0)
                                    {
                                        UserInfo.getInstance().m_cAccountInfo.newMailCount += mailList.Count;
                                        SendLog.SL_EventLogin(mailList);
                                    }
                                }
                                break;

                            // 출석 보상 로그 남기기
                            case "attendance_rewards":
                                // Same handling as login rewards, but logged through the
                                // attendance log call.
                                List<Mail> attendanceMailList = PacketStructures.getObjectListType<Mail>(ref objParam);

                                if (attendanceMailList != null)
                                {
                                    if (attendanceMailList.Count > 0)
                                    {
                                        UserInfo.getInstance().m_cAccountInfo.newMailCount += attendanceMailList.Count;
                                        SendLog.SL_Attendance(attendanceMailList);
                                    }
                                }
                                break;

                            // 패키지 출석 보상
                            case "event_rewards2":
                                // A single package reward mail adds one to the new mail count,
                                // marks package attendance and is logged as a one-item list.
                                Mail mail = PacketStructures.getObjectType<Mail>(ref objParam);
                                List<Mail> packageMailList = new List<Mail>();

                                if (mail != null)
                                {
                                    UserInfo.getInstance().m_cAccountInfo.newMailCount += 1;
                                    UserInfo.getInstance().m_bPackageAttendance = true;
                                    packageMailList.Add(mail);
                                    SendLog.SL_EventLogin(packageMailList);
                                }
                                break;

                            // Event Package
                            case "package_rewards":
                                List<FixedCharge> PackageList = PacketStructures.getObjectListType<FixedCharge>(ref objParam);
                                // The package list is stored even when parsing returns null.
                                UserInfo.getInstance().m_PackageFixedOrder = PackageList;
                                break;
                        }
                        break;
                    #endregion
                    #region event
                    // 이벤트 버프 정보
                    case "account/event/read":
                        switch (strKey)
                        {
                            case "event_rewards":
                                // Existing game event buffs are cleared only when the new list has
                                // entries, so an empty list keeps the old buffs.
                                List<EventGame> gameList = PacketStructures.getObjectListType<EventGame>(ref objParam);

                                if (gameList != null)
                                {
                                    // 서버에서 보내온 EVENT_GAME리스트가 카운트가 0이상인지 확인
                                    if (gameList.Count > 0)
                                    {
                                        // 보내준 이벤트 리스트가 있으면 기존리스트 전부 삭제
                                        BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().ClearEventBuffList(eEVENT_PACKETTYPE.EVENT_GAME);

                                        foreach (EventGame eventGame in gameList)
                                        {
                                            BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().AddEventBuff(eEVENT_PACKETTYPE.EVENT_GAME, eventGame);
                                        }

                                        gameList.Clear();
                                    }
                                }
                                break;
                        }
                        break;
                    #endregion
                }
            }
            #endregion
            #region pakcet Success
            // Runs after every entry has been applied, so these steps see the updated inventory
            // and account data.
            switch (m_strPacketName)
            {
                #region account/read
                case "account/read":
                    #region 캐릭 생김새 정하기
                    //캐릭이 생겨먹은 모양새를 넣어주자.
                    BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setCharacterItemList();

                    //캐릭 생겨먹은걸 적용해준다.
                    Dictionary<long, InvenHeroInfo> invenHeroList = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
                    // A model is built for each inventory hero whose class the user has obtained;
                    // heroes of other classes are skipped.
                    if (invenHeroList != null)
                    {
                        GameObject character = null;
                        foreach (KeyValuePair<long, InvenHeroInfo> curInfo in invenHeroList)
                        {
                            // The hero code is cast to a class value to check whether that class
                            // has been obtained.
                            if(PerformMeetHandler.HasObtainedClass((COMMONTYPE.eCLASS)curInfo.Value.code) == false)
                                continue;

                            // InvenItemManager에서 파츠 만들어서 색입령 및 색입력 파츠세팅
                            character = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(curInfo.Value, SingletonTemplate<GlobalGameObject>.Instance.gameObject, "GameObject_Event_Body_Forward");

                            //모델을 만든 직 후에는 메쉬를 비활성화시킨 상태로 띄움.
                            character.SetActive(false);
                        }
                    }
                    #endregion
                    break;
                #endregion
                #region account/update
                case "account/update":
                    // Each account update counts once toward the daily mission and the account
                    // challenge, and AchieveIncrease applies the queued updates.
                    ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1, 1);
                    ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 1, 1);
                    ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
                    break;
                #endregion
                #region account/refresh
                case "account/refresh":
                    // A refresh needs no follow-up beyond the per-entry handling above.
                    break;
                #endregion
            }
            #endregion

            // The success callback starts only when no error code or message stopped processing.
            StartCoroutine(StartSuccessFunc());
        }
        else
        {
            StartCoroutine(StartFailFunc());
        }
        // The URL is cleared after success or an empty response; the early exits above clear it
        // themselves, except the missing UserInfo case.
        m_strPacketURL = string.Empty;
        #endregion
        yield break;
    }
    #endregion
    #endregion

    /// <summary>
    /// 전달받은 버프를 내부 버프에 세팅한다.
    /// </summary>
    /// <param name="_cBuffList">버프 리스트</param>
    public bool setBuffInfo(List<Buff> _cBuffList)
    {
        // Returns true without reading the given buff list.
        return true;
    }
}
