/*
 * Loads three level tables (character, account and guild experience) and answers level questions
 * from them. parsingDetailAndKey turns each DataRow into a CharExp, AccountExpInfo or GuildExpInfo
 * and passes it to addCacheItem. addCacheItem files it in one of three dictionaries keyed by
 * level, chosen by the type index 0, 1 or 2. getCachedItem reads those dictionaries back, either
 * one entry or a whole table. The query methods go through getItem and getItemsAll with the same
 * type index to get required experience, maximum level, progress percent, accumulated experience
 * and guild member limits. Maximum levels are worked out once and then kept in fields.
 */
using System.Collections.Generic;
using System.Data;

public class ExpManager : ManagerBase<ExpManager> 
{
    // 경험치 유형
    public static int    TYPE_CHAR_EXP                  = 0;          // 캐릭터 경험치
    /// <summary>
    /// Type indices match the positions in the table name and key arrays set in the constructor.
    /// The switch statements use the literals 0, 1 and 2, not these fields, so the values must not
    /// change.
    /// </summary>
    public static int    TYPE_ACCOUNT_EXP               = 1;
    public static int    TYPE_GUILD_EXP                 = 2;
    /// <summary>
    /// Number of types, used as the exclusive upper bound in every range check.
    /// </summary>
    public static int    TYPE_MAX                       = 3;

    private static string NEED_EXP                      = "NeedExp";      // 필요 경험치 컬럼

    /// <summary>
    /// -1 means not computed yet; getMaxLevel fills each one on its first successful call and
    /// returns the stored value after that.
    /// </summary>
    private int m_nMaxLv_Char = -1;
    private int m_nMaxLv_Account = -1;
    private int m_nMaxLv_Guild = -1;

    // 경험치 리밋
    private static int    MAX_EXP                        = 999999999;       // 경험치 리밋

    /// <summary>
    /// One dictionary per type, each keyed by the Level column value and filled only through
    /// addCacheItem.
    /// </summary>
    private Dictionary<int, CharExp>			m_dicCharExp;
    private Dictionary<int, AccountExpInfo>		m_dicAccountExpInfo;
    private Dictionary<int, GuildExpInfo>		m_dicGuildExpInfo;

    /// <summary>
    /// The table name at index N is loaded as type N, and all three tables use Level as their key.
    /// The arrays are assigned only while still null, so values set earlier are kept.
    /// </summary>
    public ExpManager()
	{
		if( m_arrTableName == null ) { m_arrTableName = new string[] { "NeedCharExpForLevel", "AccountExpInfo", "NeedGuildExpForLevel" }; }
		if( m_arrTableKey  == null ) { m_arrTableKey  = new string[] { "Level", "Level", "Level" }; }

        m_bUseCache             = true;
        m_delGetCachedItem		= getCachedItem;
		m_delAddCacheItem		= addCacheItem;

        // m_bUseCache was set to true just above, so the dictionaries are always created here.
        if (m_bUseCache == true)
        {
            if (m_dicCharExp == null) { m_dicCharExp = new Dictionary<int, CharExp>(); }
            if (m_dicAccountExpInfo == null) { m_dicAccountExpInfo = new Dictionary<int, AccountExpInfo>(); }
            if (m_dicGuildExpInfo == null) { m_dicGuildExpInfo = new Dictionary<int, GuildExpInfo>(); }
        }

        m_nMaxLv_Char = -1;
        m_nMaxLv_Account = -1;
        m_nMaxLv_Guild = -1;
	}

    /// <summary>
    /// Empties the dictionaries through clearValues, then drops the references.
    /// </summary>
    ~ExpManager()
    {
        clearValues();
        m_dicCharExp = null;
        m_dicAccountExpInfo = null;
        m_dicGuildExpInfo = null;
    }

    public override void clearValues()
    {
        base.clearValues();

        if (m_dicCharExp != null) { m_dicCharExp.Clear(); }
        if (m_dicAccountExpInfo != null) { m_dicAccountExpInfo.Clear(); }
        if (m_dicGuildExpInfo != null) { m_dicGuildExpInfo.Clear(); }
    }

	#region 멀티맵 캐싱 관리
    /// <summary>
    /// _arglist[0] is the type and _arglist[1] is a level or null. A null level returns the whole
    /// dictionary for that type. For example, (1, 5) returns the AccountExpInfo stored for level 5,
    /// or null if there is none. Non-numeric arguments make int.Parse throw.
    /// </summary>
    public object getCachedItem( params object[] _arglist )
	{
		if( _arglist == null ) { return null; }
		if( _arglist[0]		 == null ) { return null; }

		int nType 			= int.Parse( _arglist[0].ToString() );
		if( nType < 0 || nType >= (int)TYPE_MAX ) { return null; }

        if (_arglist[1] == null) {

            switch (nType) {
                case 0:
                    return m_dicCharExp;
                case 1:
                    return m_dicAccountExpInfo;
                case 2:
                    return m_dicGuildExpInfo;
            }
        }
        else {

            int nUID = int.Parse( _arglist[1].ToString() );

            switch (nType) {
                case 0:
                    if (m_dicCharExp.ContainsKey(nUID)) { return m_dicCharExp[nUID]; }
                    break;
                case 1:
                    if (m_dicAccountExpInfo.ContainsKey(nUID)) { return m_dicAccountExpInfo[nUID]; }
                    break;
                case 2:
                    if (m_dicGuildExpInfo.ContainsKey(nUID)) { return m_dicGuildExpInfo[nUID]; }
                    break;
            }
        }

