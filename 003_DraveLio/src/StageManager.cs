/* 스테이지 매니저
 * 스테이지 정보들
 * */
using System.Data;
using System.Collections.Generic;
using COMMONTYPE;

/// <summary>
/// Loads the four stage tables (stage detail, stage, reward and chapter) row by row into typed info
/// objects, and keeps each kind in its own dictionary keyed by the row's UID column. The
/// constructor gives the base class the table names, their key column and the two cache delegates.
/// parsingDetailAndKey, an override of the base, fills one object per DataRow and pushes it into
/// the cache through addCacheItem, and getCachedItem reads the same dictionaries back by table type
/// and UID. Once the stage rows are loaded, SetStagePrevNext orders the StageInfo entries and links
/// each stage to the one it requires, and GetWorldMapType answers chapter lookups with a fallback.
/// One StringBuilder and one string are reused for every parsed row, and the static m_nMaxChapter
/// grows with each chapter row.
/// </summary>
public class StageManager : ManagerBase<StageManager>
{
#region SubData
    /// <summary>
    /// Selects which table, dictionary and info class a call works on. UNKNOWN (-1) and MAX (4) are
    /// outside the usable range; MAX is both the length of the table arrays and the exclusive upper
    /// bound checked in getCachedItem and addCacheItem.
    /// </summary>
    public enum eSTAGETABLETYPE : int
    {
        UNKNOWN = -1,

        STAGE_DETAIL = 0,
        STAGE_INFO,
        STAGE_REWARD,
        STAGE_CHAPTER,

        MAX,
    }

    /// <summary>
    /// Integer mirrors of the eSTAGETABLETYPE values for callers that pass plain ints. They are
    /// mutable statics, so they agree with the enum only while nothing reassigns them.
    /// </summary>
    public static int TYPE_STAGE_DETAIL = 0;
    public static int TYPE_STAGE_INFO = 1;
    public static int TYPE_STAGE_REWARD = 2;
	public static int TYPE_STAGE_CHAPTER = 3;
	public static int TYPE_MAX = 4;
#endregion

#region Member
    /// <summary>
    /// One cache per table type, each keyed by the row UID. They are created in the constructor and
    /// filled only through addCacheItem, which keeps the first object stored under a UID.
    /// </summary>
    private Dictionary<int, StageDetailInfo> m_dicStageDetailInfo = null;
    private Dictionary<int, StageInfo> m_dicStageInfo = null;
    private Dictionary<int, StageRewardInfo> m_dicStageRewardInfo = null;
	private Dictionary<int, ChapterInfo> m_dicChapterInfo = null;

    /// <summary>
    /// Highest chapter UID seen while parsing chapter rows. It is static and clearValues does not
    /// reset it, so after a reload it still holds the largest value from any earlier load.
    /// </summary>
    public static int m_nMaxChapter = 0;

