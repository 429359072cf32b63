/*
 * Turns a server reply, given as a dictionary from field name to object, into typed fields on
 * three record classes: employment entries, friends and friend requests. Each class keeps a static
 * table from field name to a small index and switches on that index to parse and assign one field.
 * Entries with a null or empty key or value are skipped, as are names missing from the table.
 * strKey and strValue are inherited scratch fields that every loop pass overwrites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Employed : StructureBase
{
    public string employedCn;			// 고용 번호
    public int remainSec;				// 남은 시간(sec)

    /// <summary>
    /// Name-to-index table for Set; a reply key must match exactly (case-sensitive) or the entry is
    /// ignored.
    /// </summary>
    private static readonly Dictionary<string, int> EnumMap = new Dictionary<string, int>()
    {
        { "employedCn",     0},	
        { "remainSec",      1},		
    };

    public Employed()
    {

    }

    public override void Set(ref Dictionary<string, object> _dic)
    {
        // Fields are applied one by one in dictionary order, so keys the reply omits leave their
        // fields unchanged.
        foreach (var item in _dic)
        {
            strKey = string.Empty;
            strValue = string.Empty;

            // A null value is skipped before ToString is called on it.
            if (item.Key == null || item.Value == null)
                continue;

            strKey = item.Key;
            strValue = item.Value.ToString();

            if (strKey == null || strKey.Length == 0)
                continue;

            // An empty value is skipped here, so a numeric field is never parsed from an empty
            // string.
            if (strValue == null || strValue.Length == 0)
                continue;

            int index;
            if (EnumMap.TryGetValue(strKey, out index))
            {
                switch (index)
                {
                    case 0: employedCn = strValue.Trim(); break;
                    // int.Parse throws on non-numeric text or a value outside the int range, which
                    // ends the loop with only some fields assigned.
                    case 1: remainSec = int.Parse(strValue); break;
                }
            }
        }
    }
}

/// <summary>
/// GMC2 친구정보
/// </summary>
public class Friend : FriendBase
{
    public long friendSeq;		//친구 관계일련번호
    /// <summary>
    /// Values follow the Korean comment above, for example 1 for a friend request.
    /// </summary>
    public int type;				//친구 타입 {0 : 새로 받은 선물 , 1 : 친구 요청 , 2:  친구신청 못받은 친구 , 3 : 친구 신청 거절 , 4 : 쪽지 읽은 친구}
    public Friend()
    {

    }

    private static readonly Dictionary<string, int> EnumMap = new Dictionary<string, int>()
    {
        { "friendSeq",		0}, 
        { "cn",				1},	
        { "nickName",		2},
        { "gameDB",			3},
        { "type",			4},		
        { "date",			5},		
        { "level",			6},
        { "exp",			7},
        { "lastDate",		8},
        { "representChar",	9},
        { "representAvatar",10},
    };

    /// <summary>
    /// Fills friendSeq and type here, and the shared profile fields (cn, nickName, level and
    /// others) inherited from FriendBase.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (var item in _dic)
        {
            strKey = string.Empty;
            strValue = string.Empty;

            if (item.Key == null || item.Value == null)
                continue;

            strKey = item.Key;
            strValue = item.Value.ToString();

            if (strKey == null || strKey.Length == 0)
                continue;

            if (strValue == null || strValue.Length == 0)
                continue;

            int index;
            if (EnumMap.TryGetValue(strKey, out index))
            {
                switch (index)
                {
                    case 0: friendSeq = long.Parse(strValue); break;
                    // Unlike FriendRequest, cn is stored without trimming surrounding whitespace.
                    case 1: cn = strValue; break;
                    case 2: nickName = strValue; break;
                    case 3: gameDB = int.Parse(strValue); break;
                    case 4: type = int.Parse(strValue); break;
                    // date, exp and lastDate are parsed as long; level, gameDB and the represent
                    // fields are parsed as int.
                    case 5: date = long.Parse(strValue); break;
                    case 6: level = int.Parse(strValue); break;
                    case 7: exp = long.Parse(strValue); break;
                    case 8: lastDate = long.Parse(strValue); break;
                    case 9: representChar = int.Parse(strValue); break;
                    case 10: representAvatar = int.Parse(strValue); break;

                }
            }
        }
    }
}

/// <summary>
/// GMC2 친구 신청 정보
/// </summary>
public class FriendRequest : FriendBase
{
    public FriendRequest()
    {

    }

    /// <summary>
    /// Covers a subset of the Friend fields, without friendSeq, type, level, lastDate or
    /// representAvatar, and with different indices.
    /// </summary>
    private static readonly Dictionary<string, int> EnumMap = new Dictionary<string, int>()
    {
        { "cn",				0},	
        { "nickName",		1},
        { "gameDB",			2},
        { "exp",			3},		
        { "representChar",	4},	
        { "date",			5},		
    };

    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (var item in _dic)
        {
            strKey = string.Empty;
            strValue = string.Empty;

            if (item.Key == null || item.Value == null)
                continue;

            strKey = item.Key;
            strValue = item.Value.ToString();

            if (strKey == null || strKey.Length == 0)
                continue;

            if (strValue == null || strValue.Length == 0)
                continue;

            int index;
            if (EnumMap.TryGetValue(strKey, out index))
            {
                switch (index)
                {
                    // cn is trimmed, so a value such as " 123 " is stored as "123".
                    case 0: cn = strValue.Trim(); break;
                    case 1: nickName = strValue; break;
                    case 2: gameDB = int.Parse(strValue); break;		
                    case 3: exp = long.Parse(strValue); break;		
                    case 4: representChar = int.Parse(strValue); break;	
                    case 5: date = long.Parse(strValue); break;		
                }
            }
        }
    }
}