		return null;
	}

	/// <summary>
	/// Expects type, level and object, and all three must be non-null. The first object stored for
	/// a level wins and later duplicates are dropped. An object of the wrong class becomes null
	/// through the as-casts and is ignored.
	/// </summary>
	public void addCacheItem( params object[] _arglist )
	{
		if( _arglist == null ) { return; }
		if( _arglist[0]  == null ) { return; }
		if( _arglist[1]  == null ) { return; }
		if( _arglist[2]  == null ) { return; }

		int nType			= int.Parse( _arglist[0].ToString() );
        int nUID = int.Parse( _arglist[1].ToString());
		if( nType < 0 || nType >= (int)TYPE_MAX ) { return; }

		switch( nType )
		{
		case 0:
            {
                CharExp     cCharExp = _arglist[2] as CharExp;
                if (m_dicCharExp.ContainsKey(nUID) == false && cCharExp != null)
                {
                    m_dicCharExp.Add(nUID, cCharExp);
                }
            }
			break;
		case 1:
            {
                AccountExpInfo cAccountExpInfo = _arglist[2] as AccountExpInfo;
                if (m_dicAccountExpInfo.ContainsKey(nUID) == false && cAccountExpInfo != null)
                {
                    m_dicAccountExpInfo.Add(nUID, cAccountExpInfo);
                }
            }
            break;
		case 2:
            {
                GuildExpInfo cGuildExpInfo = _arglist[2] as GuildExpInfo;
                if (m_dicGuildExpInfo.ContainsKey(nUID) == false && cGuildExpInfo != null)
                {
                    m_dicGuildExpInfo.Add(nUID, cGuildExpInfo);
                }
            }
			break;
		default:
            break;
        }
	}
	#endregion

    /// <summary>
    /// Reads the Level key, creates a new T and fills it from the row according to _nType.
    /// Character rows take NeedExp and Level. Account rows take NeedExp and ActionLimit but no
    /// level. Guild rows take Level, NeedExp and MaxPerson. If T does not match the type, the
    /// as-cast fails: the object stays unfilled and addCacheItem rejects it. The boxed int key is
    /// returned.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        if (_nType < 0 || _nType >= (int)TYPE_MAX) { return null; }

        object oKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
        _out        = new T();

        switch (_nType)
        {
        case 0:
            {
                CharExp cCharExp = _out as CharExp;
                if (cCharExp != null)
                {
                    cCharExp.m_nNeedExp = getIntToString(_cDataRow[NEED_EXP].ToString());
                    cCharExp.m_nLevel = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
                }
            }
            break;
        case 1:
            {
                AccountExpInfo cCharExp = _out as AccountExpInfo;
                if (cCharExp != null)
                {
                    cCharExp.m_nNeedExp = getIntToString(_cDataRow[NEED_EXP].ToString());
                    cCharExp.m_nActionMax = getIntToString(_cDataRow["ActionLimit"].ToString());
                }
            }
            break;
        case 2:
            {
                GuildExpInfo cGuildExpInfo = _out as GuildExpInfo;
                if (cGuildExpInfo != null)
                {
                    cGuildExpInfo.m_nLevel = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
                    cGuildExpInfo.m_nNeedExp = getIntToString(_cDataRow[NEED_EXP].ToString());
                    cGuildExpInfo.m_nMaxPerson = getIntToString(_cDataRow["MaxPerson"].ToString());
                }
            }
            break;
        default:
            break;
        }

        // Registers the parsed object under its level, so later getItem calls by level can find
        // it.
        if (m_delAddCacheItem != null && m_bUseCache == true)
        {
            m_delAddCacheItem(_nType, (int)oKey, _out);
        }