    #region Table and column names
    private const string STR_DATATABLE_STAGE_CHAPTER = "Chapter";
    private const string STR_DATATABLE_STAGE_DETAIL = "StageDetail";
    private const string STR_DATATABLE_STAGE_REWARD = "StageReward";
    /// <summary>
    /// Used both as the stage table name and as the column read into m_nStageIdx in the stage-info
    /// branch.
    /// </summary>
    private const string STR_DATATABLE_STAGE_STAGE = "Stage";
    private const string STR_KEY_CHAPTER_STAGE_ATTR = "ATTR";
    private const string STR_KEY_CHAPTER_STAGE_BGM = "BGM";
    private const string STR_KEY_CHAPTER_STAGE_LEVEL = "LEVEL";
    private const string STR_KEY_CHAPTER_STAGE_LIST_1 = "LIST_1";
    private const string STR_KEY_CHAPTER_STAGE_LIST_10 = "LIST_10";
    private const string STR_KEY_CHAPTER_STAGE_LIST_11 = "LIST_11";
    private const string STR_KEY_CHAPTER_STAGE_LIST_12 = "LIST_12";
    private const string STR_KEY_CHAPTER_STAGE_LIST_13 = "LIST_13";
    private const string STR_KEY_CHAPTER_STAGE_LIST_14 = "LIST_14";
    private const string STR_KEY_CHAPTER_STAGE_LIST_15 = "LIST_15";
    private const string STR_KEY_CHAPTER_STAGE_LIST_16 = "LIST_16";
    private const string STR_KEY_CHAPTER_STAGE_LIST_17 = "LIST_17";
    private const string STR_KEY_CHAPTER_STAGE_LIST_18 = "LIST_18";
    private const string STR_KEY_CHAPTER_STAGE_LIST_2 = "LIST_2";
    private const string STR_KEY_CHAPTER_STAGE_LIST_3 = "LIST_3";
    private const string STR_KEY_CHAPTER_STAGE_LIST_4 = "LIST_4";
    private const string STR_KEY_CHAPTER_STAGE_LIST_5 = "LIST_5";
    private const string STR_KEY_CHAPTER_STAGE_LIST_6 = "LIST_6";
    private const string STR_KEY_CHAPTER_STAGE_LIST_7 = "LIST_7";
    private const string STR_KEY_CHAPTER_STAGE_LIST_8 = "LIST_8";
    private const string STR_KEY_CHAPTER_STAGE_LIST_9 = "LIST_9";
    private const string STR_KEY_CHAPTER_STAGE_LVOFDIFFICULTY = "LVOFDIFFICULTY";
    private const string STR_KEY_CHAPTER_STAGE_NAME = "NAME";
    private const string STR_KEY_CHAPTER_STAGE_WORLDMAP_TYPE = "WORLDMAP_TYPE";
    private const string STR_KEY_DETAIL_BGM = "BGM";
    private const string STR_KEY_DETAIL_BG_PATH = "BG_PATH";
    private const string STR_KEY_DETAIL_LOADING_IMG = "LOADING_IMG";
    private const string STR_KEY_REWARD_ITEM1_PREFAB_ID = "ITEM1_PREFAB_ID";
    private const string STR_KEY_REWARD_ITEM2_PREFAB_ID = "ITEM2_PREFAB_ID";
    private const string STR_KEY_REWARD_ITEM3_PREFAB_ID = "ITEM3_PREFAB_ID";
    private const string STR_KEY_REWARD_ITEM4_PREFAB_ID = "ITEM4_PREFAB_ID";
    private const string STR_KEY_REWARD_ITEM5_PREFAB_ID = "ITEM5_PREFAB_ID";
    private const string STR_KEY_REWARD_MON1_PREFAB_ID = "MON1_PREFAB_ID";
    private const string STR_KEY_REWARD_MON2_PREFAB_ID = "MON2_PREFAB_ID";
    private const string STR_KEY_REWARD_MON3_PREFAB_ID = "MON3_PREFAB_ID";
    private const string STR_KEY_REWARD_MON4_PREFAB_ID = "MON4_PREFAB_ID";
    private const string STR_KEY_REWARD_MON5_PREFAB_ID = "MON5_PREFAB_ID";
    private const string STR_KEY_REWARD_RECOMMAND_SCORE = "RECOMMAND_SCORE";
    private const string STR_KEY_REWARD_SCENARIO_KEY = "SCENARIO_KEY";
    private const string STR_KEY_REWARD_SCENARIO_TITLE = "SCENARIO_TITLE";
    private const string STR_KEY_STAGE_BOSS = "BOSS";
    private const string STR_KEY_STAGE_BOSS_ICON = "BOSS_ICON";
    private const string STR_KEY_STAGE_CEXP = "CEXP";
    private const string STR_KEY_STAGE_CHAPTER = "CHAPTER";
    private const string STR_KEY_STAGE_DAILY_JOIN_LIMIT_COUNT = "DAILY_JOIN_LIMIT_COUNT";
    private const string STR_KEY_STAGE_EXP = "EXP";
    private const string STR_KEY_STAGE_FIRST_REWARD_COUNT = "FIRST_REWARD_COUNT";
    private const string STR_KEY_STAGE_FIRST_REWARD_TYPE = "FIRST_REWARD_TYPE";
    private const string STR_KEY_STAGE_FIRST_REWARD_VALUE = "FIRST_REWARD_VALUE";
    private const string STR_KEY_STAGE_GOLD = "GOLD";
    private const string STR_KEY_STAGE_ITEM1_PROPERTY = "ITEM1_PROPERTY";
    private const string STR_KEY_STAGE_ITEM1_UID = "ITEM1_UID";
    private const string STR_KEY_STAGE_ITEM2_PROPERTY = "ITEM2_PROPERTY";
    private const string STR_KEY_STAGE_ITEM2_UID = "ITEM2_UID";
    private const string STR_KEY_STAGE_ITEM3_PROPERTY = "ITEM3_PROPERTY";
    private const string STR_KEY_STAGE_ITEM3_UID = "ITEM3_UID";
    private const string STR_KEY_STAGE_ITEM4_PROPERTY = "ITEM4_PROPERTY";
    private const string STR_KEY_STAGE_ITEM4_UID = "ITEM4_UID";
    private const string STR_KEY_STAGE_LIMIT_STAGE = "LIMIT_STAGE";
    private const string STR_KEY_STAGE_LIMIT_TIME_RANK_01 = "LIMIT_TIME_RANK_01";
    private const string STR_KEY_STAGE_LIMIT_TIME_RANK_02 = "LIMIT_TIME_RANK_02";
    /// <summary>
    /// Optional column. The stage-info branch reads it only when the row contains it; otherwise
    /// m_nStageCount keeps its default, which also feeds the sort key in SetStagePrevNext.
    /// </summary>
    private const string STR_KEY_STAGE_LIST_COUNT = "LIST_COUNT";
    private const string STR_KEY_STAGE_LVOFDIFFICULTY = "LVOFDIFFICULTY";
    private const string STR_KEY_STAGE_MON1_PROPERTY = "MON1_PROPERTY";
    private const string STR_KEY_STAGE_MON1_UID = "MON1_UID";
    private const string STR_KEY_STAGE_MON2_PROPERTY = "MON2_PROPERTY";
    private const string STR_KEY_STAGE_MON2_UID = "MON2_UID";
    private const string STR_KEY_STAGE_MON3_PROPERTY = "MON3_PROPERTY";
    private const string STR_KEY_STAGE_MON3_UID = "MON3_UID";
    private const string STR_KEY_STAGE_MON4_PROPERTY = "MON4_PROPERTY";
    private const string STR_KEY_STAGE_MON4_UID = "MON4_UID";
    private const string STR_KEY_STAGE_MON5_PROPERTY = "MON5_PROPERTY";
    private const string STR_KEY_STAGE_MON5_UID = "MON5_UID";
    private const string STR_KEY_STAGE_STAGE_ATTR = "STAGE_ATTR";
    private const string STR_KEY_STAGE_TICKET_TYPE = "TICKET_TYPE";
    /// <summary>
    /// Every table is keyed by this same column, and parsingDetailAndKey reads it first for every
    /// row type.
    /// </summary>
    private const string STR_KEY_STAGE_UID = "UID";
    #endregion

