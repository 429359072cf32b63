  /*
   * Keeps the game's records as filled from server replies that arrive as string-keyed
   * dictionaries: items, decks, town buildings and products, achievements, friends, item
   * transforms, mail, shop purchases, user routing and timed events. Each class derives from
   * StructureBase and overrides Set, which walks the dictionary, skips pairs with a null key or
   * value or empty text, and routes the rest through a switch on the exact key. Keys not listed
   * are ignored. Numbers are parsed from text, so a malformed or out-of-range value throws and
   * leaves the fields written before it in place. ShopBuyData nests Item records, and Item and
   * EventGame keep some integers in lazily created TorraLorInt holders.
   */
  using UnityEngine;
using System;
using System.Collections.Generic;

using TORRALOR;


/**
* @brief   아이템
* @details 아이템 구조체
*/

[System.Serializable]
public class Item : StructureBase
{
    /// <summary>
    /// Code, type and count live in TorraLorInt holders that are created on first assignment. Until
    /// then each property reads as 0.
    /// </summary>
    public Item() { }

    /// <summary>
    /// Starts as an empty string rather than null, so it is never null unless assigned null. Set
    /// overwrites it with the raw text when the reply carries an "attribute" key.
    /// </summary>
    public string attribute = string.Empty;  // 특성
    public long sequence;                    // 고유번호
    public long userSeq;                     // 유저 시퀀스
    public int gameDb;                       // 게임 DB

    /// <summary>
    /// Reads through svCode: while the holder is still null the getter returns 0 instead of
    /// throwing, so a freshly built Item reports code 0.
    /// </summary>
    public int code
    {
        get
        {
            if (svCode != null)
                return svCode.get();
            else
                return 0;
        }
        // The first assignment creates the holder. Later assignments reuse it, so svCode keeps the
        // same instance once it exists.
        set
        {
            if (svCode == null)
                svCode = new TorraLorInt();
            svCode.set(value);
        }
    }

    public int type
    {
        get
        {
            if (svType != null)
                return svType.get();
            else
                return 0;
        }
        set
        {
            if (svType == null)
                svType = new TorraLorInt();
            svType.set(value);
        }
    }

    /// <summary>
    /// Stored as an int, but Set only ever supplies a short-parsed value, so counts that come from
    /// the server stay within -32768..32767.
    /// </summary>
    public int count
    {
        get
        {
            if (svCount != null)
                return svCount.get();
            else
                return 0;
        }
        set
        {
            if (svCount == null)
                svCount = new TorraLorInt();
            svCount.set(value);
        }
    }
    /// <summary>
    /// Public holders behind the code, type and count properties. Assigning null here makes the
    /// matching property read 0 again.
    /// </summary>
    public TorraLorInt svCode;        // 아이템, 의상코드
    public TorraLorInt svType;        // 아이템 타입
    public TorraLorInt svCount;       // 보유중인 갯수
    public int characterCode;       // 캐릭터 코드
    public int enchantExp;

    /// <summary>
    /// Fills the fields from one decoded record. Fields whose keys are absent keep their current
    /// values, so calling Set twice merges rather than resets.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            // The text fields are reset on every pass so that a value from an earlier pair cannot
            // leak into a pair that is skipped.
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                // The value goes through ToString, so numbers sent as numeric objects or as
                // strings are both handled by the Parse calls below.
                strValue = kvp.Value.ToString();
            }
            else
            {
                // A null key or value skips only this pair. The loop carries on with the rest of
                // the dictionary.
                continue;
            }

            // Empty text is treated like a missing value: the field keeps its old content instead
            // of failing in Parse.
            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "sequence":
                        sequence = long.Parse(strValue);
                        break;
                    case "userSeq":
                        userSeq = long.Parse(strValue);
                        break;
                    case "gameDb":
                        gameDb = int.Parse(strValue);
                        break;
                    case "code":
                        // Goes through the property, so this is the point where svCode gets
                        // created for an Item built from a reply.
                        code = int.Parse(strValue);
                        break;
                    case "type":
                        // Only the last two decimal digits are kept: "1203" gives 1203 % 100 = 3.
                        // A negative input keeps its sign under C#'s %, so "-107" gives -7. The
                        // short cast cannot overflow because the remainder is always between -99
                        // and 99.
                        type = (short)(int.Parse(strValue) % 100);
                        break;
                    case "count":
                        // short.Parse throws OverflowException above 32767, so a larger count
                        // aborts the whole Set call and leaves the remaining keys unread.
                        count = short.Parse(strValue);
                        break;
                    case "characterCode":
                        characterCode = int.Parse(strValue);
                        break;
                    case "enchantExp":
                        enchantExp = int.Parse(strValue);
                        break;

                    case "attribute":
                        // Kept exactly as received, with no trimming or parsing.
                        attribute = strValue;
                        break;
                }
            }
        }
    }
}

