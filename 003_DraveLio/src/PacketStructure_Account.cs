/*
 * Holds account data read from a server reply's key/value dictionary. AccountBase keeps most
 * numeric stats in TorraLor wrapper objects that are created on first write, and its properties
 * read 0 while a wrapper is still unset. AccountInfo and Account override Set to walk the
 * dictionary, map each short key through a static table built on first use to a case number, and
 * parse the value into the matching property or field. AccountInfo knows fewer keys than Account,
 * which also fills the point, formation, charge, growth and admission values.
 * Account.GetFormations then packs the four formation fields into an array indexed by
 * FormationNum.
 */
using System.Collections.Generic;
using TORRALOR;

/// <summary>
/// Both account readers derive from this. The wrapped stats are private, so subclasses and callers
/// reach them only through the properties below.
/// </summary>
public class AccountBase : StructureBase //_카드에 쓰일 부분만
{
    /// <summary>
    /// Each wrapper starts null and stays null until its property is first assigned. The getters
    /// rely on that to report 0 for a value no reply has carried.
    /// </summary>
    private TorraLorInt	m_svLevel = null;
    private TorraLorLong	m_svExp = null;
    private TorraLorInt	m_svGold = null;
    private TorraLorInt	m_svCash = null;
    private TorraLorInt	m_svActionPoint						= null;
    private TorraLorInt	m_svBattlePoint						= null;
    private TorraLorInt	m_svDungeonPoint					= null;
    private TorraLorShort	m_svNumberOfInvenSlot				= null;
    private TorraLorShort m_svNumberOfSoulSlot				= null;
    private TorraLorInt	m_svActionRemainSec					= null;
    private TorraLorInt	m_svVipPointAcc = null;
    private TorraLorInt   m_svAdmission = null;

    private TorraLorInt m_svGrowthStep = null;
    private TorraLorInt m_svGrowthLevel = null;

    /// <summary>
    /// Plain fields that Set writes directly, with no wrapper. They keep their defaults when a
    /// reply omits their key.
    /// </summary>
    public long userSeq = 0;
    public int gameDb = 0;
    /// <summary>
    /// Stays null, not empty, until a reply carries a non-empty "nn" value.
    /// </summary>
    public string nickName;
    public int actionMax = 0;
    public int representChar = 0;
    public int representAvatar = 0;
    public int guildSeq = 0;
    public int guildMark = 0;

    /// <summary>
    /// Kept as raw reply strings. Account.Set copies "rfLimit" and "fixGet" without parsing them,
    /// while "fixed" is parsed into fixedChargeFlag.
    /// </summary>
    public string fixedChargeLimit;
    public string fixedChargeGet;
    public int    fixedChargeFlag;

    /// <summary>
    /// Raw "growDate" text from Account.Set, never parsed.
    /// </summary>
    public string growthDate;
    

    /// <summary>
    /// Runs only when the garbage collector finalizes the object. It drops the wrappers and resets
    /// the plain fields, leaving nickName as an empty string.
    /// </summary>
    ~AccountBase()
    {
        m_svLevel							= null;
        m_svExp								= null;
        m_svGold							= null;
        m_svCash							= null;
        m_svActionPoint                     = null;
        m_svBattlePoint                     = null;
        m_svDungeonPoint                    = null;
        m_svNumberOfInvenSlot               = null;
        m_svNumberOfSoulSlot                = null;
        m_svActionRemainSec					= null;
        m_svVipPointAcc						= null;
        m_svAdmission                       = null;
        m_svGrowthLevel						= null;
        m_svGrowthStep						= null;

        userSeq = 0;
        gameDb = 0;
        nickName = string.Empty;
        actionMax = 0;
        representChar = 0;
        representAvatar = 0;
        guildSeq = 0;
        guildMark = 0;
    }