    // Shared builder and text for the resource paths read from the tables.
    private System.Text.StringBuilder PATH_KEY = new System.Text.StringBuilder();
    /// <summary>
    /// Holds the raw cell text of each path column before it is checked for emptiness. Like
    /// PATH_KEY it is overwritten on every row and column, so its value means something only inside
    /// the step that just set it.
    /// </summary>
    private string PATH_KEY_STRING = string.Empty;
#endregion

#region Constructor And Destructor
    /// <summary>
    /// Sets up the base-class table names and key columns, turns the cache on and wires the two
    /// cache delegates to this instance's methods. It then allocates the four dictionaries.
    /// </summary>
    public StageManager()
	{
		// Both arrays are filled only while still null, so values already present on the instance
		// are left as they are.
		if(null == this.m_arrTableName)
		{
			// Entries are listed in eSTAGETABLETYPE order: StageDetail, Stage, StageReward,
			// Chapter. The same enum value selects the branch in parsingDetailAndKey and the
			// dictionary in the cache methods, so keep the three in step when adding a table.
			this.m_arrTableName = new string[(int)eSTAGETABLETYPE.MAX]
			{
				STR_DATATABLE_STAGE_DETAIL,
				STR_DATATABLE_STAGE_STAGE,
				STR_DATATABLE_STAGE_REWARD,
				STR_DATATABLE_STAGE_CHAPTER,
			};
		}

		if(null == this.m_arrTableKey)
		{
			this.m_arrTableKey = new string[(int)eSTAGETABLETYPE.MAX]
			{
				STR_KEY_STAGE_UID,
				STR_KEY_STAGE_UID,
				STR_KEY_STAGE_UID,
				STR_KEY_STAGE_UID,
			};
		}

		// Caching is switched on unconditionally, so the block below always allocates the
		// dictionaries and parsingDetailAndKey always stores what it builds.
		this.m_bUseCache = true;

        // The base class receives these two methods as delegates, and parsingDetailAndKey calls
        // the add delegate after every row it parses.
        this.m_delGetCachedItem = getCachedItem;
        this.m_delAddCacheItem = addCacheItem;

        if (this.m_bUseCache)
        {
            if (null == this.m_dicStageDetailInfo)
            {
                this.m_dicStageDetailInfo = new Dictionary<int, StageDetailInfo>();
            }

            if (null == this.m_dicStageInfo)
            {
                this.m_dicStageInfo = new Dictionary<int, StageInfo>();
            }

            if (null == this.m_dicStageRewardInfo)
            {
                this.m_dicStageRewardInfo = new Dictionary<int, StageRewardInfo>();
            }

            if (null == this.m_dicChapterInfo)
            {
                this.m_dicChapterInfo = new Dictionary<int, ChapterInfo>();
            }
        }
	}

    /// <summary>
    /// Empties the caches and drops the references when the instance is finalized. The static
    /// m_nMaxChapter is left untouched.
    /// </summary>
    ~StageManager()
    {
        this.clearValues();
        this.m_dicStageDetailInfo = null;
        this.m_dicStageInfo = null;
        this.m_dicStageRewardInfo = null;
        this.m_dicChapterInfo = null;
    }