        return oKey;
    }

    /// <summary>
    /// Out-of-range types return 0. Character and account maximums are the row count plus one,
    /// while the guild maximum is the row count itself. For example, 30 character rows give 31 and
    /// 30 guild rows give 30. A null table returns 0 without storing anything, so the next call
    /// tries again.
    /// </summary>
    public int getMaxLevel(int _nType)
    {
        if (0 > _nType || TYPE_MAX <= _nType) { return 0; }

        switch (_nType) {
        case 0:
            if (m_nMaxLv_Char > -1) { return m_nMaxLv_Char; }
            Dictionary<int, CharExp> dicCharExp = getItemsAll<int, CharExp>(_nType);
            if (dicCharExp != null) { m_nMaxLv_Char = (dicCharExp.Count + 1); return m_nMaxLv_Char; }
            break;
        case 1:
            if (m_nMaxLv_Account > -1) { return m_nMaxLv_Account; }
            Dictionary<int, AccountExpInfo> dicAccountExp = getItemsAll<int, AccountExpInfo>(_nType);
            if (dicAccountExp != null) { m_nMaxLv_Account = (dicAccountExp.Count + 1); return m_nMaxLv_Account; }
            break;
        case 2:
            if (m_nMaxLv_Guild > -1) { return m_nMaxLv_Guild; }
            Dictionary<int, GuildExpInfo> dicGuildExp = getItemsAll<int, GuildExpInfo>(_nType);
            if (dicGuildExp != null) { m_nMaxLv_Guild = dicGuildExp.Count; return m_nMaxLv_Guild; }
            break;
        }

        return 0;
    }

	// 필요 경험치
	public int  getExp( int _nType, int _nLv )
	{
        // Only the character (0) and guild (2) tables are read here. The account type and any
        // missing level row return 0.
        if (0 > _nType || TYPE_MAX <= _nType) { return 0; }

        switch (_nType)
        {
            case 0:
                CharExp cCharExp = getItem<CharExp>(_nType, _nLv);
                if (cCharExp == null) { return 0; }
                return cCharExp.m_nNeedExp;
            case 2:
                GuildExpInfo cGuildExp = getItem<GuildExpInfo>(_nType, _nLv);
                if (cGuildExp == null) { return 0; }
                return cGuildExp.m_nNeedExp;
        }

        return 0;
	}

	public int	getNextNeedExp( int _nType, int _nLv )
	{
        // Answers only for the account type. Below the maximum level, it returns the NeedExp of
        // the row for _nLv + 1; for example, level 5 reads the level 6 row. At or above the
        // maximum, with a missing row or with any other type, it returns MAX_EXP.
        if (0 > _nType || TYPE_MAX <= _nType) { return MAX_EXP; }

        switch (_nType)
        {
        case 1:

                if (_nLv < getMaxLevel(_nType))
                {
                    AccountExpInfo cAccountExpInfo = getItem<AccountExpInfo>(_nType, (_nLv + 1));
                    if (cAccountExpInfo != null) { return cAccountExpInfo.m_nNeedExp; }
                }

                break;
        }

		return MAX_EXP;
	}

    public int	getNeedExpToNextLevel( int _nType, int _nLv )
	{
        // Like getNextNeedExp but with no maximum-level check. For the account type, a missing
        // _nLv + 1 row gives 0 instead of MAX_EXP.
        if (0 > _nType || TYPE_MAX <= _nType) { return MAX_EXP; }

        switch (_nType) {
        case 1:
            AccountExpInfo cAccountExpInfo = getItem<AccountExpInfo>(_nType, (_nLv + 1));
            if (cAccountExpInfo != null) { return cAccountExpInfo.m_nNeedExp; }
            return 0;
        }

		return MAX_EXP;
	}
	
	/// <summary>
	/// Character and guild divide _nExp by the current level's NeedExp from getExp. For example, 50
	/// of 200 gives 25.0. A missing row makes that NeedExp 0, and float division by zero gives
	/// Infinity, or NaN when _nExp is also 0, instead of throwing.
	/// </summary>
	public float getExpPercent( int _nType, int _nLevel, int _nExp )
	{
		float fExp	= 0;
		
		switch( _nType )
		{
        case 0:
        case 2:
				if( _nLevel < getMaxLevel( _nType ) )
				{
					int nExp = getExp( _nType, _nLevel );
					fExp = ( (float)_nExp / (float)(nExp) ) * 100.0f;
				}
				else
				{ fExp = 99.99f; }
			break;
		// The account type uses the current level's row directly. If the row is missing, the
		// result stays 0. Any type other than 0, 1 or 2 also returns 0.
		case 1:
				if( _nLevel < getMaxLevel( _nType ) )
				{
					AccountExpInfo cAccountInfo = getItem<AccountExpInfo>(_nType, _nLevel);
					if (cAccountInfo != null)
					{ fExp = ((float)_nExp / (float)cAccountInfo.m_nNeedExp) * 100.0f; }
				}
				else
                { fExp = 99.99f; }
			break;
		}

		return fExp;
	}

	// 누적 경험치
	public int  getAccumulatedExp( int _nType, int _nLv )
	{
        // Adds up the NeedExp of AccountExpInfo rows for levels 1 through _nLv - 1. For example,
        // _nLv 4 adds levels 1, 2 and 3, and _nLv of 1 or less returns 0. Missing rows add
        // nothing, and the int sum is not checked for overflow.
        if (0 > _nType || TYPE_MAX <= _nType) { return 0; }

        int nCalcExp = 0;
        for (int i = 1; i < _nLv; i++ )
        {
            AccountExpInfo cAccountExpInfo = getItem<AccountExpInfo>(_nType, i);
            if (cAccountExpInfo != null) { nCalcExp += cAccountExpInfo.m_nNeedExp; }
        }

		return nCalcExp;
	}

    /// <summary>
    /// Reads the guild table (type 2) for the given level and returns -1 when that level has no
    /// row.
    /// </summary>
    public int getMaxPerson(int _nLevel)
    {
        GuildExpInfo cGuildInfo = getItem<GuildExpInfo>(2, _nLevel);
        if (cGuildInfo == null) { return -1; }

        return cGuildInfo.m_nMaxPerson;
    }
}
