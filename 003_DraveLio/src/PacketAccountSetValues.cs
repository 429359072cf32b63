/*
 * Builds request fields for a set of account and hero scripts on the game server, and applies each
 * script's JSON reply to the client's singletons. sendPacket takes a script name and an object[]
 * of values. It points m_strPacketURL at Settings.GAME_SERVER_URL plus that name, fills
 * m_dicSendValues with the keys that script takes, and calls base.sendPacket. Process reads
 * m_strResponseString, checks the ride and ride_err status keys, and routes every other key by
 * m_strPacketName into UserInfo, OtherHeroManager or the inventory managers. A per-script step may
 * then reuse the sent values before the success or fail coroutine starts and m_strPacketURL is
 * cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketAccountSetValues : PacketBase
{
    public PacketAccountSetValues()
    {

    }

    /// <summary>
    /// _arglist[0] is the script name and _arglist[1] is an object[] whose positions each case
    /// reads by index. For example, ("Cash_Use.php", new object[]{ -100 }) turns -100 into the
    /// string "-100", which int.Parse turns back into -100 and stores under "state".
    /// </summary>
    public override void sendPacket(params object[] _arglist)
    {
        // An empty argument list returns before anything is cleared or sent.
        if (_arglist.Length <= 0)
            return;

        // Either argument being null also returns before the clear below, so the fields from the
        // previous send stay in m_dicSendValues and no request is made.
        if (_arglist[0] == null || _arglist[1] == null)
            return;

        // The clear must come before any Add. Dictionary.Add throws on a key that already exists,
        // so leftover keys from an earlier send would break the next one.
        m_dicSendValues.Clear();

        string _temp = "";
        string _temp2 = "";
        _temp = _arglist[0].ToString();

        if (_temp == null || _temp.Length <= 0)
            return;

        // For example, "Gold_Use.php" gives Settings.GAME_SERVER_URL followed directly by
        // "Gold_Use.php", with no separator added here.
        m_strPacketURL = Settings.GAME_SERVER_URL + _temp;
        Debug.Log("m_strPacketURL :: " + m_strPacketURL);
        // A script name matching no case adds no fields but still reaches base.sendPacket with the
        // URL set.
        switch (_temp)
        {
            case "Entry.php":
                object[] objValue = (object[])_arglist[1];
                _temp2 = objValue[0].ToString();
                m_dicSendValues.Add("nick", _temp2);
                break;
            // These six scripts share one int field, "state". Each value goes through ToString and
            // int.Parse, so both 5 and "5" send 5, and non-numeric text throws FormatException.
            case "Cash_Use.php":
            case "Gold_Use.php":
            case "Stone_Use.php":
            case "Action_Use.php":
            case "Reward_Goods.php":
            case "Ruby_Use.php":
                object[] direc = (object[])_arglist[1];
                _temp2 = direc[0].ToString();
                // int.Parse boxes an int into the dictionary, which is the form Process later
                // unboxes for HeroRepresentChange.php.
                m_dicSendValues.Add("state", int.Parse(_temp2));
                break;
            case "AddFormation.php":
                object[] temp = (object[])_arglist[1];
                _temp2 = temp[0].ToString();
                m_dicSendValues.Add("swap", int.Parse(_temp2));
                break;
            case "Status_Up.php":
                object[] status = (object[])_arglist[1];
                _temp2 = status[0].ToString();
                m_dicSendValues.Add("type", int.Parse(_temp2));
                break;
            // Positions 0 to 2 become cid (as a long), lv and hp (as ints), and each is left out
            // when its string is empty. Position 3 is read as a list of skill values.
            case "HeroDetail.php":
                if (_arglist[1] == null)
                    return;

                object[] hero = (object[])_arglist[1];

                _temp2 = hero[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("cid", long.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = hero[1].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("lv", int.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = hero[2].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("hp", int.Parse(_temp2));

                // The `as` cast yields null for anything that is not a List<int>. Both that case
                // and an empty list send "skill" as null.
                List<int> hero_grade = hero[3] as List<int>;
                if (hero_grade != null && hero_grade.Count > 0)
                    m_dicSendValues.Add("skill", hero_grade);
                else
                    m_dicSendValues.Add("skill", null);

                // The other-hero nickname and exp are reset before the request, so Process fills
                // them only from this reply's "nick" and "exp" keys.
                OtherHeroManager.getInstance().m_strNickName = string.Empty;
                OtherHeroManager.getInstance().m_lExp = 0;

                break;
            // The five positions map in order to firstChar, secondChar, thirdChar, fourthChar and
            // represent. Any position whose string is empty is left out of the request.
            case "Party_Change.php":
                if (_arglist[1] == null)
                    return;

                object[] partyChange = (object[])_arglist[1];

                _temp2 = partyChange[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("firstChar", int.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = partyChange[1].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("secondChar", int.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = partyChange[2].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("thirdChar", int.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = partyChange[3].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("fourthChar", int.Parse(_temp2));

                _temp2 = string.Empty;
                _temp2 = partyChange[4].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("represent", int.Parse(_temp2));

                break;
            case "StageRecord.php":
                if (_arglist[1] == null)
                    return;

                object[] stageRecord = (object[])_arglist[1];

                _temp2 = stageRecord[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("state", int.Parse(_temp2));
                break;
            case "AccountAction.php":
                if (_arglist[1] == null)
                    return;

                object[] accountAction = (object[])_arglist[1];

                _temp2 = accountAction[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("state", int.Parse(_temp2));
                break;
            case "HeroRepresentChange.php":
                if (_arglist[1] == null)
                    return;

                object[] representChar = (object[])_arglist[1];

                _temp2 = representChar[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("id", int.Parse(_temp2));
                break;
            // Position 0 is the item id. Position 1 is sent as "alist" only when it is non-null.
            case "PurchaseItem.php":
                if (_arglist[1] == null)
                    return;
                object[] purchaseItem = (object[])_arglist[1];

                _temp2 = purchaseItem[0].ToString();
                if (_temp2 != null && _temp2.Length > 0)
                    m_dicSendValues.Add("id", int.Parse(_temp2));
                // If position 1 is not a List<int>, the `as` cast stores null under "alist".
                if (purchaseItem[1] != null)
                    m_dicSendValues.Add("alist", purchaseItem[1] as List<int>);

                break;
			// The same five keys as Party_Change.php are built here. Process has no case for this
			// script, so its reply only passes the ride checks and the generic success callback.
			case "SalesChest.php":
				Debug.Log("상자 판매 정보 보낸다");
				if (_arglist[1] == null)
					return;
				object[] salesChest = (object[])_arglist[1];
				
				_temp2 = salesChest[0].ToString();
				if (_temp2 != null && _temp2.Length > 0)
					m_dicSendValues.Add("firstChar", int.Parse(_temp2));
				_temp2 = salesChest[1].ToString();
				if (_temp2 != null && _temp2.Length > 0)
					m_dicSendValues.Add("secondChar", int.Parse(_temp2));
				_temp2 = salesChest[2].ToString();
				if (_temp2 != null && _temp2.Length > 0)
					m_dicSendValues.Add("thirdChar", int.Parse(_temp2));
				_temp2 = salesChest[3].ToString();
				if (_temp2 != null && _temp2.Length > 0)
					m_dicSendValues.Add("fourthChar", int.Parse(_temp2));
				_temp2 = salesChest[4].ToString();
				if (_temp2 != null && _temp2.Length > 0)
					m_dicSendValues.Add("represent", int.Parse(_temp2));
				break;
        }
        // This runs after whichever case matched, including none, once m_strPacketURL and
        // m_dicSendValues are set.
        base.sendPacket();
    }

    /// <summary>
    /// No per-class work is done on receive; the arguments are passed to the base class unchanged.
    /// </summary>
    public override void recvPacket(params object[] _arglist)
    {
        base.recvPacket(_arglist);
    }

    /// <summary>
    /// Runs once the response string is available. Every path that ends in a callback, a server
    /// error code or a client error popup clears m_strPacketURL.
    /// </summary>
    protected override System.Collections.IEnumerator Process()
    {
        string _temp = "";     // 받은 리턴 스트링 값을 임시로 담을 변수
        string _temp2 = "";     // 받은 리턴 스트링 값의 key를 임시로 담을 변수
        string _temp3 = "";     // 받은 리턴 스트링 값의 key의 value를 임시로 담을 변수
        int nResult = -1;         // 통합패킷에서 결과값 받을 변수

        // 받은 리턴 스팅 값을 리턴 변수에 담는다.
        _temp = m_strResponseString;
		Debug.ColorLog(_temp, "_temp ::: ");
        if (_temp != null && _temp.Length > 0)
        {
            // A reply that does not parse to a JSON object ends here and starts the fail callback.
            m_dicObjects = MiniJSON.Json.Deserialize(_temp) as Dictionary<string, object>;
            if (m_dicObjects == null)
            {
                StartCoroutine(StartFailFunc());
                m_strPacketURL = string.Empty;
                yield break;
            }

            // If either singleton is missing, the coroutine stops without starting a callback and
            // leaves m_strPacketURL set.
            UserInfo cUserInfo = UserInfo.getInstance();
            if (cUserInfo == null)
                yield break;

            OtherHeroManager cOHManager = OtherHeroManager.getInstance();
            if (cOHManager == null)
                yield break;

            int nKind = 0;

            // Keys are handled in enumeration order. Values applied from earlier keys stay applied
            // even if a later ride or ride_err key stops the coroutine.
            foreach (KeyValuePair<string, object> key in m_dicObjects)
            {
                _temp2 = string.Empty;
                _temp3 = string.Empty;

                if (key.Key == null || key.Value == null)
                    continue;

                // The value is also kept as an object below. Here it is flattened to a string for
                // the status checks and the int and long parses.
                _temp2 = key.Key.ToString();
                _temp3 = key.Value.ToString();

                // _temp holds the whole response and is non-empty at this point, so this check
                // only skips entries whose value string is empty.
                if (_temp == null || _temp.Length <= 0 || _temp3 == null || _temp3.Length <= 0)
                    continue;

                switch (_temp2)
                {
                    // "ride" carries the result code, and 0 means success. The continue statements
                    // keep both status keys out of the per-script switch below.
                    case "ride":
                        nResult = int.Parse(_temp3);
                        if (nResult != 0)                // 서버 에러
                        {
                            // A nonzero code, for example 3, is passed to PacketFailCode, and the
                            // remaining keys are not processed.
                            PacketFailCode(nResult);
                            m_strPacketURL = string.Empty;
                            yield break;
                        }
                        continue;
                    // Any ride_err value other than "NONE" is shown as the text of a one-button
                    // popup labelled "Close". No fail coroutine is started on this path.
                    case "ride_err":
                        if (_temp3 != "NONE")            // 클라이언트 에러
                        {
                            UIPopup_Default cUIPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                                                                                _temp3,
                                                                                                false,
                                                                                                string.Empty,
                                                                                                true,
                                                                                                true,
                                                                                                false,
                                                                                                "Close",
                                                                                                true);
                            m_strPacketURL = string.Empty;
                            yield break;
                        }
                        continue;
                }

                // The raw deserialized value is kept, not its string form, because the
                // PacketStructures converters take the parsed object by reference.
                object objValue = key.Value;

                // m_strPacketName selects the handler. Keys a script does not list are ignored,
                // and scripts with no case here only get the post-loop step.
                switch (m_strPacketName)
                {
                    case "Entry.php":
                        if (_temp2 == "account")
                        {
                            Account cAccountInfo = PacketStructures.getObjectType<Account>(ref objValue);

                            if (cAccountInfo == null)
                                break;

                            UserInfo.getInstance().setAccountInfo(cAccountInfo);
                        }
                        break;
                    case "Cash_Use.php":
                        // The reply's state is a delta, not a total. With cash 500 and state -100,
                        // cash becomes 400.
                        if (_temp2 == "state")
                        {
                            cUserInfo.m_cAccountInfo.cash += int.Parse(_temp3);
                        }
                        break;
                    case "Gold_Use.php":
                    case "Stone_Use.php":
                        if (_temp2 == "state")
                        {
                            // Gold_Use.php and Stone_Use.php apply their delta to the gold field.
                            cUserInfo.m_cAccountInfo.gold += int.Parse(_temp3);
                        }
                        break;
                    case "Action_Use.php":
                        if (_temp2 == "state")
                        {
                            // Action points change by the same delta rule as cash.
                            cUserInfo.m_cAccountInfo.action += int.Parse(_temp3);
                        }
                        break;
                    // Unlike the delta scripts, AddFormation.php replies with absolute values. Its
                    // "stone" key overwrites the gold field.
                    case "AddFormation.php":
                        string _type01 = _temp2;
                        switch (_type01)
                        {
                            // nKind starts at 0 for each response. So a "slot" key is handled only
                            // if "state" came earlier in the loop.
                            case "state":
                                nKind = int.Parse(_temp3);
                                break;
                            case "cash":
                                cUserInfo.m_cAccountInfo.cash = int.Parse(_temp3);
                                break;
                            case "stone":
                                cUserInfo.m_cAccountInfo.gold = int.Parse(_temp3);
                                break;
                            // With state 1 and slot 40, invenSlot becomes 40; with state 2,
                            // soulSlot becomes 40. Any other nKind, including 0, drops the slot
                            // value.
                            case "slot":
                                if (nKind == 1)
                                {
                                    cUserInfo.m_cAccountInfo.invenSlot = short.Parse(_temp3);
                                }
                                else if (nKind == 2)
                                {
                                    cUserInfo.m_cAccountInfo.soulSlot = short.Parse(_temp3);
                                }
                                break;
                        }
                        break;
                    case "Status_Up.php":
                    case "Initialization.php":
                        break;
                    // These keys fill the other-hero view that sendPacket reset for
                    // HeroDetail.php.
                    case "HeroDetail.php":
                        string _type06 = _temp2;
                        switch (_type06)
                        {
                            case "nick":
                                cOHManager.m_strNickName = _temp3;
                                break;
                            case "exp":
                                cOHManager.m_lExp = long.Parse(_temp3);
                                break;
                            // The nickname passed here is the reply's "nick" only if that key was
                            // handled earlier in this loop. Otherwise it is the empty string set
                            // in sendPacket.
                            case "characters":
                                List<Character> cRoster = PacketStructures.getObjectListType<Character>(ref objValue);
                                cOHManager.setCharacterList_FromServer(ref cRoster, cOHManager.m_strNickName, true);
                                break;
                            // The items go to the other-hero item manager, not the player's own
                            // inventory.
                            case "items":
                                List<Item> objItems = PacketStructures.getObjectListType<Item>(ref objValue);
                                BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref objItems, true);
                                break;
                        }
                        break;
                    case "StageRecord.php":
                        string _type09 = _temp2;
                        switch (_type09)
                        {
                            // The chapter, clear and open-chapter values are reset before the
                            // stage list is read.
                            case "account":
                                GlobalVariables.g_nCurrentChapter = 1;
                                cUserInfo.m_nClearStageID = -1;
                                cUserInfo.m_nOpenChapterID = 1;
                                cUserInfo.m_TryStageList = PacketStructures.getObjectListType<Stage>(ref objValue);
                                // When the list is null or empty, those reset values stand and
                                // SetStageState is not called.
                                if (cUserInfo.m_TryStageList == null)
                                    break;
                                if (cUserInfo.m_TryStageList.Count <= 0)
                                    break;
                                cUserInfo.SetStageState();
                                break;
                        }
                        break;
                    case "AccountAction.php":
                        string _type07 = _temp2;
                        switch (_type07)
                        {
                            case "account":
                                Account cAccountInfo = PacketStructures.getObjectType<Account>(ref objValue);
                                if (cAccountInfo == null)
                                    break;
                                UserInfo.getInstance().setAccountInfo(cAccountInfo);
                                break;
                            // The "invens" key carries characters, which replace the player's
                            // inventory hero list.
                            case "invens":
                                List<Character> cRoster = PacketStructures.getObjectListType<Character>(ref objValue);
                                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer(ref cRoster);
                                break;
                        }
                        break;
                    case "HeroRepresentChange.php":
                        string _type08 = _temp2;
                        switch (_type08)
                        {
                            // "items" is a list of item codes to unequip. For each code whose item
                            // and owning hero both exist, the hero's slot for that item's equip
                            // type is set to 0.
                            case "items":
                                List<string> itemList = PacketStructures.getObjectStringList(ref objValue);
                                if (itemList == null)
                                    break;
                                long _code = 0;
                                InvenItemInfo cItemInfo = null;
                                InvenItemManager cItemManager = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
                                InvenHeroInfo cInvenHeroInfo = null;
                                InvenHeroManager cInvenHeroManager = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance();
                                for (int i = 0; i < itemList.Count; i++)
                                {
                                    // Each code arrives as a string and is parsed to the long key
                                    // used by the item manager. A non-numeric code throws.
                                    _code = long.Parse(itemList[i]);
                                    cItemInfo = cItemManager.getValueWithKey(_code);
                                    if (cItemInfo == null)
                                        continue;
                                    cInvenHeroInfo = cInvenHeroManager.getValueWithKey(cItemInfo.cItem.characterCode);
                                    if (cInvenHeroInfo == null)
                                        continue;
                                    cInvenHeroInfo.setEquipItem(((EquipmentInfo)cItemInfo.getItemInfo((ITEMTYPE.eBASE)cItemInfo.cItem.type, false)).m_eEquipType, 0, true);
                                }
                                break;
                            // "alist" is a list of full item records. Each record replaces the
                            // stored item with the same sequence, and that item is then equipped
                            // on its owner.
                            case "alist":
                                List<Item> itemList2 = PacketStructures.getObjectListType<Item>(ref objValue);
                                if (itemList2 == null)
                                    break;
                                InvenItemInfo cItemInfo2 = null;
                                InvenItemManager cItemManager2 = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
                                InvenHeroInfo cInvenHeroInfo2 = null;
                                InvenHeroManager cInvenHeroManager2 = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance();
                                for (int i = 0; i < itemList2.Count; i++)
                                {
                                    cItemInfo2 = cItemManager2.getValueWithKey(itemList2[i].sequence);
                                    if (cItemInfo2 == null)
                                        continue;
                                    // The stored item record is replaced first, so the owner
                                    // lookup and the equip call use the reply's characterCode and
                                    // type.
                                    cItemInfo2.cItem = itemList2[i];

                                    cInvenHeroInfo2 = cInvenHeroManager2.getValueWithKey(cItemInfo2.cItem.characterCode);
                                    if (cInvenHeroInfo2 == null)
                                        continue;
                                    cInvenHeroInfo2.setEquipItem(((EquipmentInfo)cItemInfo2.getItemInfo((ITEMTYPE.eBASE)cItemInfo2.cItem.type, false)).m_eEquipType, cItemInfo2.cItem.sequence, true);
                                }
                                break;
                        }
                        break;
                }
            }

            // This second step runs after all keys are applied. Some scripts here update state
            // from what was sent, not from the reply.
            switch (m_strPacketName)
            {
                // Each formation slot and the representative character are written only when the
                // matching key is present in m_dicSendValues.
                case "Status_Up.php":
                    if (m_dicSendValues.ContainsKey("firstChar"))
                    {
                        cUserInfo.m_cAccountInfo.formation[0] = int.Parse(m_dicSendValues["firstChar"].ToString());
                    }
                    if (m_dicSendValues.ContainsKey("secondChar"))
                    {
                        cUserInfo.m_cAccountInfo.formation[1] = int.Parse(m_dicSendValues["secondChar"].ToString());
                    }
                    if (m_dicSendValues.ContainsKey("thirdChar"))
                    {
                        cUserInfo.m_cAccountInfo.formation[2] = int.Parse(m_dicSendValues["thirdChar"].ToString());
                    }
                    if (m_dicSendValues.ContainsKey("fourthChar"))
                    {
                        cUserInfo.m_cAccountInfo.formation[3] = int.Parse(m_dicSendValues["fourthChar"].ToString());
                    }
                    if (m_dicSendValues.ContainsKey("represent"))
                    {
                        cUserInfo.m_cAccountInfo.representChar = int.Parse(m_dicSendValues["represent"].ToString());
                    }
                    break;
                case "Entry.php":
                    break;
                case "Cash_Use.php":
                case "Gold_Use.php":
                case "Stone_Use.php":
                case "Action_Use.php":
                case "Reward_Goods.php":
                // Each script listed here only refreshes the top bar after the key loop.
                case "Ruby_Use.php":
                    // The top bar refresh is skipped when no top bar exists. The reply's state was
                    // applied above, except for Reward_Goods.php and Ruby_Use.php, which apply none.
                    if (UI_Manager.Instance.cTopBar != null)
                    {
                        UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
                    }
                    break;
                // The inventory-extension achievement is queued with a value of 0 before the
                // increase is applied.
                case "AddFormation.php":
                    ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_EXTEND_INVENTORY, 0);
                    ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
                    break;
                // The four sent character values are copied into formation slots 0 to 3 by direct
                // lookup. The sent "represent" value is not applied here.
                case "Party_Change.php":
                    cUserInfo.m_cAccountInfo.formation[0] = int.Parse(m_dicSendValues["firstChar"].ToString());
                    cUserInfo.m_cAccountInfo.formation[1] = int.Parse(m_dicSendValues["secondChar"].ToString());
                    cUserInfo.m_cAccountInfo.formation[2] = int.Parse(m_dicSendValues["thirdChar"].ToString());
                    cUserInfo.m_cAccountInfo.formation[3] = int.Parse(m_dicSendValues["fourthChar"].ToString());
                    break;
                // This script's success callback receives the sent id. The yield break skips the
                // generic success call and the final URL clear below, so the URL is cleared here
                // instead.
                case "HeroRepresentChange.php":
                    PacketAccountSetValues pObj = this;
                    // The cast unboxes the int that sendPacket stored under "id".
                    pObj.StartCoroutine(pObj.StartSuccessFunc((int)m_dicSendValues["id"]));
                    m_strPacketURL = string.Empty;
                    yield break;
            }
            // Every other script, including names with no case above, ends with the success
            // callback that takes no argument.
            StartCoroutine(StartSuccessFunc());
        }
        else
        {
            // A null or empty response string takes the fail path without any parsing.
            StartCoroutine(StartFailFunc());
        }
        // This clear follows both the success and the empty-response paths.
        m_strPacketURL = string.Empty;
    }
}