    public int level
    {
        // Every property below follows this pattern: the getter returns 0 while the wrapper is
        // null, and the setter creates the wrapper on the first write. Reading before any Set
        // therefore gives 0 and does not throw.
        get { return m_svLevel == null ? 0 : m_svLevel.get(); }
        set
		{
			if(m_svLevel == null)
				m_svLevel = new TorraLorInt();

			m_svLevel.set((short)value);
		}
    }
    public long exp
    {
        get { return m_svExp == null ? 0 : m_svExp.get(); }
        set
		{
			if(m_svExp == null)
				m_svExp = new TorraLorLong();

			m_svExp.set(value);
		}
    }
    public int gold
    {
        get { return m_svGold == null ? 0 : m_svGold.get(); }
        set
		{
			if(m_svGold == null)
				m_svGold = new TorraLorInt();

			m_svGold.set(value);
		}
    }
    public int cash
    {
        get { return m_svCash == null ? 0 : m_svCash.get(); }
        set
		{
			if(m_svCash == null)
				m_svCash = new TorraLorInt();

			m_svCash.set(value);
		}
    }
    /// <summary>
    /// Only Account.Set fills action, battle and dungeon, from "ap", "bp" and "dp". An AccountInfo
    /// leaves them at 0.
    /// </summary>
    public int action
    {
        get { return m_svActionPoint == null ? 0 : m_svActionPoint.get(); }
        set
        {
            if (m_svActionPoint == null)
                m_svActionPoint = new TorraLorInt();

            m_svActionPoint.set(value);
        }
    }
    public int battle
    {
        get { return m_svBattlePoint == null ? 0 : m_svBattlePoint.get(); }
        set
        {
            if (m_svBattlePoint == null)
                m_svBattlePoint = new TorraLorInt();

            m_svBattlePoint.set(value);
        }
    }
    public int dungeon
    {
        get { return m_svDungeonPoint == null ? 0 : m_svDungeonPoint.get(); }
        set
        {
            if (m_svDungeonPoint == null)
                m_svDungeonPoint = new TorraLorInt();

            m_svDungeonPoint.set(value);
        }
    }
    
    /// <summary>
    /// Filled only by Account.Set, from key "ad".
    /// </summary>
    public int admission
    {
        get { return m_svAdmission == null ? 0 : m_svAdmission.get(); }
        set
        {
            if (m_svAdmission == null)
                m_svAdmission = new TorraLorInt();

            m_svAdmission.set(value);
        }
    }

    /// <summary>
    /// The slot counts use 16-bit wrappers. Set fills them with Int16.Parse, so a reply value
    /// outside -32768..32767 throws OverflowException.
    /// </summary>
    public short invenSlot
    {
        get { return m_svNumberOfInvenSlot == null ? (short)0 : m_svNumberOfInvenSlot.get(); }
        set
        {
            if (m_svNumberOfInvenSlot == null)
                m_svNumberOfInvenSlot = new TorraLorShort();

            m_svNumberOfInvenSlot.set(value);
        }
    }
    public short soulSlot
    {
        get { return m_svNumberOfSoulSlot == null ? (short)0 : m_svNumberOfSoulSlot.get(); }
        set
        {
            if (m_svNumberOfSoulSlot == null)
                m_svNumberOfSoulSlot = new TorraLorShort();

            m_svNumberOfSoulSlot.set(value);
        }
    }
    /// <summary>
    /// Filled only by Account.Set, from "apRemainSec".
    /// </summary>
    public int actionRemainSec
    {
        get { return m_svActionRemainSec == null ? 0 : m_svActionRemainSec.get(); }
        set
        {
            if (m_svActionRemainSec == null)
                m_svActionRemainSec = new TorraLorInt();

            m_svActionRemainSec.set(value);
        }
    }
    public int vipPointAcc
    {
        get { return m_svVipPointAcc == null ? 0 : m_svVipPointAcc.get(); }
        set
        {
            if (m_svVipPointAcc == null)
                m_svVipPointAcc = new TorraLorInt();

            m_svVipPointAcc.set(value);
        }
    }

    /// <summary>
    /// growthStep and growthLevel are filled only by Account.Set, from "growS" and "growL".
    /// </summary>
    public int growthStep
    {
        get { return m_svGrowthStep == null ? 0 : m_svGrowthStep.get(); }
        set
        {
            if (m_svGrowthStep == null)
                m_svGrowthStep = new TorraLorInt();

            m_svGrowthStep.set(value);
        }
    }

    public int growthLevel
    {
        get { return m_svGrowthLevel == null ? 0 : m_svGrowthLevel.get(); }
        set
        {
            if (m_svGrowthLevel == null)
                m_svGrowthLevel = new TorraLorInt();

            m_svGrowthLevel.set(value);
        }
    }
}

/// <summary>
/// The lighter account reader. Its key table has 14 entries, and keys outside it, such as "ap" or
/// "fo1", are ignored, so those values stay at 0 or null.
/// </summary>
public class AccountInfo : AccountBase
{
    /// <summary>
    /// Every AccountInfo shares this key-to-case table. It is built on the first Set call and
    /// reused afterwards, and it is separate from Account's own table.
    /// </summary>
    static private Dictionary<string, int> _dicCase = null;
    public AccountInfo() { }