    /// <summary>
    /// Runs the base clear first and then empties each dictionary in place. The dictionary objects
    /// are kept, so later adds still work; the null checks cover a call after the finalizer has
    /// dropped them.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();
        if (null != this.m_dicStageDetailInfo)
        {
            this.m_dicStageDetailInfo.Clear();
        }
        if (null != this.m_dicStageInfo)
        {
            this.m_dicStageInfo.Clear();
        }
        if (null != this.m_dicStageRewardInfo)
        {
            this.m_dicStageRewardInfo.Clear();
        }
        if (null != this.m_dicChapterInfo)
        {
            this.m_dicChapterInfo.Clear();
        }
    }
#endregion

#region Delegate Method
    /// <summary>
    /// Cache lookup by table type and UID: _arglist[0] is the type and _arglist[1] the UID, both
    /// parsed from their ToString text, so either an int or a numeric string works. For example,
    /// (1, 1001) returns the StageInfo stored under 1001, or null if there is none. An out-of-range
    /// type or a null first argument also gives null.
    /// </summary>
    public object getCachedItem(params object[] _arglist)
    {
        if (null == _arglist)
        {
            return null;
        }

        if (null == _arglist[0])
        {
            return null;
        }

        // A type of -1 (UNKNOWN), or of 4 (MAX) or beyond, falls out here with null.
        int nType = int.Parse(_arglist[0].ToString());
        if (nType < (int)eSTAGETABLETYPE.STAGE_DETAIL || nType >= (int)eSTAGETABLETYPE.MAX)
        {
            return null;
        }

        // A null UID returns the whole dictionary for that type. For example, (2, null) yields the
        // reward dictionary object itself, so changes the caller makes to it reach the cache.
        if (null == _arglist[1])
        {
            switch ((eSTAGETABLETYPE)nType)
            {
                case eSTAGETABLETYPE.STAGE_DETAIL:
                    return this.m_dicStageDetailInfo;
                case eSTAGETABLETYPE.STAGE_INFO:
                    return this.m_dicStageInfo;
                case eSTAGETABLETYPE.STAGE_REWARD:
                    return this.m_dicStageRewardInfo;
				case eSTAGETABLETYPE.STAGE_CHAPTER:
					return this.m_dicChapterInfo;
            }
        }

        // A miss returns null through the break rather than throwing, because each branch checks
        // ContainsKey before indexing.
        int nStageUID = int.Parse(_arglist[1].ToString());
        switch ((eSTAGETABLETYPE)nType)
        {
            case eSTAGETABLETYPE.STAGE_DETAIL:
                if (this.m_dicStageDetailInfo.ContainsKey(nStageUID))
                {
                    return this.m_dicStageDetailInfo[nStageUID];
                }
                break;
            case eSTAGETABLETYPE.STAGE_INFO:
                if (this.m_dicStageInfo.ContainsKey(nStageUID))
                {
                    return this.m_dicStageInfo[nStageUID];
                }
                break;
            case eSTAGETABLETYPE.STAGE_REWARD:
                if (this.m_dicStageRewardInfo.ContainsKey(nStageUID))
                {
                    return this.m_dicStageRewardInfo[nStageUID];
                }
                break;
			case eSTAGETABLETYPE.STAGE_CHAPTER:
				if (this.m_dicChapterInfo.ContainsKey(nStageUID))
				{
					return this.m_dicChapterInfo[nStageUID];
				}
				break;
        }
        return null;
    }

    /// <summary>
    /// Stores an object under a type and UID: _arglist[0] is the type, _arglist[1] the UID and
    /// _arglist[2] the object. All three must be non-null or nothing happens.
    /// </summary>
    public void addCacheItem(params object[] _arglist)
    {
        if (null == _arglist)
        {
            return;
        }

        if (null == _arglist[0] || null == _arglist[1] || null == _arglist[2])
        {
            return;
        }

        int nType = int.Parse(_arglist[0].ToString());
        int nStageUID = int.Parse(_arglist[1].ToString());
        if (nType < (int)eSTAGETABLETYPE.STAGE_DETAIL || nType >= (int)eSTAGETABLETYPE.MAX)
        {
            return;
        }

        // Each branch casts with as, so an object of the wrong class for the type becomes null and
        // is dropped. An existing entry under the same UID is never replaced: the first object
        // added wins and later duplicates are ignored.
        switch ((eSTAGETABLETYPE)nType)
        {
            case eSTAGETABLETYPE.STAGE_DETAIL:
                StageDetailInfo cStageDetailInfo = _arglist[2] as StageDetailInfo;
                if (!this.m_dicStageDetailInfo.ContainsKey(nStageUID) && null != cStageDetailInfo)
                {
                    this.m_dicStageDetailInfo.Add(nStageUID, cStageDetailInfo);
                }
                break;
            case eSTAGETABLETYPE.STAGE_INFO:
                StageInfo cStageInfo = _arglist[2] as StageInfo;
                if (!this.m_dicStageInfo.ContainsKey(nStageUID) && null != cStageInfo)
                {
                    this.m_dicStageInfo.Add(nStageUID, cStageInfo);
                }
                break;
            case eSTAGETABLETYPE.STAGE_REWARD:
                StageRewardInfo cStageRewardInfo = _arglist[2] as StageRewardInfo;
                if (!this.m_dicStageRewardInfo.ContainsKey(nStageUID) && null != cStageRewardInfo)
                {
                    this.m_dicStageRewardInfo.Add(nStageUID, cStageRewardInfo);
                }
                break;
			case eSTAGETABLETYPE.STAGE_CHAPTER:
				ChapterInfo cChapterInfo = _arglist[2] as ChapterInfo;
				if (!this.m_dicChapterInfo.ContainsKey(nStageUID) && null != cChapterInfo)
				{
					this.m_dicChapterInfo.Add(nStageUID, cChapterInfo);
				}
				break;
        }
    }

    /// <summary>
    /// Builds one info object from a DataRow, caches it and returns the row's UID boxed as object;
    /// _nType chooses which of the four classes and column sets to use. T must match the type. If
    /// _out cannot be cast to that branch's class, no fields are set, and addCacheItem then drops
    /// the object too.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        // The UID is read first because every branch stores it and the cache uses it as the
        // dictionary key.
        int nUID = this.getIntToString(_cDataRow[STR_KEY_STAGE_UID].ToString());
        
        int nIndex = 0;

        // For a class T, default(T) is null, so this creates a fresh instance and replaces
        // whatever the caller passed in through ref.
        _out = (default(T) != null) ? default(T) : new T();

        switch (_nType)
        {
            case (int)eSTAGETABLETYPE.STAGE_DETAIL:
                {
                    StageDetailInfo cInfo = _out as StageDetailInfo;
                    if (null != cInfo)
                    {
                        // The stage attribute is stored as an element type by casting the column's
                        // integer.
                        cInfo.m_eAttr = (eELEMENTTYPE)this.getIntToString(_cDataRow[STR_KEY_STAGE_STAGE_ATTR].ToString());
                        
                        // An empty BG_PATH leaves m_strBGImgPath at its default. Otherwise the
                        // cell is used as a key into the background entries of ResourceManager,
                        // and the result is prefixed with STR_ROOT_PATH.
                        PATH_KEY_STRING = _cDataRow[STR_KEY_DETAIL_BG_PATH].ToString();
						if(null != PATH_KEY_STRING)
						{
							if(0 < PATH_KEY_STRING.Length)
							{
								// Remove(0, Length) empties the shared builder before each use, so
								// text from the previous column or row does not carry into this
								// path.
								PATH_KEY.Remove(0, PATH_KEY.Length).Append(STR_ROOT_PATH).Append(ResourceManager.getInstance().getValue(ResourceManager.TYPE_BACKGROUND, PATH_KEY_STRING));
								cInfo.m_strBGImgPath = PATH_KEY.ToString();
							}
						}
						
                        PATH_KEY_STRING = GLOBALDEFINE.STR_EMPTY_STRING;
                        // BGM is copied as written, with no root prefix and no resource lookup.
                        PATH_KEY_STRING = _cDataRow[STR_KEY_DETAIL_BGM].ToString();
						if(null != PATH_KEY_STRING)
						{
							if(0 < PATH_KEY_STRING.Length)
							{
								PATH_KEY.Remove(0, PATH_KEY.Length).Append(PATH_KEY_STRING);
								cInfo.m_strBGM = PATH_KEY.ToString();
							}
						}
						
                        PATH_KEY_STRING = GLOBALDEFINE.STR_EMPTY_STRING;
                        PATH_KEY_STRING = _cDataRow[STR_KEY_DETAIL_LOADING_IMG].ToString();
						if(null != PATH_KEY_STRING)
						{
							if(0 < PATH_KEY_STRING.Length)
							{
								PATH_KEY.Remove(0, PATH_KEY.Length).Append(PATH_KEY_STRING);
								// This is parsed with int.Parse rather than getIntToString, so the
								// cell must hold plain integer text whenever it is non-empty.
								cInfo.m_nLoadingImg = int.Parse(PATH_KEY.ToString());
							}
						}

                        cInfo.m_nUID = nUID;
                    }
                }
                break;
            case (int)eSTAGETABLETYPE.STAGE_INFO:
                {
                    StageInfo cInfo = _out as StageInfo;
                    if (null != cInfo)
                    {
                        cInfo.m_nUID = nUID;
                        // 1. 경험치
                        cInfo.m_nAccExp = this.getIntToString(_cDataRow[STR_KEY_STAGE_EXP].ToString());
                        // 2. 오라
                        cInfo.m_nTicketCount = this.getIntToString(_cDataRow[STR_KEY_STAGE_GOLD].ToString());
                        // 3. 이전스테이지 클리어 여부
                        cInfo.m_nLimitStage = this.getIntToString(_cDataRow[STR_KEY_STAGE_LIMIT_STAGE].ToString());
						// 4. 보스 몬스터 아이콘
						cInfo.m_strBossIcon = _cDataRow[STR_KEY_STAGE_BOSS_ICON].ToString();
						
                        // Monsters and items share one slot sequence. setStageUID writes at the
                        // current index, and setStageProperty writes at the same index and then
                        // advances it. So MON1 lands in slot 0, ITEM1 in 1, MON2 in 2, ITEM2 in 3,
                        // and so on up to MON5 in slot 8: nine slots in all.
                        nIndex = 0;
                        // 5. 등장하는 몬스터 정보
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON1_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON1_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM1_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM1_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON2_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON2_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM2_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM2_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON3_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON3_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM3_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM3_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON4_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON4_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM4_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_ITEM4_PROPERTY].ToString()));
                        cInfo.setStageUID(nIndex, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON5_UID].ToString()));
                        cInfo.setStageProperty(nIndex++, this.getIntToString(_cDataRow[STR_KEY_STAGE_MON5_PROPERTY].ToString()));

                        // 스테이지 번호
                        cInfo.m_nStageIdx = this.getIntToString(_cDataRow[STR_DATATABLE_STAGE_STAGE].ToString());

                        // 목록 표시할 스테이지 개수
                        if (_cDataRow.ContainsKey(STR_KEY_STAGE_LIST_COUNT))
                        {
                            cInfo.m_nStageCount = this.getIntToString(_cDataRow[STR_KEY_STAGE_LIST_COUNT].ToString());
                        }
						
                        // 보스UID
                        cInfo.m_nBossUID = this.getIntToString(_cDataRow[STR_KEY_STAGE_BOSS].ToString());
						// 경험치
						cInfo.m_nCharExp = this.getIntToString(_cDataRow[STR_KEY_STAGE_CEXP].ToString());
                        // 챕터
                        cInfo.m_nChapter = this.getIntToString(_cDataRow[STR_KEY_STAGE_CHAPTER].ToString());
                        // 난이도
                        cInfo.m_eLvOfDifficulty = (eDifficultyOfStage)this.getIntToString(_cDataRow[STR_KEY_STAGE_LVOFDIFFICULTY].ToString());
                        // 하루 도전 횟수
                        cInfo.m_nDailyJoinLimitCount = this.getIntToString(_cDataRow[STR_KEY_STAGE_DAILY_JOIN_LIMIT_COUNT].ToString());
                        // 오라 겸용티켓 타입
                        cInfo.m_eTicketType = (eTICKETTYPE)this.getIntToString(_cDataRow[STR_KEY_STAGE_TICKET_TYPE].ToString());
                        // 시간제한 1등
                        cInfo.m_nLimitTimeRank1 = this.getIntToString(_cDataRow[STR_KEY_STAGE_LIMIT_TIME_RANK_01].ToString());
                        // 시간제한 2등
                        cInfo.m_nLimitTimeRank2 = this.getIntToString(_cDataRow[STR_KEY_STAGE_LIMIT_TIME_RANK_02].ToString());
						// 첫클보상 아템 종류
						cInfo.m_eFirstRewardType = (eREWARDTYPE)this.getIntToString(_cDataRow[STR_KEY_STAGE_FIRST_REWARD_TYPE].ToString());
						// 첫클보상 아템
						cInfo.m_nFirstRewardValue = this.getIntToString(_cDataRow[STR_KEY_STAGE_FIRST_REWARD_VALUE].ToString());
						// 첫클보상 개수
						cInfo.m_nFirstRewardCount = this.getIntToString(_cDataRow[STR_KEY_STAGE_FIRST_REWARD_COUNT].ToString());
						
                        // A stage counts as a soul bonus stage only when both conditions hold:
                        // difficulty at or above ELITE and a boss UID above zero. An ELITE stage
                        // whose BOSS cell is 0 gets false.
                        if (cInfo.m_eLvOfDifficulty >= eDifficultyOfStage.ELITE && cInfo.m_nBossUID > 0)
                        {
                            cInfo.m_bIsSoulBonusStage = true;
                        }
                        else
                        {
                            cInfo.m_bIsSoulBonusStage = false;
                        }
                    }
                }
                break;
            case (int)eSTAGETABLETYPE.STAGE_REWARD:
                {
                    StageRewardInfo cInfo = _out as StageRewardInfo;
                    if (null != cInfo)
                    {
                        cInfo.m_nUID = nUID;
                        // 1. 추천점수
                        cInfo.m_nRecommandItemScore = this.getIntToString(_cDataRow[STR_KEY_REWARD_RECOMMAND_SCORE].ToString());
                        // 2. 시나리오 key
                        cInfo.m_strScenarioKey = _cDataRow[STR_KEY_REWARD_SCENARIO_KEY].ToString();
                        // 3. 시나리오 제목
                        cInfo.m_strScenarioTitle = _cDataRow[STR_KEY_REWARD_SCENARIO_TITLE].ToString();

                        // Reward slots pair one monster and one item per index.
                        // setStageRewardMonster writes at the index without moving it, and
                        // setStageRewardItem writes there and then advances it. So MON1 and ITEM1
                        // share slot 0, and MON5 and ITEM5 share slot 4.
                        nIndex = 0;
                        // 4. 보상 정보
                        cInfo.setStageRewardMonster(nIndex, this.getIntToString(_cDataRow[STR_KEY_REWARD_MON1_PREFAB_ID].ToString()));
                        cInfo.setStageRewardItem(nIndex++, this.getIntToString(_cDataRow[STR_KEY_REWARD_ITEM1_PREFAB_ID].ToString()));
                        cInfo.setStageRewardMonster(nIndex, this.getIntToString(_cDataRow[STR_KEY_REWARD_MON2_PREFAB_ID].ToString()));
                        cInfo.setStageRewardItem(nIndex++, this.getIntToString(_cDataRow[STR_KEY_REWARD_ITEM2_PREFAB_ID].ToString()));
                        cInfo.setStageRewardMonster(nIndex, this.getIntToString(_cDataRow[STR_KEY_REWARD_MON3_PREFAB_ID].ToString()));
                        cInfo.setStageRewardItem(nIndex++, this.getIntToString(_cDataRow[STR_KEY_REWARD_ITEM3_PREFAB_ID].ToString()));
                        cInfo.setStageRewardMonster(nIndex, this.getIntToString(_cDataRow[STR_KEY_REWARD_MON4_PREFAB_ID].ToString()));
                        cInfo.setStageRewardItem(nIndex++, this.getIntToString(_cDataRow[STR_KEY_REWARD_ITEM4_PREFAB_ID].ToString()));
                        cInfo.setStageRewardMonster(nIndex, this.getIntToString(_cDataRow[STR_KEY_REWARD_MON5_PREFAB_ID].ToString()));
                        cInfo.setStageRewardItem(nIndex++, this.getIntToString(_cDataRow[STR_KEY_REWARD_ITEM5_PREFAB_ID].ToString()));
                    }
                }
                break;
            case (int)eSTAGETABLETYPE.STAGE_CHAPTER:
                {
					ChapterInfo cInfo = _out as ChapterInfo;
					if (null != cInfo)
					{
						cInfo.m_nUID = nUID;

						// The NAME cell is a key into the chapter strings of StringsManager, not
						// the display name itself.
						cInfo.m_strName = StringsManager.getInstance().getStrings(StringsManager.IDX_CHAPTERDATA, _cDataRow[STR_KEY_CHAPTER_STAGE_NAME].ToString());
						cInfo.m_eELEMENTTYPE = (eELEMENTTYPE)this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_ATTR].ToString());
						cInfo.m_nLimitAccountLevel = this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LEVEL].ToString());
						cInfo.m_eLevelOfDifficulty = (eDifficultyOfStage)this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LVOFDIFFICULTY].ToString());
                        // When the WORLDMAP_TYPE cell reads as null, an error is logged and
                        // RAGNAHEIM is used, the same value GetWorldMapType returns for an unknown
                        // chapter.
                        if (null != _cDataRow[STR_KEY_CHAPTER_STAGE_WORLDMAP_TYPE])
                            cInfo.m_eWorldMapType = (ChapterInfo.eWorldMapType)this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_WORLDMAP_TYPE].ToString());
                        else
                        {
                            string strError = "ChapterTable에 WorldMapType이 빠져있습니다!!";
                            UnityEngine.Debug.LogError(strError);
                            cInfo.m_eWorldMapType = ChapterInfo.eWorldMapType.RAGNAHEIM;
                        }
						// The eighteen LIST columns are passed in column order, LIST_1 to LIST_18.
						// setStageUID takes no index, so this call order is the only ordering
						// ChapterInfo receives.
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_1].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_2].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_3].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_4].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_5].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_6].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_7].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_8].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_9].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_10].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_11].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_12].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_13].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_14].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_15].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_16].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_17].ToString()));
						cInfo.setStageUID(this.getIntToString(_cDataRow[STR_KEY_CHAPTER_STAGE_LIST_18].ToString()));
						
						PATH_KEY_STRING = GLOBALDEFINE.STR_EMPTY_STRING;
						// An empty BGM cell leaves m_strBGSoundPath at its default.
						PATH_KEY_STRING = _cDataRow[STR_KEY_CHAPTER_STAGE_BGM].ToString();
						if(null != PATH_KEY_STRING)
						{
							if(0 < PATH_KEY_STRING.Length)
							{
								PATH_KEY.Remove(0, PATH_KEY.Length).Append(PATH_KEY_STRING);
								cInfo.m_strBGSoundPath = PATH_KEY.ToString();
							}
						}

						// Keeps the static maximum chapter UID. For example, after chapters with
						// UIDs 1, 5 and 3 are parsed it holds 5.
						if(m_nMaxChapter < cInfo.m_nUID)
                            m_nMaxChapter = cInfo.m_nUID;
					}
                }
                break;
        }

        // Both checks hold after construction, so every parsed object goes to addCacheItem with
        // its table type and UID. If that UID already has an entry, the new object is not stored,
        // though it is still handed back through _out.
        if (null != this.m_delAddCacheItem && this.m_bUseCache)
        {
            this.m_delAddCacheItem((int)_nType, (int)nUID, _out);
        }

        // The UID is returned to the caller, boxed because the method returns object.
        return nUID;
    }