/**
* @brief   백업 된 덱 정보
* @details
*/

public class Deck : StructureBase
{
    /// <summary>
    /// The three deck slots are kept as raw text. They are copied verbatim with no numeric parsing,
    /// so any string value is accepted.
    /// </summary>
    public string deck_1;                // 캐릭터 코드
    public string deck_2;                // 캐릭터 코드
    public string deck_3;                // 캐릭터 코드

    /// <summary>
    /// Same walk as Item.Set. An absent or empty slot key leaves that slot as it was, which is null
    /// on a new Deck.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "deck_1":
                        deck_1 = strValue;
                        break;
                    case "deck_2":
                        deck_2 = strValue;
                        break;
                    case "deck_3":
                        deck_3 = strValue;
                        break;
                }
            }
        }
    }
}

/**
* @brief   건물 정보
* @details 유저가 가지고 있는 건물 정보
*/
public class PersonalTownBuilding : StructureBase
{
    /// <summary>
    /// Static, so they are shared by every building instance. No code shown here assigns them, and
    /// GetRewardEnable does not read them.
    /// </summary>
    public static int kDISABLE;                       // 보상 받기 불가능
    public static int kENABLE;                        // 보상 받기 가능

    public PersonalTownBuilding() { }

    public int buildingId;                  // 건물 아이디
    public int level;                       // 건물 레벨
    /// <summary>
    /// Read by GetRewardEnable, where only the value 1 counts as claimable.
    /// </summary>
    public int getEnable;                   // 보상 받을 수 있는지 여부

    /// <summary>
    /// Only buildingId, level and getEnable are read. Each is parsed as int, so a non-numeric value
    /// throws.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "buildingId":
                        buildingId = int.Parse(strValue);
                        break;
                    case "level":
                        level = int.Parse(strValue);
                        break;
                    case "getEnable":
                        getEnable = int.Parse(strValue);
                        break;  
                }
            }
        }       
    }

    /// <summary>
    /// True only for exactly 1. Zero, 2, negative values and the default of an unset field all
    /// return false.
    /// </summary>
    public bool GetRewardEnable()
    {
        return getEnable == 1;
    }
}

/**
* @brief   타운에서 얻을 수 있는 아이템
* @details
*/

public class ProductGetObject : StructureBase
{
    public ProductGetObject() { }

    public int type;                        // 종류
    public int count;                       // 개수

    /// <summary>
    /// Maps the "type" and "count" keys onto the two fields. Any other key in the reward record is
    /// ignored.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "type":
                        type = int.Parse(strValue);
                        break;
                    case "count":
                        count = int.Parse(strValue);
                        break;
                }
            }
        }        
    }
}

/**
* @brief   업적을 담는 구조체
* @details
*/

public class Achieve : StructureBase
{
    public Achieve() { }

    // Achievement requests (paths under Settings.GAME_SERVER_URL) and their keys.
    public const string PACKET_ACHIEVE_LIST = "game/achievement/list";
    /// <summary>
    /// These paths are fixed strings. Nothing in this class sends them; Set only parses achievement
    /// rows.
    /// </summary>
    public const string PACKET_ACHIEVE_INCREASE = "game/achievement/increase";
    public const string PACKET_ACHIEVE_COMPLETE = "game/achievement/complete";
    public const string PACKET_ACHIEVE_REWARD = "game/achievement/reward/receive";

    /// <summary>
    /// Field names as strings, kept alongside the request paths.
    /// </summary>
    public const string KEY_TYPE = "type";
    public const string KEY_CODE = "code";
    public const string KEY_DATA = "data";
    public const string KEY_PROGRESS = "progress";

    public int achieveId;                   // 업적 아이디
    public int myConditionCount;            // 달성한 횟수
    public int status;                      // 업적 달성 상태
    /// <summary>
    /// A long parsed from the reply's text. Set applies no unit or time-zone conversion.
    /// </summary>
    public long lastUpdate;                 // 마지막 업데이트 날짜

    /// <summary>
    /// Parses the four achievement fields. A row missing "status" keeps the previous status, or 0
    /// on a new object.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "achieveId":
                        achieveId = int.Parse(strValue);
                        break;
                    case "myConditionCount":
                        myConditionCount = int.Parse(strValue);
                        break;
                    case "status":
                        status = int.Parse(strValue);
                        break;
                    case "lastUpdate":
                        lastUpdate = long.Parse(strValue);
                        break;
                }
            }
        }
    }
}

/**
* @brief   친구 정보
* @details
*/

public class FriendBase : StructureBase
{
    public FriendBase() { }

    public string cn;                  // 국가번호
    public string nickName;            // 닉네임
    public int gameDB;                 // 고유번호
    public int level;                  // 레벨
    public long exp;                   // 경험치
    public long date;                  // 친구 등록된 날짜
    public long lastDate;              // 마지막 로그인 날짜
    public int representChar;          // 대표 캐릭터
    public int representAvatar;        // 대표 아바타