    /// <summary>
    /// Each pass resets the inherited strKey and strValue. An entry is skipped when its key or
    /// value is null or its text form is empty, so an empty value leaves the field unchanged
    /// instead of clearing it.
    /// </summary>
    override public void Set(ref Dictionary<string, System.Object> _dic)
    {
        foreach (KeyValuePair<string, System.Object> obj in _dic)
        {
            strKey = string.Empty;
            strValue = string.Empty;
            if (obj.Key == null || obj.Value == null)
                continue;
            strKey = obj.Key;
            // Reply values arrive as boxed objects, so ToString turns a number such as 12 into
            // "12" before it is parsed.
            strValue = obj.Value.ToString();
            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            int i;
            string s = strKey;
            if (s != null)
            {
                if (_dicCase == null)
                {
                    _dicCase = new Dictionary<string, int>(14);        // 이런 클래스에서... 스위치로 풀 수 있나...;;;;
                    _dicCase.Add(@"__seq", 0);
                    _dicCase.Add(@"db", 1); 
                    _dicCase.Add(@"nn", 2);
                    _dicCase.Add(@"exp", 3); 
                    _dicCase.Add(@"gold", 4); 
                    _dicCase.Add(@"cash", 5); 
                    _dicCase.Add(@"rce", 6);
                    _dicCase.Add(@"rde", 7);
                    _dicCase.Add(@"ssln", 8);
                    _dicCase.Add(@"sssn", 9);
                    _dicCase.Add(@"lev", 10);
                    _dicCase.Add(@"va", 11);
                    _dicCase.Add(@"gSeq", 12);
                    _dicCase.Add(@"gMark", 13);
                }
                // Unknown keys fall through silently. Example: {"lev":"12","gold":"500"} maps to
                // cases 10 and 4, which gives level 12 and gold 500; every other member keeps its
                // previous value.
                if (_dicCase.TryGetValue(s, out i))
                {
                    switch (i)
                    {
                        // Parse throws on non-numeric or out-of-range text. Nothing here catches
                        // it, so fields assigned by earlier entries in the same loop stay set.
                        case 0: userSeq = System.Int64.Parse(strValue); break;
                        case 1: gameDb = System.Int32.Parse(strValue); break;
                        case 2: nickName = strValue; break;
                        case 3: exp = System.Int64.Parse(strValue); break;
                        case 4: gold = System.Int32.Parse(strValue); break;
                        case 5: cash = System.Int32.Parse(strValue); break;
                        case 6: representChar = System.Int32.Parse(strValue); break;
                        case 7: representAvatar = System.Int32.Parse(strValue); break;
                        case 8: invenSlot = System.Int16.Parse(strValue); break;
                        case 9: soulSlot = System.Int16.Parse(strValue); break;
                        case 10: level = System.Int32.Parse(strValue); break;
                        case 11: vipPointAcc = System.Int32.Parse(strValue); break;
                        case 12: guildSeq = System.Int32.Parse(strValue); break;
                        case 13: guildMark = System.Int32.Parse(strValue); break;
                    }
                }
            }
        }
    }
}

/// <summary>
/// The full account reader, with a 30-key table. The same key can carry a different case number
/// than in AccountInfo: "lev" is case 3 here and 10 there, so the two tables cannot be shared or
/// matched by number.
/// </summary>
public class Account : AccountBase
{
    /// <summary>
    /// Account's own lazily built table, shared by every Account instance.
    /// </summary>
    static private Dictionary<string, int> _dicCase = null;

    // Account request name and keys of the achievement packets; values the code does not fix carry
    // their own name.
    public const string PACKET_ACCOUNT_HIDDENPIECE_INFO = "PACKET_ACCOUNT_HIDDENPIECE_INFO";
    public const string KEY_REWARD_CODE = "KEY_REWARD_CODE";
    public const string KEY_POINT = "KEY_POINT";
    public const string KEY_USER_INFO = "KEY_USER_INFO";

    /// <summary>
    /// Filled from "fo1" to "fo4" and read back together by GetFormations.
    /// </summary>
    public int formation1 = 0;
    public int formation2 = 0;
    public int formation3 = 0;
    public int formation4 = 0;

    public Account() { }

