/*
 * Builds the request body for item-related server calls and applies the server's JSON reply to
 * local inventory, hero, account and achievement state. sendPacket takes a path as its first
 * argument and an object array of call-specific values as its second. It writes those values into
 * m_dicSendValues under fixed keys, prefixes the path with the game server URL and hands off to
 * the base class. Process is the coroutine that reads m_strResponseString: it deserializes the
 * text, stops on a failing result code or a message, walks each top-level key through a switch on
 * m_strPacketName, then finishes the call in a second switch on the same name. Values cross from
 * the key loop to the finishing switch through shared locals, and several packets read their own
 * sent values back from m_dicSendValues, so the request dictionary must still hold what sendPacket
 * wrote when the reply is processed; every exit from Process empties m_strPacketURL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App.StaticHolders;
/*
 *    <b>packetStart</b>
 *    <br>	public override void sendPacket(params object[] _arglist)
 *    <br>	public override void recvPacket(params object[] _arglist)
 *    <br>	protected override IEnumerator Process()
 *    <b>packetEnd</b>
 * */

public class PacketItem : PacketBase
{
    /// <summary>
    /// Turns the caller's arguments into m_dicSendValues for one request. _arglist[0] is the
    /// request path. For every case except the sale, _arglist[1] is an object array whose positions
    /// are fixed per case. Any early return skips base.sendPacket, so nothing is sent. A path that
    /// matches no case is still sent, with the cleared, empty dictionary. Most values are parsed
    /// from their ToString text, so a number passed as a long, an int or a numeric string produces
    /// the same entry.
    /// </summary>
    public override void sendPacket(params object[] _arglist)
    {
        // With no arguments the method returns before the dictionary is cleared, so
        // m_dicSendValues and m_strPacketURL keep whatever the previous request left in them.
        if (_arglist.Length <= 0)
            return;

        // 전송 오브젝트 체크
        if (_arglist[0] == null)
        {
            // A null path argument also leaves the previous request's values in place, because
            // clearing happens only after this check.
            return;
        }

        // 전송 데이터 설정
        m_dicSendValues.Clear();

        string strURL = StringStore.Text;
        string strValue = StringStore.Text;

        // The path comes from the first argument's ToString, so the caller can pass one of the
        // path constants used by the cases below directly. The same text both picks the switch
        // case and is appended to the server URL.
        strURL = _arglist[0].ToString();

        // An empty path returns here after the dictionary was already cleared, so the previous
        // body is gone but no request goes out.
        if (string.IsNullOrEmpty(strURL) || strURL.Length <= 0)
        {
            return;
        }

        // m_strPacketURL holds the full address. Process later tests it with Contains for the
        // jewel packet, and resets it on every exit.
        m_strPacketURL = Settings.GAME_SERVER_URL + strURL;

        // Every case reads _arglist[1], so the caller must pass at least two arguments. Each case
        // except the sale casts it to object[], so a different type throws InvalidCastException at
        // the cast, and an array shorter than the indices a case reads throws
        // IndexOutOfRangeException.
        switch (strURL)
        {
            // 아이템 슬롯 수 증가
            case C2S_ITEM_INVEN_SLOT_INC_REQ:
                {
                    // A missing argument array returns without sending. The path has already been
                    // written to m_strPacketURL and stays there.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    // The slot value is stored as the boxed object the caller passed, with no
                    // parsing. When it is null the entry is left out and the request goes out with
                    // an empty body.
                    if (arglist[0] != null)
                        m_dicSendValues.Add("a10", arglist[0]);
                }
                break;

            // Expects three values: an item sequence stored as a long under a40, an integer under
            // a41 and a List<int> under a42.
            case C2S_ITEM_SUPER_LOCK_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    // arglist[0] must be non-null because ToString is called on it directly. Its
                    // text must parse as a long, so 1234 or "1234" both give 1234L, while a
                    // non-numeric string throws FormatException.
                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        // A value whose text is empty adds no a40 entry, but the request is still
                        // sent.
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a40", long.Parse(strValue));
                    }

                    strValue = StringStore.Text;

                    // The same rules hold for the second element: it must be non-null, and its
                    // text must fit int.Parse, so a value above 2147483647 throws
                    // OverflowException.
                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a41", int.Parse(strValue));
                    }