    /// <summary>
    /// No keys of its own are handled here: the whole dictionary is passed on to StructureBase.Set,
    /// and the fields above are filled only by whatever that method does.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        base.Set(ref _dic);
    }
}

/**
* @brief   아이템 변질 정보
* @details 아이템 변질에 필요한 재료 정보
*/

public class ItemTransform : StructureBase
{
    public ItemTransform() { }

    /// <summary>
    /// Parsed with short.Parse, so values outside -32768..32767 throw instead of being truncated.
    /// </summary>
    public short type;                 // 재료 아이템
    public int attachedUID;            // 애착 UID
    public int value;                  // 부속 자리

    /// <summary>
    /// Reads the three transform fields. An unknown key is skipped without error.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "type":
                        type = short.Parse(strValue);
                        break;
                    case "attachedUID":
                        attachedUID = int.Parse(strValue);
                        break;
                    case "value":
                        value = int.Parse(strValue);
                        break;
                }
            }
        }
    }
}

/**
* @brief   우편 정보
* @details
*/

public class Mail : StructureBase
{
    public Mail() { }

	public long mailSequence;              // 고유번호
    public long fromUserSeq;               // 보내는 이 시퀀스
    public int fromGameDb;                 // 보내는 이 DB
    public string fromNickName;            // 보내는 이 닉네임
    public long fromExp;                   // 보내는 이 경험치
    public int fromRepresentChar;          // 보내는 이 대표 캐릭터
    public long toUserSeq;                 // 받는 이 시퀀스
    public int toUserDb;                   // 받는 이 DB
    public string mailTitle;               // 우편 제목
    public string mailContents;            // 우편 본문
    public int status;                     // 상태
    public int attachedType;               // 첨부타입
    /// <summary>
    /// Which kind of thing this code names depends on attachedType. Set stores both without
    /// checking them against each other.
    /// </summary>
    public int code;                       // 아이템 코드, 캐릭터 코드, 이모티콘
    public int count;                      // 아이템 개수
    public long sendDate;                  // 보낸 날짜
    /// <summary>
    /// Parsed as long from the reply's text, in whatever unit the server uses.
    /// </summary>
    public long deleteDate;                // 삭제 될 날짜

    /// <summary>
    /// Copies every mail field by exact key name. String fields such as the title and body are
    /// stored untrimmed, unlike RouteDB.cn.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "mailSequence":
                        mailSequence = long.Parse(strValue);
                        break;
                    case "fromUserSeq":
                        fromUserSeq = long.Parse(strValue);
                        break;
                    case "fromGameDb":
                        fromGameDb = int.Parse(strValue);
                        break;
                    case "fromNickName":
                        fromNickName = strValue;
                        break;
                    case "fromExp":
                        fromExp = long.Parse(strValue);
                        break;
                    case "fromRepresentChar":
                        fromRepresentChar = int.Parse(strValue);
                        break;
                    case "toUserSeq":
                        toUserSeq = long.Parse(strValue);
                        break;
                    case "toUserDb":
                        toUserDb = int.Parse(strValue);
                        break;
                    case "mailTitle":
                        mailTitle = strValue;
                        break;
                    case "mailContents":
                        mailContents = strValue;
                        break;
                    case "status":
                        status = int.Parse(strValue);
                        break;
                    case "attachedType":
                        attachedType = int.Parse(strValue);
                        break;
                    case "code":
                        code = int.Parse(strValue);
                        break;
                    case "count":
                        count = int.Parse(strValue);
                        break;
                    case "sendDate":
                        sendDate = long.Parse(strValue);
                        break;
                    case "deleteDate":
                        deleteDate = long.Parse(strValue);
                        break;
                }
            }
        }
    }
}

/**
* @brief   경매장 아이템 구매 정보
* @details
*/

public class ShopBuyData : StructureBase
{
    public ShopBuyData() { }

    /// <summary>
    /// Stored as given. Set does not check it against the listed range, so other numbers are kept
    /// as they are.
    /// </summary>
    public int type;                        // 타입( 1 = 아이템, 2 = 의상, 3 = 이모티콘, 4 = 화폐 )
    public int code;                        // 코드
    public int count;                       // 개수
    public List<Item> items;                // 아이템 특성

    /// <summary>
    /// Reads one purchase result. The nested "items" entry is parsed into Item records, while type,
    /// code and count are plain ints.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "type":
                        type = int.Parse(strValue);
                        break;
                    case "code":
                        code = int.Parse(strValue);
                        break;
                    case "count":
                        count = int.Parse(strValue);
                        break;
                    case "items":
                        // The original object is used rather than strValue, because the list
                        // helper needs the decoded structure and not its text. It is copied into a
                        // local because ref needs a variable.
                        object mObjList = kvp.Value;
                        // Each element becomes an Item filled by Item.Set, so the rules there
                        // apply: type reduced modulo 100, and count limited to the short range.
                        items = PacketStructures.getObjectListType<Item>(ref mObjList);
                        break;
                }
            }
        }
    }
}