    /// <summary>
    /// Uses the same null and empty filtering as AccountInfo.Set, so an empty value leaves a member
    /// as it was.
    /// </summary>
    override public void Set(ref Dictionary<string, System.Object> _dic)
    {
        
        foreach (KeyValuePair<string, System.Object> obj in _dic)
        {
            strKey = string.Empty;
            strValue = string.Empty;
            if (obj.Key == null || obj.Value == null)
                continue;
            strKey = obj.Key;
            strValue = obj.Value.ToString();
            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            int i;
            string s = strKey;
            if (s != null)
            {
                if (_dicCase == null)
                {
                    _dicCase = new Dictionary<string, int>(30); // 이런 클래스에서... 스위치로 풀 수 있나...;;;;
                    _dicCase.Add(@"__seq", 0);
                    _dicCase.Add(@"db", 1); 
                    _dicCase.Add(@"nn", 2);
                    _dicCase.Add(@"lev", 3);
                    _dicCase.Add(@"exp", 4);
                    _dicCase.Add(@"gold", 5);
                    _dicCase.Add(@"cash", 6);
                    _dicCase.Add(@"ap", 7);
                    _dicCase.Add(@"maxAP", 8);
                    _dicCase.Add(@"bp", 9);
                    _dicCase.Add(@"dp", 10);
                    _dicCase.Add(@"rce", 11);
                    _dicCase.Add(@"rde", 12);
                    _dicCase.Add(@"ssln", 13);
                    _dicCase.Add(@"sssn", 14);
                    _dicCase.Add(@"apRemainSec", 15);
                    _dicCase.Add(@"gSeq", 16);
                    _dicCase.Add(@"gMark", 17);
                    _dicCase.Add(@"fo1", 18);
                    _dicCase.Add(@"fo2", 19);
                    _dicCase.Add(@"fo3", 20);
                    _dicCase.Add(@"fo4", 21);
                    _dicCase.Add(@"rfLimit", 22);
                    _dicCase.Add(@"fixGet", 23);
                    _dicCase.Add(@"fixed", 24);
                    _dicCase.Add(@"growDate", 25);
                    _dicCase.Add(@"growS", 26);
                    _dicCase.Add(@"growL", 27);
                    _dicCase.Add(@"va", 28);
                    _dicCase.Add(@"ad", 29);
                }
                // Example: {"ap":"30","maxAP":"60"} selects cases 7 and 8. Action 30 goes into its
                // wrapper and actionMax 60 goes into the plain field.
                if (_dicCase.TryGetValue(s, out i))
                {
                    switch (i)
                    {
                        case 0: userSeq = System.Int32.Parse(strValue); break;
                        case 1: gameDb = System.Int32.Parse(strValue); break;
                        case 2: nickName = strValue; break;
                        case 3: level = System.Int32.Parse(strValue); break;
                        case 4: exp = System.Int64.Parse(strValue); break;
                        case 5: gold = System.Int32.Parse(strValue); break;
                        case 6: cash = System.Int32.Parse(strValue); break;
                        case 7: action = System.Int32.Parse(strValue); break;
                        case 8: actionMax = System.Int32.Parse(strValue); break;
                        case 9: battle = System.Int32.Parse(strValue); break;
                        case 10: dungeon = System.Int32.Parse(strValue); break;
                        case 11: representChar = System.Int32.Parse(strValue); break;
                        case 12: representAvatar = System.Int32.Parse(strValue); break;
                        case 13: invenSlot = System.Int16.Parse(strValue); break;
                        case 14: soulSlot = System.Int16.Parse(strValue); break;
                        case 15: actionRemainSec = System.Int32.Parse(strValue); break;
                        case 16: guildSeq = System.Int32.Parse(strValue); break;
                        case 17: guildMark = System.Int32.Parse(strValue); break;
                        case 18: formation1 = System.Int32.Parse(strValue); break;
                        case 19: formation2 = System.Int32.Parse(strValue); break;
                        case 20: formation3 = System.Int32.Parse(strValue); break;
                        case 21: formation4 = System.Int32.Parse(strValue); break;
                        // Copied as text with no parsing, so any string the reply sends is stored
                        // as it is.
                        case 22: fixedChargeLimit = strValue; break;
                        case 23: fixedChargeGet = strValue; break;
                        case 24: fixedChargeFlag = System.Int32.Parse(strValue); break;
                        case 25: growthDate = strValue; break;
                        case 26: growthStep = System.Int32.Parse(strValue); break;
                        case 27: growthLevel = System.Int32.Parse(strValue); break;
                        case 28: vipPointAcc = System.Int32.Parse(strValue); break;
                        case 29: admission = System.Int32.Parse(strValue); break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a new array on each call, so changing the result does not affect formation1 to
    /// formation4.
    /// </summary>
    public int[] GetFormations()
    {
        int[] arrFormation;
        // The array size comes from FormationNum.MAX. Any index not written below stays 0.
        arrFormation = new int[(int) FormationNum.MAX];
        arrFormation[(int) FormationNum.FORMATION1] = formation1;
        arrFormation[(int) FormationNum.FORMATION2] = formation2;
        arrFormation[(int) FormationNum.FORMATION3] = formation3;
        arrFormation[(int) FormationNum.FORMATION4] = formation4;
        return arrFormation;
    }
}