#endregion
#region UserFunction
	// 스테이지에 스테이지 넘버링과상황에 따른 플래그값을 단다
	public void SetStagePrevNext()
	{
		// Works on every StageInfo that getItemsAll currently returns for the stage-info type, so
		// it can link only stages already loaded. Run it after the stage table has been parsed.
		Dictionary<int, StageInfo> mapStageTmp = ManagerBase<StageManager>.getInstance().getItemsAll<int, StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO);

		Dictionary<int, StageInfo>.Enumerator dicStageTmp = mapStageTmp.GetEnumerator();

		List<StageInfo> listStage = new List<StageInfo>();
		while (dicStageTmp.MoveNext())
		{
			KeyValuePair<int, StageInfo> pair = dicStageTmp.Current;
			StageInfo cStage = pair.Value;
			// The sort key puts chapter first and listed stage count second: chapter 3 with count
			// 7 gives 3007. Chapter-first order holds only while counts stay below 1000, since
			// chapter 1 with count 1000 gives 2000, the same key as chapter 2 with count 0.
			cStage.m_nSortUID = cStage.m_nChapter * 1000 + cStage.m_nStageCount;
			listStage.Add(cStage);
		}
		
		// Sorts ascending by m_nSortUID. List.Sort is not stable, so stages with equal keys can
		// come out in any order.
		listStage.Sort
			(
				delegate(StageInfo _stage1, StageInfo _stage2)
				{
					if (_stage1.m_nSortUID < _stage2.m_nSortUID)
						return -1;

					if (_stage1.m_nSortUID > _stage2.m_nSortUID)
						return 1;

					return 0;
				}
			);

		// Each stage with a LIMIT_STAGE above zero is linked to the stage whose UID equals that
		// value: the required stage becomes its PREV_STAGE, and it becomes the required stage's
		// NEXT_STAGE. Find is a linear scan, so the loop costs on the order of n squared for n
		// stages. A LIMIT_STAGE that matches no loaded UID leaves both links untouched.
		for (int i = 0; i < listStage.Count; ++i)
		{
			if (listStage[i].m_nLimitStage > 0)
			{
				StageInfo cStage = listStage.Find(_cInfo => _cInfo.m_nUID == listStage[i].m_nLimitStage);
				if (cStage != null)
				{
					// 관계 연결
					listStage[i].PREV_STAGE = cStage;
					// If several stages name the same required stage, NEXT_STAGE ends up pointing
					// to the last of them in sorted order. The required stage is marked as not
					// last only when both stages are in the same chapter, so a stage whose
					// follower sits in another chapter keeps its m_bLastStage value.
					cStage.NEXT_STAGE = listStage[i];

					// 연결 셋팅
					if (listStage[i].PREV_STAGE.m_nChapter == listStage[i].m_nChapter)
					{ listStage[i].PREV_STAGE.m_bLastStage = false; }

				}
			}

		}
	}

	/// <summary>
	/// Looks up the chapter by UID through the cache and returns its world map type. It falls back
	/// to RAGNAHEIM when no chapter with that UID is stored.
	/// </summary>
	public ChapterInfo.eWorldMapType GetWorldMapType(int _nChapter)
	{
		ChapterInfo.eWorldMapType eWorldMapType = ChapterInfo.eWorldMapType.RAGNAHEIM;
		ChapterInfo info = getItem<ChapterInfo>((int)eSTAGETABLETYPE.STAGE_CHAPTER, _nChapter);
		if(info != null)
		{
			eWorldMapType = info.m_eWorldMapType;
		}

		return eWorldMapType;
	}
#endregion
}