/**
* @brief   유저 정보
* @details
*/

public class RouteDB : StructureBase
{
    public RouteDB() { }

    public string cn;                  // 국가번호
    public long userSeq;               // 시퀀스
    public int gameDB;                 // DB

    /// <summary>
    /// Fills the country value and the two ids used to locate a user record.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "cn":
                        // Only this field is trimmed, so surrounding whitespace in the reply does
                        // not end up in the stored country value.
                        cn = strValue.Trim();
                        break;
                    case "userSeq":
                        userSeq = long.Parse(strValue);
                        break;
                    // The key is "gameDB" with capital letters. Keys match case-sensitively, so a
                    // reply that sends "gameDb" leaves this field at 0.
                    case "gameDB":
                        gameDB = int.Parse(strValue);
                        break;
                }
            }
        }
    }
}

/**
* @brief   이벤트 정보
* @details 기간별 보상 이벤트 정보 저장
*/

public class EventGame : StructureBase
{
    /// <summary>
    /// Like Item, category, type, code and count sit in TorraLorInt holders created on first
    /// assignment, and they read as 0 until then.
    /// </summary>
    public EventGame() { }

    public long sequence;        // 이벤트 시퀀스
    public int content;          // 이벤트 타입, 컨텐츠
    /// <summary>
    /// This holder and svType are separate, so category and type can hold different values.
    /// </summary>
    public TorraLorInt svCategory;  // 상품 타입(1 = 아이템, 2 = 의상, 3 = 이모티콘, 4 = 화폐, 5 = 부가 행동)
    public TorraLorInt svType;     // 상품 타입(1 = 아이템, 2 = 의상, 3 = 이모티콘, 4 = 화폐, 5 = 부가 행동)
    public TorraLorInt svCode;     // 상품 코드
    public TorraLorInt svCount;    // 상품 개수
    public string eventTitle;    // 이벤트 제목
    public string eventContents; // 이벤트 내용
    public long startDate;       // 이벤트 시작 일자
    public long endDate;         // 이벤트 종료 일자

    /// <summary>
    /// Same lazy-holder pattern as Item.code: reads 0 until first assigned, and the first
    /// assignment creates svCategory.
    /// </summary>
    public int category
    {
        get
        {
            if (svCategory != null)
                return svCategory.get();
            else
                return 0;
        }
        set
        {
            if (svCategory == null)
                svCategory = new TorraLorInt();
            svCategory.set(value);
        }
    }

    public int type
    {
        get
        {
            if (svType != null)
                return svType.get();
            else
                return 0;
        }
        set
        {
            if (svType == null)
                svType = new TorraLorInt();
            svType.set(value);
        }
    }

    public int code
    {
        get
        {
            if (svCode != null)
                return svCode.get();
            else
                return 0;
        }
        set
        {
            if (svCode == null)
                svCode = new TorraLorInt();
            svCode.set(value);
        }
    }

    public int count
    {
        get
        {
            if (svCount != null)
                return svCount.get();
            else
                return 0;
        }
        set
        {
            if (svCount == null)
                svCount = new TorraLorInt();
            svCount.set(value);
        }
    }

    /// <summary>
    /// Fills an event record. Unlike Item, type here is stored as the full parsed int, with no
    /// modulo or short cast.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = "";
            strValue = "";

            if (kvp.Key != null && kvp.Value != null)
            {
                strKey = kvp.Key;
                strValue = kvp.Value.ToString();
            }
            else
            {
                continue;
            }

            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
            {
                switch (strKey)
                {
                    case "sequence":
                        sequence = long.Parse(strValue);
                        break;
                    case "content":
                        content = int.Parse(strValue);
                        break;
                    case "category":
                        // Assigning through the property is what creates svCategory. When the key
                        // is missing the holder stays null and category reads 0.
                        category = int.Parse(strValue);
                        break;
                    case "type":
                        type = int.Parse(strValue);
                        break;
                    case "code":
                        code = int.Parse(strValue);
                        break;
                    case "count":
                        count = int.Parse(strValue);
                        break;
                    case "eventTitle":
                        eventTitle = strValue;
                        break;
                    case "eventContents":
                        eventContents = strValue;
                        break;
                    case "startDate":
                        // startDate and endDate are copied as longs exactly as sent. Set does not
                        // check that start comes before end.
                        startDate = long.Parse(strValue);
                        break;
                    case "endDate":
                        endDate = long.Parse(strValue);
                        break;
                }
            }
        }
    }
}