                    // The as cast yields null when the element is not a List<int>, and that null
                    // is still stored under a42.
                    if (arglist[2] != null)
                        m_dicSendValues.Add("a42", arglist[2] as List<int>);
                }
                break;

            // 아이템 판매: the list of sold entries ("seq", "count")
            case PacketSpec.eRECV_ITEM_SELL_V110:
                // The sale path has no null check. _arglist[1] must be an object array with at
                // least one element, and that element is stored under a10 unchanged, whatever its
                // type.
                m_dicSendValues.Add("a10", ((object[])_arglist[1])[0]);
                break;

            // 장비 장착
            case C2S_ITEM_EQUIP_ON_REQ:
                {
                    // Returns without sending when no argument array is given.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    // Expects three values: two List<long> objects under a11 and a12, and an
                    // integer under a13.
                    object[] arglist = (object[])_arglist[1];

                    // Process reads this list and the a12 list back from m_dicSendValues when the
                    // reply arrives, and both must be present there for the equip success
                    // coroutine to receive them.
                    if (arglist[0] != null)
                        m_dicSendValues.Add("a11", arglist[0] as List<long>);

                    // As with a11, an element that is not a List<long> becomes a null entry
                    // through the as cast.
                    if (arglist[1] != null)
                        m_dicSendValues.Add("a12", arglist[1] as List<long>);

                    strValue = StringStore.Text;

                    // The third element must be non-null because ToString is called on it. Its
                    // text is parsed with int.Parse.
                    strValue = arglist[2].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a13", int.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_ENCHANT_BULK_REQ : a13 " + strValue);
                }
                break;

            // 아이템(소울 튜닝) 강화
            case C2S_ITEM_SUPER_ENCHANT_REQ:
                {
                    // Needs an argument array with a non-null first element. If either is missing,
                    // the method returns without sending.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    if (arglist[0] == null)
                    {
                        return;
                    }

                    // The element is stored through an as cast to List<Dictionary<string,
                    // object>>, so any other type is stored as null.
                    m_dicSendValues.Add("a10", arglist[0] as List<Dictionary<string, object>>);
                }
                break;

            // 아이템(장비) 강화
            case C2S_ITEM_ENCHANT_REQ:
                {
                    // Expects an item sequence and a List<long>. The reply handling for this path
                    // updates the item the server returns rather than reading these values back.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    // The first element must be non-null. Its text is parsed as a long for a40.
                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a40", long.Parse(strValue));
                    }

                    // Returning here happens after a40 was already added, so the dictionary keeps
                    // a40 but no request is sent.
                    if (arglist[1] == null)
                    {
                        return;
                    }

                    // The list goes in through an as cast, so an element of the wrong type is
                    // stored as null.
                    m_dicSendValues.Add("a41", arglist[1] as List<long>);
                }
                break;

            // 아이템(장비) 강화 대량
            case C2S_ITEM_ENCHANT_BULK_REQ:
                {
                    // Expects an item sequence and an integer. After the reply, Process reads a40
                    // back to find the item for achievement counting.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    // The first element must be non-null and its text must parse as a long; for
                    // example, 42 becomes 42L under a40.
                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a40", long.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_SUPER_LOCK_REQ : a40 " + strValue);

                    // The second element must be non-null. Its text is parsed with int.Parse and
                    // stored under PARAM_VALUE.
                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_VALUE, int.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_ENCHANT_BULK_REQ : a41 " + strValue);
                }
                break;

            // 흑철
            case C2S_ITEM_COMPOSE_REQ:
                {
                    // Expects an integer code and a List<long>. The code goes under PARAM_CODE and
                    // the list under a41.
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_EQUIP_OFF_REQ a40 " + int.Parse(strValue));

                    // The list is added through an as cast, and only when the element is not null.
                    if (arglist[1] != null)
                        m_dicSendValues.Add("a41", arglist[1] as List<long>);
                }
                break;

            // Expects a code and an optional sequence. The sequence is added under PARAM_SEQUENCE
            // only when the second element is not null.
            case C2S_ITEM_COMPOSE_REMOVE_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    if (arglist[1] != null)
                    {
                        strValue = StringStore.Text;

                        // A non-null second element must parse as a long. Unlike the first value,
                        // there is no empty-text check here, so an empty string throws
                        // FormatException.
                        strValue = arglist[1].ToString();

                        m_dicSendValues.Add(PARAM_SEQUENCE, long.Parse(strValue));
                    }
                }
                break;

            // Same layout as the compose-remove request: an integer code under PARAM_CODE and an
            // optional long under PARAM_SEQUENCE.
            case C2S_ITEM_BLOCK_MEDAL_COMPOSE_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    if (arglist[1] != null)
                    {
                        strValue = StringStore.Text;

                        strValue = arglist[1].ToString();

                        m_dicSendValues.Add(PARAM_SEQUENCE, long.Parse(strValue));
                    }
                }
                break;

            // 보석
            case C2S_ITEM_COMPOSE_JEWEL_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    if (arglist[1] != null)
                    {
                        strValue = StringStore.Text;

                        strValue = arglist[1].ToString();

                        // The second value is parsed as an int, so it must lie within the int
                        // range, and it has no empty-text check.
                        m_dicSendValues.Add(PARAM_VALUE, int.Parse(strValue));
                    }
                }
                break;

            // 장비(옵션) 리롤
            case C2S_ITEM_OPTION_RE_RAND_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a40", long.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_SUPER_LOCK_REQ : a40 " + strValue);

                    // The second element must be non-null, and its text must parse as a long.
                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_TARGET_SEQUENCE, long.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ a40 " + strValue);
                }
                break;

            // 장비(옵션) 잠금
            case C2S_ITEM_OPTION_LOCK_SET_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_ITEM_SEQUENCE, long.Parse(strValue));
                    }

                    Debug.Log("C2S_ITEM_OPTION_LOCK_SET_REQ : a40 " + strValue);

                    // The second element must be non-null. Its text goes through int.Parse.
                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_INDEX, int.Parse(strValue));
                    }

                    Debug.Log("C2S_SUPER_COIN_PLATE_REQ a10 " + strValue);
                }
                break;

            // Expects three values: a code under PARAM_CODE, then an optional a40 entry and an
            // optional PARAM_TARGET_SEQUENCE entry. Both optional values are parsed as long, and
            // each is added only when its element is not null.
            case C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    if (arglist[1] != null)
                    {
                        strValue = StringStore.Text;

                        // A non-null element must parse as a long. There is no empty-text check
                        // here, so an empty string throws FormatException.
                        strValue = arglist[1].ToString();

                        m_dicSendValues.Add("a40", long.Parse(strValue));
                    }

                    if (arglist[2] != null)
                    {
                        strValue = StringStore.Text;

                        // Follows the same rules as the a40 value above, stored under
                        // PARAM_TARGET_SEQUENCE.
                        strValue = arglist[2].ToString();

                        m_dicSendValues.Add(PARAM_TARGET_SEQUENCE, long.Parse(strValue));
                    }
                }
                break;

            // Expects a code under PARAM_CODE and an optional long under a40, added only when the
            // second element is not null.
            case C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }

                    if (arglist[1] != null)
                    {
                        strValue = StringStore.Text;

                        strValue = arglist[1].ToString();

                        m_dicSendValues.Add("a40", long.Parse(strValue));
                    }
                }
                break;

            // Expects an item sequence stored as a long under PARAM_ITEM_SEQUENCE and a code
            // stored as an int under PARAM_CODE. Both elements must be non-null because ToString
            // is called on each.
            case C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_ITEM_SEQUENCE, long.Parse(strValue));
                    }

                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_CODE, int.Parse(strValue));
                    }
                }
                break;

            // 아이템 슬롯(TOPBAR) 개수 증가
            case C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_TYPE, int.Parse(strValue));
                    }

                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a13", int.Parse(strValue));
                    }
                }
                break;

            // 소울튜닝의 방울판
            case C2S_SUPER_COIN_PLATE_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_TYPE, int.Parse(strValue));
                    }

                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add("a13", int.Parse(strValue));
                    }
                }
                break;

            // 아이템(소울 튜닝) 레벨업
            case C2S_ITEM_SUPER_LEVELUP_REQ:
                {
                    if (_arglist[1] == null)
                    {
                        return;
                    }

                    object[] arglist = (object[])_arglist[1];

                    strValue = arglist[0].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_ITEM_SEQUENCE, int.Parse(strValue));
                    }

                    // The second element must be non-null. It is stored under PARAM_COUNT as an
                    // int.
                    strValue = arglist[1].ToString();

                    if (strValue != null)
                    {
                        if (strValue.Length > 0)
                            m_dicSendValues.Add(PARAM_COUNT, int.Parse(strValue));
                    }
                }
                break;
        }

        // Reached only when no case returned early, so every request that gets here carries the
        // URL and the dictionary built above.
        base.sendPacket();
    }

    /// <summary>
    /// Forwards to the base class unchanged. All item-specific reply handling lives in Process.
    /// </summary>
    public override void recvPacket(params object[] _arglist)
    {
        base.recvPacket(_arglist);
    }

    /// <summary>
    /// Coroutine that applies the reply text in m_strResponseString. A null or empty reply, or one
    /// that is not a JSON object, ends in the fail coroutine. A nonzero result code ends in
    /// PacketFailCode, and a message other than WELRETRO.LANG_COMN_0001 ends in a one-button popup.
    /// Otherwise every key is applied and the packet-specific finish starts the matching success
    /// coroutine. Packets with no finish, and finishes that break out, reach the generic success
    /// call at the end, which fires only when a zero result code was seen.
    /// </summary>
    protected override IEnumerator Process()
    {
        //RecvPacket Log
        Debug.ColorLog(m_strResponseString, "PACKET");

        string strKey = StringStore.Text;
        string strValue = StringStore.Text;

        // Starts at -1 so the generic success call at the end fires only if the reply contained
        // the result key with value 0. A reply without that key that reaches the end starts
        // neither a success nor a fail coroutine.
        int nSvrRes = -1;

        // 응답 패킷 값이 있으면
        if (m_strResponseString != null)
        {
            // An empty reply string skips this block and ends in the fail coroutine at the bottom,
            // just like a null reply.
            if (m_strResponseString.Length > 0)
            {
                // Json 데이터 해석
                m_dicObjects = Json.Deserialize(m_strResponseString) as Dictionary<string, object>;

                // A reply that is not a JSON object leaves here through the fail coroutine.
                if (m_dicObjects == null)
                {
                    StartCoroutine(StartFailFunc());
                    m_strPacketURL = string.Empty;
                    yield break;
                }

                // 각 패킷마다 처리해야할 관리 매니저
                InvenItemManager cInvenItemManager = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();

                // cInfo is reused through the whole key loop. Key handlers assign the item they
                // touched, and later keys and the finishing switch read whatever was assigned
                // last, falling back to this holder value when no handler assigned one.
                InvenItemInfo cInfo = InvenItemInfoHolder.InvenItemInfoRef;

                UserInfo cUserInfo = UserInfo.getInstance();

                // Cost type and amount default to UNKNOWN and 0. The finishing switch passes them
                // to UpdateCost even when the reply lacked the cost keys.
                COMMONTYPE.eCOSTTYPE eCostType = COMMONTYPE.eCOSTTYPE.UNKNOWN;
                int nCost = 0;
                int nLevel = 0;

                // lSequence and nUID are filled by key handlers so that the finishing switch can
                // look up the produced item and hand its UID to the produce screen.
                long lSequence = 0;

                int nUID = 0;

                // cItem holds the last item a handler deserialized into it. The compose, bulk
                // level-up and decompose finishes put it back into its hero's slot when it is not
                // null.
                Item cItem = ItemHolder.Value;

                // cItems is replaced by each handler that deserializes a list. The slot-extension
                // finish passes the last one to its success coroutine.
                List<Item> cItems = ItemListHolder.ItemList;

                bool isPremiumEnchant = false;

                // This exit only logs. No success or fail coroutine runs, so the caller receives
                // neither callback.
                if (cUserInfo == null || cInvenItemManager == null)
                {
                    Debug.LogError("(EP_ERROR > EC_SYSTEM_WARNING > ES_CHECK > Err_Message) : Info NULL");
                    m_strPacketURL = string.Empty;
                    yield break;
                }

                // The loop follows the dictionary's own key order. A handler that depends on an
                // earlier key, such as one reading the cInfo another handler set, sees that value
                // only if the server's key came first in that order.
                Dictionary<string, object>.Enumerator _enumerator01 = m_dicObjects.GetEnumerator();

                while (_enumerator01.MoveNext())
                {
                    KeyValuePair<string, object> kvp = _enumerator01.Current;

                    strKey = StringStore.Text;
                    strValue = StringStore.Text;

                    // Keys whose JSON value is null are skipped, leaving every local unchanged for
                    // them.
                    if (kvp.Key == null || kvp.Value == null)
                    {
                        continue;
                    }

                    strKey = kvp.Key.ToString();
                    strValue = kvp.Value.ToString();

                    // A value whose text is empty, such as an empty JSON string, is skipped as
                    // well, so no handler below ever receives an empty strValue.
                    if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                    {
                        continue;
                    }

                    // The result and message keys are handled for every packet. Continue skips the
                    // packet switch for them, while all other keys fall through to it.
                    switch (strKey)
                    {
                        case A2C_COMMON_RESULT_VALUE:
                            // 정상 처리가 아닌 경우 처리
                            nSvrRes = int.Parse(strValue);

                            if (nSvrRes != 0)
                            {
                                // A nonzero code hands off to PacketFailCode and ends the
                                // coroutine without reaching the fail coroutine at the bottom.
                                PacketFailCode(nSvrRes);
                                m_strPacketURL = string.Empty;

                                yield break;
                            }
                            continue;

                        case A2C_COMMON_RESULT_MSG:
                            // Any message text other than WELRETRO.LANG_COMN_0001 is shown
                            // verbatim in a one-button popup and ends processing with no success
                            // or fail coroutine. The equal text is skipped like a zero result
                            // code.
                            if (strValue != WELRETRO.LANG_COMN_0001)
                            {
                                UIPopup_Default cDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue);
                                m_strPacketURL = string.Empty;

                                yield break;
                            }
                            continue;
                    }

                    // The PacketStructures converters below receive the raw deserialized value by
                    // ref, rather than its string form.
                    object objValue = kvp.Value;

                    // Each packet case reads only the keys it knows. Keys and packet names with no
                    // case here are ignored.
                    switch (m_strPacketName)
                    {
                        // 아이템(장비) 슬롯 확장 패킷
                        case C2S_ITEM_INVEN_SLOT_INC_REQ:
                            {
                                // Only a10 is used. It is converted to a list of Item objects,
                                // which then feeds the logs, the collection book and the
                                // inventory.
                                if (strKey == "a10")
                                {
                                    // 저장 공간 확보
                                    if (cItems == null)
                                        cItems = new List<Item>();

                                    // Json 데이터중 해당 키값의 데이터 가져오기
                                    cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                    // Collects each SKILLARMOR code once. For items with codes 5,
                                    // 5 and 7 the list becomes [5, 7], and base data for all of
                                    // them is fetched in one getItems call.
                                    List<int> cItemCodeList = new List<int>();
                                    for (int i = 0; i < cItems.Count; i++)
                                    {
                                        if (cItems[i].type == (int)ITEMTYPE.eBASE.SKILLARMOR)
                                        {
                                            if (!cItemCodeList.Contains(cItems[i].code))
                                                cItemCodeList.Add(cItems[i].code);
                                        }
                                    }

                                    Dictionary<int, ItemBase> cItemBaseList = ManagerBase<ItemManager>.getInstance().getItems(cItemCodeList);

                                    cItemCodeList = IntListHolder.IntList;

                                    // A second pass over the same items writes one log entry per
                                    // SKILLARMOR item, duplicates included. It uses the base data
                                    // when its code was found and the holder value otherwise.
                                    for (int i = 0; i < cItems.Count; i++)
                                    {
                                        if (cItems[i].type != (int)ITEMTYPE.eBASE.SKILLARMOR)
                                            continue;

                                        EquipmentInfo equipitem = EquipmentInfoHolder.Value;
                                        if (cItemBaseList != null)
                                        {
                                            if (cItemBaseList.ContainsKey(cItems[i].code))
                                            {
                                                equipitem = cItemBaseList[cItems[i].code] as EquipmentInfo;
                                            }
                                        }

                                        SendLog.SL_GetSoulArmor((int)SendLog.EGETWAY.SLOT_EXTEND, cItems[i], equipitem);
                                    }

                                    // 도감에 등록 리스트 추가
                                    CollectionBookManager.getInstance().AddBookList(cItems);

                                    // 리스트 정보 넣어주기
                                    cInvenItemManager.setItemList_FromServer(ref cItems);
                                }
                            }
                            break;

                        case C2S_ITEM_SUPER_LOCK_REQ:
                            {
                                if (strKey == "a10")
                                {
                                    if (cItems == null)
                                        cItems = new List<Item>();

                                    cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                    // The item list goes to OtherHeroItemManager with the flag set
                                    // to true, not to the player's inventory manager.
                                    BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref cItems, true);
                                }
                            }
                            break;

                        // 장착 장비 리스트 갱신
                        case C2S_ITEM_EQUIP_ON_REQ:
                            {
                                // Only a10 is used. Each ItemEquipData entry pairs an inventory
                                // sequence with the new characterCode, and a characterCode of 0
                                // takes the slot-clearing branch below.
                                if (strKey == "a10")
                                {
                                    // Json 데이터중 해당 키값의 데이터 가져오기
                                    List<ItemEquipData> cItemEquipDatalist = PacketStructures.getObjectListType<ItemEquipData>(ref objValue);

                                    if (cItemEquipDatalist != null)
                                    {
                                        InvenHeroInfo cHeroInfo = InvenHeroInfoHolder.Value;
                                        EquipmentInfo cHeroItem = EquipmentInfoHolder.Value;

                                        // The old owner's slot must be cleared before
                                        // characterCode is overwritten, because that owner is
                                        // looked up through the item's current characterCode. The
                                        // new owner's slot is set only after the overwrite.
                                        for (int i = 0; i < cItemEquipDatalist.Count; i++)
                                        {
                                            // 아이템 sequence 로 인벤토리 아이템 데이터 가져오기
                                            cInfo = cInvenItemManager.getValueWithKey(cItemEquipDatalist[i].sequence);

                                            // Sequences that are not in the local inventory are
                                            // skipped.
                                            if (cInfo == null)
                                            {
                                                continue;
                                            }

                                            // 가져온 아이템 타입이 장비가 아니면 넘어가기
                                            cHeroItem = cInfo.getItemInfo((ITEMTYPE.eBASE)cInfo.cItem.type) as EquipmentInfo;

                                            // Items whose info is not EquipmentInfo are skipped,
                                            // because the hero slot is chosen by m_eEquipType.
                                            if (cHeroItem == null)
                                            {
                                                continue;
                                            }

                                            // 장착 해제되는 아이템일 때
                                            if (cItemEquipDatalist[i].characterCode == 0)
                                            {
                                                // 주인이 있던 아이템이라면
                                                cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(cInfo.cItem.characterCode);

                                                // 영웅 정보가 있으면
                                                if (cHeroInfo != null)
                                                {
                                                    // 해당아이템의 HeroInfo 사라진 것 처리
                                                    cHeroInfo.setEquipItem(cHeroItem.m_eEquipType, 0);
                                                }
                                            }

                                            // 아이템 소유자 변경
                                            cInfo.cItem.characterCode = cItemEquipDatalist[i].characterCode;

                                            // 아이템 상태 업데이트
                                            cInfo.SetItemState();

                                            // After the overwrite, a nonzero characterCode names
                                            // the new owner, whose slot for this equip type is set
                                            // to the item's sequence.
                                            if (cInfo.cItem.characterCode != 0)
                                            {
                                                cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(cInfo.cItem.characterCode);

                                                // 영웅 정보가 있으면
                                                if (cHeroInfo != null)
                                                {
                                                    // 해당아이템의 HeroInfo 갱신
                                                    cHeroInfo.setEquipItem(cHeroItem.m_eEquipType, cInfo.m_lSequence);
                                                }
                                            }
                                        }
                                    }
                                    cItemEquipDatalist = ItemEquipDataListHolder.ItemEquipDataList;
                                }
                            }
                            break;

                        case PacketSpec.eRECV_ITEM_SELL_V110:
                        case C2S_ITEM_SUPER_ENCHANT_REQ:
                            {
                                // Both the sale and the super enchant reply use only the gold key
                                // here.
                                if (strKey == A2C_USER_GOLD)
                                {
                                    // Gold is parsed as an int and replaces the local value before
                                    // the top bar redraws it.
                                    cUserInfo.m_cAccountInfo.gold = int.Parse(strValue);

                                    // 탑바 재화 정보 업데이트
                                    UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_GOLD);
                                }
                            }
                            break;

                        // 아이템 강화
                        case C2S_ITEM_ENCHANT_REQ:
                            {
                                // The cost, level and experience keys only fill locals or the
                                // current cInfo. The finishing switch uses them to update the cost
                                // display and to pass the level to the success coroutine.
                                switch (strKey)
                                {
                                    case A2C_ITEM_ENCHANT_INVEN:
                                        {
                                            // The server's item object replaces the stored one
                                            // whole, found by its sequence. A missing item object
                                            // leaves cInfo unchanged, and an unknown sequence
                                            // leaves cInfo null.
                                            Item cEnchantItem = PacketStructures.getObjectType<Item>(ref objValue);

                                            if (cEnchantItem == null)
                                                break;

                                            cInfo = cInvenItemManager.getValueWithKey(cEnchantItem.sequence);

                                            if (cInfo == null)
                                                break;

                                            cInfo.cItem = cEnchantItem;

                                            // 도감에 등록
                                            CollectionBookManager.getInstance().AddBook(cInfo.m_nUID, (ITEMTYPE.eBASE)cEnchantItem.type);
                                        }
                                        break;

                                    case A2C_ITEM_ENCHANT_EXP:
                                        // Writes into the cInfo current at this point, which is
                                        // the enchanted item only if A2C_ITEM_ENCHANT_INVEN was
                                        // enumerated before this key.
                                        cInfo.cItem.enchantExp = int.Parse(strValue);
                                        break;

                                    case A2C_COMMON_COST_TYPE:
                                        eCostType = (COMMONTYPE.eCOSTTYPE)(int.Parse(strValue));
                                        break;

                                    case A2C_COMMON_COST_VALUE:
                                        nCost = int.Parse(strValue);
                                        break;

                                    case A2C_ITEM_LVL:
                                        // 최종 장비 레벨
                                        nLevel = int.Parse(strValue);
                                        break;
                                }
                            }
                            break;

                        // 아이템 강화 대량
                        case C2S_ITEM_ENCHANT_BULK_REQ:
                            {
                                // The bulk enchant reply carries the enchanted item, the cost, the
                                // sequences of consumed items and an updated stack item.
                                switch (strKey)
                                {
                                    case A2C_ITEM_ENCHANT_INVEN:
                                        {
                                            // As in the single enchant, the returned item replaces
                                            // the stored one whole, and cInfo ends up null when
                                            // the sequence is unknown.
                                            Item cBulkItem = PacketStructures.getObjectType<Item>(ref objValue);

                                            if (cBulkItem == null)
                                                break;

                                            cInfo = cInvenItemManager.getValueWithKey(cBulkItem.sequence);

                                            if (cInfo == null)
                                                break;

                                            cInfo.cItem = cBulkItem;

                                            // Only SKILLARMOR items produce a log entry, which
                                            // uses base data looked up by their own code.
                                            if (cBulkItem.type == (int)ITEMTYPE.eBASE.SKILLARMOR)
                                            {
                                                SendLog.SL_GetSoulArmor((int)SendLog.EGETWAY.ENCHANT, cBulkItem, ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(cBulkItem.code));
                                            }

                                            // 도감에 등록
                                            CollectionBookManager.getInstance().AddBook(cInfo.cItem);
                                        }
                                        break;

                                    case A2C_COMMON_COST_TYPE:
                                        eCostType = (COMMONTYPE.eCOSTTYPE)(int.Parse(strValue));
                                        break;

                                    case A2C_COMMON_COST_VALUE:
                                        nCost = int.Parse(strValue);
                                        break;

                                    // Each string is an item sequence to remove from the
                                    // inventory. Null entries are skipped, and a non-numeric entry
                                    // throws FormatException in long.Parse.
                                    case A2C_ITEM_LIST:
                                        {
                                            List<string> cStrings = PacketStructures.getObjectStringList(ref objValue);

                                            if (cStrings == null)
                                                break;

                                            if (cStrings.Count <= 0)
                                                break;

                                            foreach (string send in cStrings)
                                            {
                                                if (send == null)
                                                    continue;

                                                cInvenItemManager.removeValue(long.Parse(send));
                                            }
                                            cStrings.Clear();
                                        }
                                        break;

                                    case A2C_ITEM_INFO:
                                        {
                                            // Json 데이터중 해당 키값의 데이터 가져오기
                                            InvenItemInfo cStackInfo = new InvenItemInfo();
                                            // Wraps the item in a fresh InvenItemInfo and hands it
                                            // to InsertInvenStackItem. Nothing is inserted when
                                            // the item object is missing.
                                            cStackInfo.cItem = PacketStructures.getObjectType<Item>(ref objValue);

                                            if (cStackInfo.cItem != null)
                                            {
                                                // 강화스톤 값 갱신
                                                cInvenItemManager.InsertInvenStackItem(ref cStackInfo);
                                            }
                                        }
                                        break;
                                }
                            }
                            break;

                        // 흑철
                        case C2S_ITEM_COMPOSE_REQ:
                            {
                                // The compose reply carries gold, the result UID and sequence,
                                // consumed items, spent stack items and the created item.
                                switch (strKey)
                                {
                                    case A2C_USER_GOLD:
                                        cUserInfo.m_cAccountInfo.gold = int.Parse(strValue);
                                        UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_GOLD);
                                        break;

                                    case A2C_ITEM_UID:
                                        Debug.Log("nUID : " + int.Parse(strValue));
                                        // nUID is written to the produce screen's result UID in
                                        // the finishing switch.
                                        nUID = int.Parse(strValue);
                                        break;

                                    case PARAM_SEQUENCE:
                                        Debug.Log("lSequence : " + long.Parse(strValue));
                                        // The lSequence from this key selects the item the
                                        // finishing switch looks up. A2C_ITEM_GET also writes
                                        // lSequence, and whichever key is enumerated later wins.
                                        lSequence = long.Parse(strValue);
                                        break;

                                    // Each consumed sequence is looked up before removal so its
                                    // owner and type are still known. The sequence is then
                                    // removed, while the codes of equipped items are collected per
                                    // hero so those heroes can be unequipped afterwards.
                                    case A2C_ITEM_SUPER_ENCHANT_BULK_LIST:
                                        {
                                            List<string> cStrings = PacketStructures.getObjectStringList(ref objValue);

                                            if (cStrings == null)
                                                break;

                                            if (cStrings.Count <= 0)
                                                break;

                                            // cCodeList feeds a single base-data lookup.
                                            // cCodesByHero maps a characterCode to the codes of
                                            // that hero's consumed items.
                                            List<int> cCodeList = new List<int>();
                                            Dictionary<int, List<int>> cCodesByHero = new Dictionary<int, List<int>>();
                                            bool isEquipChanged = false;
                                            bool isJewelChanged = false;

                                            foreach (string send in cStrings)
                                            {
                                                if (send == null)
                                                    continue;

                                                InvenItemInfo cRemoveInfo = cInvenItemManager.getValueWithKey(long.Parse(send));

                                                if (cRemoveInfo != null)
                                                {
                                                    // 장착 중인 아이템이면 영웅별로 모아두기
                                                    if (cRemoveInfo.cItem.characterCode > 0)
                                                    {
                                                        cCodeList.Add(cRemoveInfo.cItem.code);

                                                        // Groups codes by owner: two consumed items with
                                                        // codes 101 and 205 on hero 7 give {7: [101, 205]}.
                                                        if (cCodesByHero.ContainsKey(cRemoveInfo.cItem.characterCode))
                                                        {
                                                            cCodesByHero[cRemoveInfo.cItem.characterCode].Add(cRemoveInfo.cItem.code);
                                                        }
                                                        else
                                                        {
                                                            List<int> cCodes = new List<int>();
                                                            cCodes.Add(cRemoveInfo.cItem.code);
                                                            cCodesByHero.Add(cRemoveInfo.cItem.characterCode, cCodes);
                                                            cCodes = IntListHolder.IntList;
                                                        }
                                                    }

                                                    // Equipment, medals and epic swords are tracked in
                                                    // m_Identified_Inven_List, and jewelry and gemstones
                                                    // in m_Identified_Jewel_List. Remove is called
                                                    // whether or not the sequence is present, and a flag
                                                    // records that at least one sequence was present.
                                                    switch ((ITEMTYPE.eBASE)cRemoveInfo.cItem.type)
                                                    {
                                                        case ITEMTYPE.eBASE.EQUIPMENT:
                                                        case ITEMTYPE.eBASE.MEDAL:
                                                        case ITEMTYPE.eBASE.EPIC_SWORD:
                                                            if (!isEquipChanged)
                                                            {
                                                                if (cUserInfo.m_Identified_Inven_List.Contains(cRemoveInfo.m_lSequence))
                                                                    isEquipChanged = true;
                                                            }
                                                            cUserInfo.m_Identified_Inven_List.Remove(cRemoveInfo.m_lSequence);
                                                            break;

                                                        case ITEMTYPE.eBASE.JEWELRY:
                                                        case ITEMTYPE.eBASE.GEMSTONE:
                                                            if (!isJewelChanged)
                                                            {
                                                                if (cUserInfo.m_Identified_Jewel_List.Contains(cRemoveInfo.m_lSequence))
                                                                    isJewelChanged = true;
                                                            }
                                                            cUserInfo.m_Identified_Jewel_List.Remove(cRemoveInfo.m_lSequence);
                                                            break;
                                                    }
                                                }

                                                // Removal happens even when the lookup above found
                                                // nothing, so unknown sequences are still passed to
                                                // removeValue.
                                                cInvenItemManager.removeValue(long.Parse(send));

                                                // Once a flag is set it stays set, so the menu
                                                // button is refreshed again for every later entry.
                                                // Each refresh shows whether the list still holds
                                                // any sequence.
                                                if (isEquipChanged)
                                                {
                                                    UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, (cUserInfo.m_Identified_Inven_List.Count > 0));
                                                }

                                                if (isJewelChanged)
                                                {
                                                    UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, (cUserInfo.m_Identified_Jewel_List.Count > 0));
                                                }
                                            }

                                            // Fetches base data for all collected codes at once. A
                                            // code missing from the result is skipped when
                                            // unequipping below.
                                            Dictionary<int, ItemBase> cRemovedItems = ManagerBase<ItemManager>.getInstance().getItems(cCodeList);

                                            cCodeList = IntListHolder.IntList;

                                            if (cRemovedItems != null)
                                            {
                                                if (cRemovedItems.Count > 0)
                                                {
                                                    InvenHeroInfo cRemoveHero = InvenHeroInfoHolder.Value;
                                                    EquipmentInfo cRemoveEquip = EquipmentInfoHolder.Value;

                                                    // 영웅이 장착하고 있던 장비 해제
                                                    foreach (KeyValuePair<int, List<int>> pair in cCodesByHero)
                                                    {
                                                        // For each hero that owned a consumed item, the slot
                                                        // of that item's equip type is set to 0. Heroes that
                                                        // cannot be found are skipped.
                                                        cRemoveHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(pair.Key);

                                                        if (cRemoveHero == null)
                                                            continue;

                                                        for (int i = 0; i < pair.Value.Count; i++)
                                                        {
                                                            if (!cRemovedItems.ContainsKey(pair.Value[i]))
                                                                continue;

                                                            cRemoveEquip = cRemovedItems[pair.Value[i]] as EquipmentInfo;

                                                            if (cRemoveEquip != null)
                                                            {
                                                                cRemoveHero.setEquipItem(cRemoveEquip.m_eEquipType, 0);
                                                            }
                                                        }
                                                    }

                                                    cRemoveHero = InvenHeroInfoHolder.Value;
                                                    cRemoveEquip = EquipmentInfoHolder.Value;
                                                    cCodesByHero = IntListByIdHolder.IntListById;
                                                    cStrings.Clear();
                                                }
                                            }
                                        }
                                        break;

                                    // Spent stack items are each wrapped in a fresh InvenItemInfo
                                    // and decreased through DecreaseInvenStackItem. Each one is
                                    // also dropped from the jewel list, with a menu refresh every
                                    // time one is found there.
                                    case A2C_ITEM_SUPER_ENCHANT_BULK_SUCCESS_VALUE:
                                        {
                                            if (cItems == null)
                                            {
                                                cItems = new List<Item>();
                                            }

                                            // Json 데이터중 해당 키값의 데이터 가져오기
                                            cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                            if (cItems == null)
                                            {
                                                break;
                                            }

                                            if (cItems.Count <= 0)
                                            {
                                                break;
                                            }

                                            foreach (var item in cItems)
                                            {
                                                cInfo = new InvenItemInfo();
                                                cInfo.cItem = item;

                                                cInvenItemManager.DecreaseInvenStackItem(ref cInfo);

                                                if (cUserInfo.m_Identified_Jewel_List.Contains(cInfo.m_lSequence))
                                                {
                                                    cUserInfo.m_Identified_Jewel_List.Remove(cInfo.m_lSequence);

                                                    UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, (cUserInfo.m_Identified_Jewel_List.Count > 0));
                                                }
                                            }

                                            cItems.Clear();
                                        }
                                        break;

                                    // Only the first entry of the created-item list is used. It
                                    // becomes both cInfo and cItem for the finishing switch, and
                                    // is registered in the collection book, given its state and
                                    // stored by its sequence.
                                    case A2C_ITEM_GET:
                                        {
                                            // 저장 공간 확보
                                            if (cItems == null)
                                                cItems = new List<Item>();

                                            // Json 데이터중 해당 키값의 데이터 가져오기
                                            cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                            if (cItems == null)
                                                break;

                                            if (cItems.Count <= 0)
                                                break;

                                            // 오브젝트 생성.
                                            cInfo = new InvenItemInfo();
                                            // 해당 아이템 정보를 임시폴더에 넣기,
                                            cInfo.cItem = cItems[0];
                                            cItem = cItems[0];

                                            if (cInfo.cItem != null)
                                            {
                                                CollectionBookManager.getInstance().AddBook(cInfo.cItem);

                                                cInfo.SetItemState();

                                                cInvenItemManager.setValue(cInfo.m_lSequence, cInfo);

                                                // lSequence is set here so the finishing switch
                                                // finds the created item. This overrides a
                                                // PARAM_SEQUENCE value enumerated earlier.
                                                lSequence = cInfo.m_lSequence;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;

                        // The compose-removal reply carries gold, the result UID, the updated item
                        // and the sequences to delete. The locked-item key is matched but ignored.
                        case C2S_ITEM_COMPOSE_REMOVE_REQ:
                            {
                                switch (strKey)
                                {
                                    case A2C_USER_GOLD:
                                        cUserInfo.m_cAccountInfo.gold = int.Parse(strValue);
                                        UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_GOLD);
                                        break;

                                    case A2C_ITEM_UID:
                                        nUID = int.Parse(strValue);
                                        break;

                                    case A2C_ITEM_SUPER_LEVEL_INFO:
                                        {
                                            // Stores a fresh wrapper for the returned item with
                                            // setValue under its sequence. When the item is
                                            // equipment whose hero is found in InvenHeroManager,
                                            // that hero's slot is pointed at it.
                                            cInfo = new InvenItemInfo();

                                            // 해당 아이템 정보를 임시폴더에 넣기,
                                            cItem = PacketStructures.getObjectType<Item>(ref objValue);
                                            cInfo.cItem = cItem;

                                            if (cInfo.cItem != null)
                                            {
                                                // 도감에 등록
                                                CollectionBookManager.getInstance().AddBook(cInfo.cItem);

                                                // 해당아이템의 HeroInfo 갱신
                                                cInfo.SetItemState();

                                                // 현재 인벤토리에 등록된 아이템 업데이트
                                                cInvenItemManager.setValue(cInfo.m_lSequence, cInfo);

                                                if (cItem != null)
                                                {
                                                    if (cInfo.IsEquipment())
                                                    {
                                                        InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(cItem.characterCode);
                                                        if (cHeroInfo != null)
                                                        {
                                                            EquipmentInfo cEquipItem = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(cItem.code);
                                                            if (cEquipItem != null)
                                                            {
                                                                cHeroInfo.setEquipItem(cEquipItem.m_eEquipType, cItem.sequence);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    // The value is a sequence. It is dropped from
                                    // m_Identified_Inven_List, with a menu refresh, when present,
                                    // and is then removed from the inventory either way.
                                    case A2C_ITEM_SUPER_LEVEL_UNLOCKED_ITEM:
                                        if (cUserInfo.m_Identified_Inven_List.Contains(long.Parse(strValue)))
                                        {
                                            cUserInfo.m_Identified_Inven_List.Remove(long.Parse(strValue));

                                            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, (cUserInfo.m_Identified_Inven_List.Count > 0));
                                        }
                                        cInvenItemManager.removeValue(long.Parse(strValue));
                                        break;

                                    case A2C_ITEM_SUPER_LEVEL_LOCKED_ITEM:
                                        break;
                                }
                            }
                            break;

                        case C2S_ITEM_BLOCK_MEDAL_COMPOSE_REQ:
                            // This packet has no key test. Each key other than the result and
                            // message keys has its value parsed as an int and written to the
                            // account cash.
                            cUserInfo.m_cAccountInfo.cash = int.Parse(strValue);
                            break;

                        // 보석
                        case C2S_ITEM_COMPOSE_JEWEL_REQ:
                            {
                                // The jewel compose reply carries cash, gold, the result UID and
                                // sequence, consumed items, spent stack items and created items.
                                // The top bar is redrawn later, by the finishing switch.
                                switch (strKey)
                                {
                                    case A2C_USER_CASH:
                                        cUserInfo.m_cAccountInfo.cash = int.Parse(strValue);
                                        break;

                                    case A2C_USER_GOLD:
                                        cUserInfo.m_cAccountInfo.gold = int.Parse(strValue);
                                        break;

                                    case A2C_ITEM_UID:
                                        nUID = int.Parse(strValue);
                                        break;

                                    case PARAM_SEQUENCE:
                                        lSequence = long.Parse(strValue);
                                        break;

                                    case A2C_ITEM_SUPER_ENCHANT_BULK_LIST:
                                        {
                                            List<string> cStrings = PacketStructures.getObjectStringList(ref objValue);

                                            if (cStrings == null)
                                                break;

                                            if (cStrings.Count <= 0)
                                                break;

                                            // Each consumed sequence is removed from the inventory
                                            // and, when present, from the jewel list, with the
                                            // jewel menu button refreshed after each one found.
                                            foreach (string send in cStrings)
                                            {
                                                if (send == null)
                                                    continue;

                                                cInvenItemManager.removeValue(long.Parse(send));

                                                if (cUserInfo.m_Identified_Jewel_List.Contains(long.Parse(send)))
                                                {
                                                    cUserInfo.m_Identified_Jewel_List.Remove(long.Parse(send));

                                                    UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, (cUserInfo.m_Identified_Jewel_List.Count > 0));
                                                }
                                            }

                                            cStrings.Clear();

                                            cStrings = StringListHolder.Items;
                                        }
                                        break;

                                    case A2C_ITEM_SUPER_ENCHANT_BULK_SUCCESS_VALUE:
                                        {
                                            // isChange defers the menu refresh until after the
                                            // loop, so it runs at most once for the whole list.
                                            bool isChange = false;

                                            if (cItems == null)
                                            {
                                                cItems = new List<Item>();
                                            }

                                            cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                            if (cItems == null)
                                            {
                                                break;
                                            }

                                            if (cItems.Count <= 0)
                                            {
                                                break;
                                            }

                                            foreach (var item in cItems)
                                            {
                                                cInfo = new InvenItemInfo();
                                                cInfo.cItem = item;

                                                cInvenItemManager.DecreaseInvenStackItem(ref cInfo);

                                                // This check uses the item's own sequence from the
                                                // reply.
                                                if (cUserInfo.m_Identified_Jewel_List.Contains(item.sequence))
                                                {
                                                    cUserInfo.m_Identified_Jewel_List.Remove(item.sequence);

                                                    isChange = true;
                                                }
                                            }

                                            if (isChange)
                                            {
                                                UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, (cUserInfo.m_Identified_Jewel_List.Count > 0));
                                            }

                                            cItems.Clear();
                                            cItems = ItemListHolder.ItemList;
                                        }
                                        break;

                                    // All created items go into the inventory and the collection
                                    // book, one call each for the whole list, and cItems is then
                                    // cleared.
                                    case A2C_ITEM_GET:
                                        {
                                            // 저장 공간 확보
                                            if (cItems == null)
                                                cItems = new List<Item>();

                                            // Json 데이터중 해당 키값의 데이터 가져오기
                                            cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                            if (cItems == null)
                                                break;

                                            if (cItems.Count <= 0)
                                                break;

                                            // 리스트 정보 넣어주고 도감에 등록
                                            cInvenItemManager.setItemList_FromServer(ref cItems);
                                            CollectionBookManager.getInstance().AddBookList(cItems);

                                            cItems.Clear();
                                            cItems = ItemListHolder.ItemList;
                                        }
                                        break;
                                }
                            }
                            break;

                        // 장비(옵션) 리롤
                        case C2S_ITEM_OPTION_RE_RAND_REQ:
                            {
                                switch (strKey)
                                {
                                    case A2C_COST_RESULT:
                                        // The cost result is applied to the gold display through
                                        // UpdateCost.
                                        UI_Manager.Instance.cTopBar.UpdateCost(true, COMMONTYPE.eCOSTTYPE.GOLD, int.Parse(strValue));
                                        break;

                                    case A2C_ITEM_ENCHANT_INVEN:
                                        {
                                            Item cResultItem = PacketStructures.getObjectType<Item>(ref objValue);

                                            if (cResultItem == null)
                                                break;

                                            // The returned item is stored on the entry found by
                                            // the a40 sequence this request sent. That value stays
                                            // in m_dicSendValues until the next sendPacket clears
                                            // it, and a request sent without a40 changes nothing
                                            // here.
                                            if (m_dicSendValues.ContainsKey("a40"))
                                            {
                                                long sequence = long.Parse(m_dicSendValues["a40"].ToString());
                                                cInfo = cInvenItemManager.getValueWithKey(sequence);

                                                if (cInfo == null)
                                                    break;

                                                cInfo.cItem = cResultItem;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;

                        // 장비(옵션) 잠금
                        case C2S_ITEM_OPTION_LOCK_SET_REQ:
                            {
                                // Follows the reroll pattern, but locates the item through the
                                // PARAM_ITEM_SEQUENCE value from the sent body.
                                if (strKey == A2C_ITEM_ENCHANT_INVEN)
                                {
                                    Item cResultItem = PacketStructures.getObjectType<Item>(ref objValue);

                                    if (cResultItem == null)
                                        break;

                                    if (m_dicSendValues.ContainsKey(PARAM_ITEM_SEQUENCE))
                                    {
                                        long sequence = long.Parse(m_dicSendValues[PARAM_ITEM_SEQUENCE].ToString());
                                        cInfo = cInvenItemManager.getValueWithKey(sequence);

                                        if (cInfo == null)
                                            break;

                                        cInfo.cItem = cResultItem;
                                    }
                                }
                            }
                            break;

                        // The bulk level-up reply uses a40 for the upgraded item,
                        // PARAM_TARGET_SEQUENCE for the consumed material, and two keys for the
                        // cost type and amount.
                        case C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ:
                            {
                                switch (strKey)
                                {
                                    case "a40":
                                        // The upgraded item is looked up by its own sequence and
                                        // stored on that entry. lSequence and nUID are captured so
                                        // the finishing switch can look it up again and report its
                                        // UID.
                                        cItem = PacketStructures.getObjectType<Item>(ref objValue);

                                        cInfo = cInvenItemManager.getValueWithKey(cItem.sequence);

                                        cInfo.cItem = cItem;

                                        // 새로 생김 표시
                                        cInfo.m_bNew = true;

                                        if (cInfo.cItem != null)
                                        {
                                            lSequence = cInfo.m_lSequence;
                                            nUID = cInfo.m_nUID;
                                        }
                                        break;

                                    case PARAM_TARGET_SEQUENCE:
                                        {
                                            Item muckUpItem = PacketStructures.getObjectType<Item>(ref objValue);
                                            if (muckUpItem == null)
                                                break;

                                            // A material whose count is 0 or below is removed
                                            // entirely. Any other count, for example 3, is passed
                                            // in a fresh wrapper to DecreaseInvenStackItem.
                                            if (muckUpItem.count <= 0)
                                            {
                                                cInvenItemManager.removeValue(muckUpItem.sequence);
                                            }
                                            else
                                            {
                                                cInfo = new InvenItemInfo();
                                                cInfo.cItem = muckUpItem;
                                                cInvenItemManager.DecreaseInvenStackItem(ref cInfo);
                                            }

                                            // The spent material is also dropped from its
                                            // identified list, with a menu refresh only when it
                                            // was present.
                                            switch ((ITEMTYPE.eBASE)muckUpItem.type)
                                            {
                                                case ITEMTYPE.eBASE.EQUIPMENT:
                                                case ITEMTYPE.eBASE.MEDAL:
                                                case ITEMTYPE.eBASE.EPIC_SWORD:
                                                    if (cUserInfo.m_Identified_Inven_List.Contains(muckUpItem.sequence))
                                                    {
                                                        cUserInfo.m_Identified_Inven_List.Remove(muckUpItem.sequence);
                                                        UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, (cUserInfo.m_Identified_Inven_List.Count > 0));
                                                    }
                                                    break;

                                                case ITEMTYPE.eBASE.JEWELRY:
                                                case ITEMTYPE.eBASE.GEMSTONE:
                                                    if (cUserInfo.m_Identified_Jewel_List.Contains(muckUpItem.sequence))
                                                    {
                                                        cUserInfo.m_Identified_Jewel_List.Remove(muckUpItem.sequence);
                                                        UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, (cUserInfo.m_Identified_Jewel_List.Count > 0));
                                                    }
                                                    break;
                                            }
                                        }
                                        break;

                                    case A2C_COMMON_COST_TYPE:
                                        eCostType = (COMMONTYPE.eCOSTTYPE)(int.Parse(strValue));
                                        break;

                                    // The cost amount for this packet comes from A2C_COMMON_COST_T
                                    // rather than A2C_COMMON_COST_VALUE.
                                    case A2C_COMMON_COST_T:
                                        nCost = int.Parse(strValue);
                                        break;
                                }
                            }
                            break;

                        // The decompose reply uses the same item and cost handling as bulk
                        // level-up, without setting m_bNew here; the shared finish sets it.
                        case C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ:
                            {
                                switch (strKey)
                                {
                                    case "a40":
                                        cItem = PacketStructures.getObjectType<Item>(ref objValue);

                                        cInfo = cInvenItemManager.getValueWithKey(cItem.sequence);

                                        cInfo.cItem = cItem;

                                        if (cInfo.cItem != null)
                                        {
                                            lSequence = cInfo.m_lSequence;
                                            nUID = cInfo.m_nUID;
                                        }
                                        break;

                                    case A2C_COMMON_COST_TYPE:
                                        eCostType = (COMMONTYPE.eCOSTTYPE)(int.Parse(strValue));
                                        break;

                                    case A2C_COMMON_COST_T:
                                        nCost = int.Parse(strValue);
                                        break;
                                }
                            }
                            break;

                        // The returned item is stored on its inventory entry, and the cash value
                        // is kept in nCost, which the finishing switch shows as a cash cost.
                        case C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ:
                            {
                                switch (strKey)
                                {
                                    case A2C_ITEM_ENCHANT_INVEN:
                                        cItem = PacketStructures.getObjectType<Item>(ref objValue);

                                        cInfo = cInvenItemManager.getValueWithKey(cItem.sequence);

                                        cInfo.cItem = cItem;
                                        break;

                                    case A2C_USER_CASH:
                                        nCost = int.Parse(strValue);
                                        break;
                                }
                            }
                            break;

                        case C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ:
                            {
                                // This case has no key test either. Every key other than the
                                // result and message keys is converted to AccountInfo and applied,
                                // and then the whole top bar is redrawn.
                                AccountInfo info = PacketStructures.getObjectType<AccountInfo>(ref objValue);

                                if (UserInfo.getInstance() != null)
                                {
                                    cUserInfo.setAccountInfo(info);
                                    cUserInfo.RefreshUI();
                                }
                                UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
                            }
                            break;

                        // Keys are ignored. The reply finishes through the generic success call at
                        // the end.
                        case C2S_SUPER_COIN_PLATE_REQ:
                            break;

                        // The level-up reply carries account info, the updated item, consumed
                        // sequences and new counts for held items.
                        case C2S_ITEM_SUPER_LEVELUP_REQ:
                            {
                                switch (strKey)
                                {
                                    case A2C_USER_INFO:
                                        {
                                            // The account info is applied to the user and the UI
                                            // is refreshed.
                                            AccountInfo info = PacketStructures.getObjectType<AccountInfo>(ref objValue);

                                            if (UserInfo.getInstance() != null)
                                            {
                                                cUserInfo.setAccountInfo(info);
                                                cUserInfo.RefreshUI();
                                            }
                                        }
                                        break;

                                    case "a40":
                                        {
                                            // A missing or unknown item is skipped. Otherwise the
                                            // stored item is replaced, and its entry becomes the
                                            // cInfo passed to the success coroutine.
                                            Item cUpdateItem = PacketStructures.getObjectType<Item>(ref objValue);

                                            if (cUpdateItem == null)
                                                break;

                                            cInfo = cInvenItemManager.getValueWithKey(cUpdateItem.sequence);

                                            if (cInfo == null)
                                                break;

                                            cInfo.cItem = cUpdateItem;
                                        }
                                        break;

                                    case A2C_ITEM_LIST:
                                        {
                                            List<string> cStrings = PacketStructures.getObjectStringList(ref objValue);

                                            if (cStrings == null)
                                                break;

                                            if (cStrings.Count <= 0)
                                                break;

                                            foreach (string send in cStrings)
                                            {
                                                if (send == null)
                                                    continue;

                                                // Each non-null string must parse as a long and
                                                // names an inventory entry to remove.
                                                cInvenItemManager.removeValue(long.Parse(send));
                                            }

                                            cStrings.Clear();
                                        }
                                        break;

                                    // Only the counts of items already in the inventory are
                                    // updated. A returned entry with count 4 sets the stored
                                    // item's count to 4, and sequences not held locally are
                                    // skipped.
                                    case A2C_ITEM_COLLECTION_LIST:
                                        // Json 데이터중 해당 키값의 데이터 가져오기
                                        cItems = PacketStructures.getObjectListType<Item>(ref objValue);

                                        if (cItems == null)
                                            break;

                                        if (cItems.Count <= 0)
                                            break;

                                        // 수량 갱신
                                        for (int i = 0; i < cItems.Count; i++)
                                        {
                                            cInfo = cInvenItemManager.getValueWithKey(cItems[i].sequence);
                                            if (cInfo == null)
                                                continue;

                                            cInfo.cItem.count = cItems[i].count;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }

                // The finishing step is chosen by packet name. Cases that end with yield break
                // start their own success coroutine. The jewel case and an equip reply missing its
                // sent lists break out to the generic success call below, as do packets with no
                // case here.
                switch (m_strPacketName)
                {
                    // 아이템(장비) 슬롯 확장 패킷
                    case C2S_ITEM_INVEN_SLOT_INC_REQ:
                        {
                            // Passes the item list that the key loop deserialized last.
                            StartCoroutine(StartSuccessFunc(cItems));
                            m_strPacketURL = string.Empty;
                            yield break;
                        }

                    // 아이템 강화
                    case C2S_ITEM_ENCHANT_REQ:
                        {
                            // Uses the cost type and amount gathered from the reply, which default
                            // to UNKNOWN and 0.
                            UI_Manager.Instance.cTopBar.UpdateCost(true, eCostType, nCost);

                            // Achievement counters advance for any enchanted item that is not
                            // ACTIVE. The guide update then depends on whether the item is
                            // equipment, SKILLARMOR or an epic sword.
                            if (cInfo.cItem.type != (int)ITEMTYPE.eBASE.ACTIVE)
                            {
                                ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ENCHANT, (int)DAILY_MISSION_TYPE.DMT_COUNT_ENCHANT_EQUIP, 1);
                                ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_ENCHANT, (int)DAILY_MISSION_TYPE.DMT_COUNT_ENCHANT_EQUIP, 1);
                                ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.COUNT_ENCHANT, (int)DAILY_MISSION_TYPE.DMT_COUNT_ENCHANT_EQUIP, 1);
                                ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

                                if (cInfo.cItem.type == (int)ITEMTYPE.eBASE.EQUIPMENT)
                                {
                                    ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.WEAPON_AND_ARMOR, AchievementGuideInfo.eActionType.ENCHANT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                }
                                else if (cInfo.cItem.type == (int)ITEMTYPE.eBASE.SKILLARMOR)
                                {
                                    ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILLARMOR, AchievementGuideInfo.eActionType.ENCHANT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                }
                                else if (cInfo.cItem.type == (int)ITEMTYPE.eBASE.EPIC_SWORD)
                                {
                                    ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.SMITHY_EPICSWORD_ALL, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.ENCHANT_COUNT, 1, AchievementGuideInfo.eGradeType.NO_MATTER);
                                }
                            }

                            // nLevel comes from A2C_ITEM_LVL and is 0 when the reply had no such
                            // key.
                            StartCoroutine(StartSuccessFunc(cInfo, nLevel));
                            m_strPacketURL = string.Empty;

                            yield break;
                        }

                    // 아이템 강화 대량
                    case C2S_ITEM_ENCHANT_BULK_REQ:
                        {
                            UI_Manager.Instance.cTopBar.UpdateCost(true, eCostType, nCost);

                            // The item is found again through the a40 sequence sent with the
                            // request. When it is missing or ACTIVE, no per-type counter is added.
                            if (m_dicSendValues.ContainsKey("a40"))
                            {
                                long sequence = long.Parse(m_dicSendValues["a40"].ToString());
                                InvenItemInfo cBulkInfo = cInvenItemManager.getValueWithKey(sequence);

                                if (cBulkInfo != null)
                                {
                                    if (cBulkInfo.cItem.type != (int)ITEMTYPE.eBASE.ACTIVE)
                                    {
                                        ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_UPGRADE, (int)DAILY_MISSION_TYPE.DMT_COUNT_LEVELUP_EQUIP, 1);
                                        if (cBulkInfo.cItem.type == (int)ITEMTYPE.eBASE.EQUIPMENT)
                                        {
                                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.WEAPON_AND_ARMOR, AchievementGuideInfo.eActionType.UPGRADE_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                        }
                                        else if (cBulkInfo.cItem.type == (int)ITEMTYPE.eBASE.SKILLARMOR)
                                        {
                                            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_UPGRADE, (int)DAILY_MISSION_TYPE.DMT_COUNT_LEVELUP_SKILLARMOR, 1);
                                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILLARMOR, AchievementGuideInfo.eActionType.UPGRADE_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                        }
                                        else if (cBulkInfo.cItem.type == (int)ITEMTYPE.eBASE.EPIC_SWORD)
                                        {
                                            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_UPGRADE, (int)DAILY_MISSION_TYPE.DMT_COUNT_LEVELUP_EPICSWORD, 1);
                                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.SMITHY_EPICSWORD_ALL, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.UPGRADE_COUNT, 1, AchievementGuideInfo.eGradeType.NO_MATTER);
                                        }
                                    }
                                }
                            }

                            // Runs whether or not any counter was added above.
                            ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

                            // cInfo is the entry the key loop assigned last, or the holder value
                            // when none was assigned.
                            StartCoroutine(StartSuccessFunc(cInfo));
                            m_strPacketURL = string.Empty;

                            yield break;
                        }

                    // 흑철
                    case C2S_ITEM_COMPOSE_REQ:
                        {
                            // Cash and gold are redrawn from the account values the key loop
                            // wrote.
                            UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_CASH);
                            UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_GOLD);

                            // lSequence, from PARAM_SEQUENCE or from the created item, picks the
                            // compose result.
                            InvenItemInfo infoPacket = cInvenItemManager.getValueWithKey(lSequence);

                            if (infoPacket != null)
                            {
                                if (infoPacket.cItem.type == (int)ITEMTYPE.eBASE.EPIC_SWORD)
                                {
                                    ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_CRAFT, (int)DAILY_MISSION_TYPE.DMT_COUNT_CRAFT_EPICSWORD, 1);
                                    ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

                                    // itemcode ex)
                                    int craftCount = infoPacket.cItem.code % 10000; // 0010 0002
                                    // craftCount is the thousands digit of the code's last four
                                    // digits. Code 123045 gives 123045 % 10000 = 3045 and then
                                    // 3045 / 1000 = 3.
                                    craftCount = craftCount / 1000;                 // 0010

                                    // The digit selects one of three guide contents. Any other
                                    // digit only logs an error.
                                    if (craftCount == (int)EPICSWORD_CRAFT_COUNT.SEC_CORSS)
                                    {
                                        // 조공
                                        ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.SMITHY_EPICSWORD_1, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.CRAFT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                    }
                                    else if (craftCount == (int)EPICSWORD_CRAFT_COUNT.FOURTH_CORSS)
                                    {
                                        // 사공
                                        ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.SMITHY_EPICSWORD_2, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.CRAFT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                    }
                                    else if (craftCount == (int)EPICSWORD_CRAFT_COUNT.SIXTH_CORSS)
                                    {
                                        // 육공
                                        ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.SMITHY_EPICSWORD_3, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.CRAFT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
                                    }
                                    else
                                    {
                                        Debug.LogError("(EP_ERROR > EC_SYSTEM_WARNING > ES_CHECK > Err_Message) Before Epic Code (Check CraftData) : " + infoPacket.cItem.code.ToString());
                                    }
                                }
                            }

                            // Unity runs a started coroutine up to its first yield before
                            // StartCoroutine returns, so the produce-screen and hero updates below
                            // happen after that first part of the success handler.
                            StartCoroutine(StartSuccessFunc(lSequence, isPremiumEnchant));
                            m_strPacketURL = string.Empty;

                            UIProduceRoot _ui = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);

                            // The screen is updated only when its instance differs from
                            // ObjectStore.Objects. Its previous result becomes the before-item,
                            // and the composed item becomes the new result.
                            if (_ui != ObjectStore.Objects)
                            {
                                _ui.m_cProduce.m_cBeforeItem = _ui.m_cProduce.m_cResultItem;
                                _ui.m_cProduce.m_cResultItem = infoPacket;
                                _ui.m_cProduce.m_nResultUID = nUID;
                            }

                            // Uses cItem and cInfo as the key loop left them, which is the created
                            // item when A2C_ITEM_GET was present, and puts that item back into its
                            // hero's slot when it is equipment.
                            if (cItem != null)
                            {
                                if (cInfo.IsEquipment())
                                {
                                    InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(cItem.characterCode);
                                    if (cHeroInfo != null)
                                    {
                                        EquipmentInfo cEquipItem = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(cItem.code);

                                        if (cEquipItem != null)
                                        {
                                            cHeroInfo.setEquipItem(cEquipItem.m_eEquipType, cItem.sequence);
                                        }
                                    }
                                }
                            }

                            // Marks the composed item new. It is added to the identified list only
                            // once, and new marks for its type are refreshed only when it was
                            // added.
                            infoPacket.m_bNew = true;

                            if (!cUserInfo.m_Identified_Inven_List.Contains(infoPacket.m_lSequence))
                            {
                                cUserInfo.m_Identified_Inven_List.Add(infoPacket.m_lSequence);
                                cInvenItemManager.RefreshNewMarks((ITEMTYPE.eBASE)infoPacket.cItem.type);
                            }

                            yield break;
                        }

                    // 보석
                    case C2S_ITEM_COMPOSE_JEWEL_REQ:
                        {
                            // The jewel finish updates the screens but has no yield break. Its
                            // break leads to the generic step, which passes nUID to the success
                            // coroutine because the URL contains this path.
                            UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_CASH);
                            UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_GOLD);

                            InvenItemInfo infoPacket = cInvenItemManager.getValueWithKey(lSequence);

                            UIProduceRoot _ui = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE_JEWEL);

                            // Same rule as the compose finish: the previous result moves to the
                            // before-item only when the screen instance differs from
                            // ObjectStore.Objects.
                            if (_ui != ObjectStore.Objects)
                            {
                                _ui.m_cProduce.m_cBeforeItem = _ui.m_cProduce.m_cResultItem;
                                _ui.m_cProduce.m_cResultItem = infoPacket;
                                _ui.m_cProduce.m_nResultUID = nUID;
                            }

                            // The jewel management screen is refreshed when its instance differs
                            // from ObjectStore.Objects.
                            UIJewelManage _jweUI = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);

                            if (_jweUI != ObjectStore.Objects)
                            {
                                _jweUI.Refresh();
                            }

                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.NORMAL_JEWEL, AchievementGuideInfo.eActionType.ENCHANT_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);

                            break;
                        }

                    // 장비(옵션) 리롤
                    case C2S_ITEM_OPTION_RE_RAND_REQ:
                        {
                            // cInfo here is the entry that the A2C_ITEM_ENCHANT_INVEN handler
                            // located through a40, when that key was present.
                            StartCoroutine(StartSuccessFunc(cInfo));
                            m_strPacketURL = string.Empty;

                            yield break;
                        }

                    // 장비 장착
                    case C2S_ITEM_EQUIP_ON_REQ:
                        {
                            // Both lists sent under a11 and a12 must still be in m_dicSendValues.
                            // Otherwise no dedicated success call is made, and the reply ends in
                            // the generic step.
                            if (m_dicSendValues.ContainsKey("a11"))
                            {
                                if (m_dicSendValues.ContainsKey("a12"))
                                {
                                    List<long> loadList = m_dicSendValues["a11"] as List<long>;
                                    List<long> posList = m_dicSendValues["a12"] as List<long>;

                                    StartCoroutine(StartSuccessFunc(loadList, posList));
                                    m_strPacketURL = string.Empty;

                                    yield break;
                                }
                            }
                        }
                        break;

                    case C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ:
                    case C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ:
                        {
                            UI_Manager.Instance.cTopBar.UpdateCost(true, eCostType, nCost);

                            // lSequence was set by the a40 key handler, so this finds the item
                            // that handler stored.
                            InvenItemInfo cSelectionItem = cInvenItemManager.getValueWithKey(lSequence);
                            cSelectionItem.m_bNew = true;

                            // The item joins the identified list only once, and new marks for its
                            // type are refreshed only when it was added.
                            if (!cUserInfo.m_Identified_Inven_List.Contains(cSelectionItem.m_lSequence))
                            {
                                cUserInfo.m_Identified_Inven_List.Add(cSelectionItem.m_lSequence);
                                cInvenItemManager.RefreshNewMarks((ITEMTYPE.eBASE)cSelectionItem.cItem.type);
                            }

                            StartCoroutine(StartSuccessFunc(lSequence, isPremiumEnchant));
                            m_strPacketURL = string.Empty;

                            UIProduceRoot cSelectionUI = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);

                            // Unlike the compose finish, the previous result is not moved to the
                            // before-item. Only the result and its UID are replaced.
                            if (cSelectionUI != ObjectStore.Objects)
                            {
                                cSelectionUI.m_cProduce.m_cResultItem = cSelectionItem;
                                cSelectionUI.m_cProduce.m_nResultUID = nUID;
                            }

                            // cItem is the item from the a40 key, put back into its hero's slot
                            // when it is equipment.
                            if (cItem != null)
                            {
                                if (cSelectionItem.IsEquipment())
                                {
                                    InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(cItem.characterCode);
                                    if (cHeroInfo != null)
                                    {
                                        EquipmentInfo cEquipItem = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(cItem.code);

                                        if (cEquipItem != null)
                                        {
                                            cHeroInfo.setEquipItem(cEquipItem.m_eEquipType, cItem.sequence);
                                        }
                                    }
                                }
                            }

                            // Every reply of these two packets counts one polishing action.
                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.POLISHING_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);

                            yield break;
                        }

                    case C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ:
                        {
                            // nCost holds the cash value from the reply and is shown as a cash
                            // cost.
                            UI_Manager.Instance.cTopBar.UpdateCost(true, COMMONTYPE.eCOSTTYPE.CASH, nCost);
                            StartCoroutine(StartSuccessFunc(cInfo));
                            m_strPacketURL = string.Empty;

                            yield break;
                        }

                    case C2S_ITEM_SUPER_LEVELUP_REQ:
                        {
                            // Each reply adds one skill-level-up counter and one guide step.
                            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_SKILLUP, 0, 1);
                            ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

                            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILL_OF_SKILLARMOR, AchievementGuideInfo.eActionType.SKILL_LEVEL_UP_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);

                            StartCoroutine(StartSuccessFunc(cInfo));
                            m_strPacketURL = string.Empty;

                            yield break;
                        }
                }

                // Reached after the key loop by packets without a dedicated finish, and by the
                // jewel and incomplete equip replies. Success fires only when the result key was
                // 0.
                if (nSvrRes == 0)
                {
                    // The jewel compose call receives the result UID. Every other call gets the
                    // parameterless success coroutine.
                    if (m_strPacketURL.Contains(C2S_ITEM_COMPOSE_JEWEL_REQ))
                    {
                        // 성공시 보상 연출 없이 받아야되는 패킷이라 임시로 처리.
                        StartCoroutine(StartSuccessFunc(nUID));
                    }
                    else
                    {
                        Coroutine cCor = StartCoroutine(StartSuccessFunc());
                    }
                }

                m_strPacketURL = string.Empty;
                yield break;
            }
        }

        // Reached only when the reply text is null or empty, because every path inside the block
        // above ends with yield break.
        Coroutine cFailCor = StartCoroutine(StartFailFunc());
        m_strPacketURL = string.Empty;
    }
}
