/*
 * Turns shop table rows into typed product objects, serves them by subtype index 0 to 8, and
 * handles the results of cash purchases. The constructor maps each subtype to a table name and a
 * key column. parsingDetailAndKey builds one product per row, and getList filters a subtype's
 * products by category or grade. Limited-time event products follow a separate path: init creates
 * m_dicShopLimit and m_dicAlreadyLimitList, setList_EventLimit builds m_dicLimitDataList from
 * them, and getItem and getList read that list for subtype 8. GetShopDataAll merges cash products
 * with store SKU prices and server sale windows, and two narrower getters filter its result
 * further; SuccessBuyIAP picks the message and UI follow-up after a purchase.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using System.Data;

/// <summary>
/// 상점 데이터 매니저 클래스
/// </summary>
public class ShopDataManager : ManagerBase<ShopDataManager>
{
    /// <summary>
    /// Subtype indexes that match positions in the table name and key arrays set up in the
    /// constructor. The switch statements in this class use the literal numbers, not these fields,
    /// so changing a value here does not change how anything is parsed or looked up.
    /// </summary>
    public static int TYPE_IAP = 0;
    public static int TYPE_GOLD = 1;
    public static int TYPE_KEY = 2;
    public static int TYPE_SOUL = 3;
    public static int TYPE_GUILD = 4;
    public static int TYPE_RAID = 5;
    public static int TYPE_ARENA = 6;
    public static int TYPE_SUMMON = 7;
    public static int TYPE_EVENT_LIMIT = 8;
    private static int TYPE_MAX;

    /// <summary>
    /// Server list of cash shop entries, each with a shop key, a start and end date, and
    /// quantities. GetShopDataAll returns null while this is null, and SuccessBuyIAP walks it to
    /// match a purchased shop key.
    /// </summary>
    public List<CashShop> m_CashShopList = null;            //수시 IAP 상품 데이터 리스트

    /// <summary>
    /// init sets this to the Unix epoch, so IsNeedRefreshEventShopInfo reports true until this is
    /// moved to the current server day.
    /// </summary>
    public DateTime m_dtRefreshedDate;

    /// <summary>
    /// Limited-sale tables keyed by int, each with a start and end date, a sequence and an item
    /// chart list. init creates it, clearValues empties it, and IsCurrentEventShop drops tables
    /// whose window does not contain now.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, ShopLimitTable> m_dicShopLimit = null;   //이벤트 한정 구매 데이터

    public long m_lEventShopEndTime_Limit = 0;  //한정판매 이벤트 상점의 이벤트 종료 시간
    /// <summary>
    /// Stays null until setList_EventLimit first runs, and each run rebuilds it from scratch.
    /// getItem and getList read it for subtype 8 without creating it, so setList_EventLimit has to
    /// run before either is called with 8.
    /// </summary>
    public Dictionary<int, ShopEventLimitData> m_dicLimitDataList = null;       //한정 판매 이벤트 상점 상품 리스트
    /// <summary>
    /// Uses the same keys as m_dicShopLimit, widened to long. setList_EventLimit marks a product as
    /// bought when any ShopLimit under its table's key names the same item.
    /// </summary>
    public Dictionary<long, List<ShopLimit>> m_dicAlreadyLimitList; //구매했을 한정품목 리스트
    /// <summary>
    /// IsCurrentEventShop removes any package whose start and end dates do not contain the current
    /// time.
    /// </summary>
    public Dictionary<long, CashPackage> m_dicCashPackageList; //서버에서 받아온 이벤트 패키지 리스트
    public Dictionary<long, ShopPackage> m_dicBoughtCashPackageList; //클라이언트에 저장된 한정 및 이벤트 패키지 리스트

    /// <summary>
    /// Per-subtype caches keyed by product key: addCacheItem fills them and getCachedItem reads
    /// them. The constructor creates them only when m_bUseCache is true. Subtypes 3 and 7 share one
    /// summon dictionary.
    /// </summary>
    private Dictionary<int, ShopIAPData> m_dicShopIAP;
    private Dictionary<int, ShopGoldData> m_dicShopGold;
    private Dictionary<int, ShopActionPointData> m_dicShopActionPoint;
    private Dictionary<int, ShopSummonData> m_dicShopSummon;
    private Dictionary<int, ShopGuildData> m_dicShopGuild;
    private Dictionary<int, ShopRaidData> m_dicShopRaid;
    private Dictionary<int, ShopArenaData> m_dicShopArena;

    public CashGrowth m_cGrowthPackage;

    /// <summary>
    /// SuccessBuyIAP stores this, and EventPackageRefresh reads it later when the server reply
    /// arrives, so it holds the value from the most recent purchase call. In every branch a
    /// positive value selects the alternative message key.
    /// </summary>
    private int m_nFirstMonthly;

    /// <summary>
    /// The column of every shop table that holds the product name's key in the shop strings.
    /// </summary>
    private const string STR_COL_NAME = "ProductName";

    /// <summary>
    /// Chooses which branch of SuccessBuyIAP handles a finished purchase.
    /// </summary>
    public enum eBillingShopType 
    {
        EBST_IAP            = 0,            //일반 아이템 상품 케이스
        EBST_EVENT_PACKEGE  = 1,            //이벤트 패키지 상품 케이스
        EBST_GROWTH_PACKAGE = 2,            //레벨업 성장 패키지
    }

    /// <summary>
    /// 생성자
    /// </summary>
    public ShopDataManager()
    {
        // Table names indexed by subtype. Indexes 3 and 7 name the same table, so summon products
        // loaded under either subtype come from one source. The array is set only when the base
        // has not already set it.
        if (m_arrTableName == null)
            m_arrTableName = new string[] {    "ShopIap",  // 0 TYPE_IAP
										        "ShopGold",  // 1 TYPE_GOLD
												"ShopActionPoint",  // 2 TYPE_KEY
												"ShopSummon",  // 3 TYPE_SOUL
                                                "ShopGuildItem",  // 4 TYPE_GUILD
                                                "ShopDungeon",  // 5 TYPE_RAID
                                                "ShopArena",  // 6 TYPE_ARENA
                                                "ShopSummon",  // 7 TYPE_SUMMON
                                                "Chapter_Limit"}; // 8 TYPE_EVENT

        // Key column for each subtype. parsingDetailAndKey reads a row's key from this column and
        // rejects any _nType outside this nine-entry array, which leaves 0 to 8.
        if (m_arrTableKey == null)
            m_arrTableKey = new string[] {    "ProductIndex", // 0 TYPE_IAP
												"ProductIndex",  // 1 TYPE_GOLD
												"ProductIndex",  // 2 TYPE_KEY
												"ProductIndex",  // 3 TYPE_SOUL
                                                "ProductIndex",  // 4 TYPE_GUILD
                                                "ProductIndex",  // 5 TYPE_RAID
                                                "ProductIndex",  // 6 TYPE_ARENA
												"ProductIndex", // 7 TYPE_SUMMON
                                                "UID" };  // 8 TYPE_EVENT_LIMIT

        // With caching off, the block below is skipped, the cache dictionaries are not created,
        // and the cache step at the end of parsingDetailAndKey does not run.
        m_bUseCache = false;
        m_delGetCachedItem = null;
        m_delAddCacheItem = null;

        // Each dictionary is created only if it is still null, so running this again would keep
        // entries already present.
        if (m_bUseCache)
        {
            if (m_dicShopIAP == null)
                m_dicShopIAP = new Dictionary<int, ShopIAPData>();

            if (m_dicShopGold == null)
                m_dicShopGold = new Dictionary<int, ShopGoldData>();

            if (m_dicShopActionPoint == null)
                m_dicShopActionPoint = new Dictionary<int, ShopActionPointData>();

            if (m_dicShopSummon == null)
                m_dicShopSummon = new Dictionary<int, ShopSummonData>();

            if (m_dicShopGuild == null)
                m_dicShopGuild = new Dictionary<int, ShopGuildData>();

            if (m_dicShopRaid == null)
                m_dicShopRaid = new Dictionary<int, ShopRaidData>();

            if (m_dicShopArena == null)
                m_dicShopArena = new Dictionary<int, ShopArenaData>();
        }
    }

    /// <summary>
    /// 소멸자
    /// </summary>
    ~ShopDataManager()
    {
        // Runs on garbage collection. The dictionaries are emptied through clearValues first,
        // which also resets base state, and the references are dropped afterward.
        clearValues();
        m_dicShopGuild = null;
        m_dicShopRaid = null;
        m_dicShopArena = null;
        m_dicShopLimit = null;
        m_dicShopIAP = null;
        m_dicShopGold = null;
        m_dicShopActionPoint = null;
        m_dicShopSummon = null;
    }

    /// <summary>
    /// Empties the dictionaries but keeps the objects so they can be refilled. Each is null-checked
    /// because the cache dictionaries may never have been created. m_dicLimitDataList,
    /// m_dicAlreadyLimitList, m_dicCashPackageList, m_dicBoughtCashPackageList and m_CashShopList
    /// are left untouched.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();

        if (m_dicShopIAP != null)
            m_dicShopIAP.Clear();

        if (m_dicShopGold != null)
            m_dicShopGold.Clear();

        if (m_dicShopActionPoint != null)
            m_dicShopActionPoint.Clear();

        if (m_dicShopSummon != null)
            m_dicShopSummon.Clear();

        if (m_dicShopGuild != null)
            m_dicShopGuild.Clear();

        if (m_dicShopRaid != null)
            m_dicShopRaid.Clear();

        if (m_dicShopArena != null)
            m_dicShopArena.Clear();

        if (m_dicShopLimit != null)
            m_dicShopLimit.Clear();
    }

    /// <summary>
    /// 캐시 리스트에 아이템 얻기 함수
    /// </summary>
    public object getCachedItem(params object[] _arglist)
    {
        // The arguments are the subtype in slot 0 and either null or a product key in slot 1. A
        // null array or a null subtype returns null.
        if (_arglist == null)
            return null;

        if (_arglist[0] == null)
            return null;

        // The subtype is parsed from its text, so a boxed int and a numeric string both work. Text
        // that is not a number makes int.Parse throw.
        int nSubType = int.Parse(_arglist[0].ToString());

        // Subtype 8 passes this check but has no case in either switch below, so it always ends at
        // the final return null.
        if ((nSubType < 0) || (nSubType >= 9))
            return null;

        // index만 있다면
        if (_arglist[1] == null)
        {
            // With no key given, the whole dictionary for the subtype is returned, and 3 and 7
            // both return the summon dictionary.
            switch (nSubType)
            {
                case 0: return m_dicShopIAP;
                case 1: return m_dicShopGold;
                case 2: return m_dicShopActionPoint;
                case 3: return m_dicShopSummon;
                case 4: return m_dicShopGuild;
                case 5: return m_dicShopRaid;
                case 6: return m_dicShopArena;
                case 7: return m_dicShopSummon;
            }

            
        }
        else
        {
            // With a key given, one product is returned; a missing key breaks out of the switch to
            // the null return.
            int nIndex = int.Parse(_arglist[1].ToString());

            switch (nSubType)
            {
                case 0:
                    {
                        if (m_dicShopIAP.ContainsKey(nIndex))
                            return m_dicShopIAP[nIndex];
                    }
                    break;
                case 1:
                    {
                        if (m_dicShopGold.ContainsKey(nIndex))
                            return m_dicShopGold[nIndex];
                    }
                    break;


                case 2:
                    {
                        if (m_dicShopActionPoint.ContainsKey(nIndex))
                            return m_dicShopActionPoint[nIndex];
                    }
                    break;
                // The summon subtypes share one dictionary, so a product cached under 3 can be
                // found under 7 and the other way round.
                case 3: case 7:
                    {
                        if (m_dicShopSummon.ContainsKey(nIndex))
                            return m_dicShopSummon[nIndex];
                    }
                    break;
                case 4:
                    {
                        if (m_dicShopGuild.ContainsKey(nIndex))
                            return m_dicShopGuild[nIndex];
                    }
                    break;
                case 5:
                    {
                        if (m_dicShopRaid.ContainsKey(nIndex))
                            return m_dicShopRaid[nIndex];
                    }
                    break;
                case 6:
                    {
                        if (m_dicShopArena.ContainsKey(nIndex))
                            return m_dicShopArena[nIndex];
                    }
                    break;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 아이템 캐시시킴 함수
    /// </summary>
    public void addCacheItem(params object[] _arglist)
    {
        // The arguments are the subtype in slot 0, the product key in slot 1 and the product
        // object in slot 2, and all three must be non-null.
        if (_arglist == null)
            return;

        if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
            return;

        // 추가시키는 타입
        int nSubType = int.Parse(_arglist[0].ToString());	// 서브 테이블 타입.
        int nIndex = int.Parse(_arglist[1].ToString());		// 테이블의 인덱스 넘버.

        // Subtype 8 passes this range check but has no case below, so nothing is stored for it.
        if (nSubType < 0 || nSubType >= 9)
            return;

        switch (nSubType)
        {
            case 0:
                // The as cast gives null when the object's type does not fit the subtype. For
                // example, a ShopGoldData passed with subtype 0 is ignored.
                ShopIAPData pcShopIAP = _arglist[2] as ShopIAPData;
                // The first product stored under a key stays; a later add with the same key is
                // skipped silently rather than replacing it or throwing.
                if (!m_dicShopIAP.ContainsKey(nIndex) && pcShopIAP != null)
                    m_dicShopIAP.Add(nIndex, pcShopIAP);
                break;
            case 1:
                ShopGoldData pcShopGold = _arglist[2] as ShopGoldData;
                if (!m_dicShopGold.ContainsKey(nIndex) && pcShopGold != null)
                    m_dicShopGold.Add(nIndex, pcShopGold);
                break;
            case 2:
                ShopActionPointData pcShopActionPoint = _arglist[2] as ShopActionPointData;
                if (!m_dicShopActionPoint.ContainsKey(nIndex) && pcShopActionPoint != null)
                    m_dicShopActionPoint.Add(nIndex, pcShopActionPoint);
                break;
            case 3: case 7:
                ShopSummonData pcShopSummon = _arglist[2] as ShopSummonData;
                if (!m_dicShopSummon.ContainsKey(nIndex) && pcShopSummon != null)
                    m_dicShopSummon.Add(nIndex, pcShopSummon);
                break;
            case 4:
                ShopGuildData pcShopGuild = _arglist[2] as ShopGuildData;
                if (!m_dicShopGuild.ContainsKey(nIndex) && pcShopGuild != null)
                    m_dicShopGuild.Add(nIndex, pcShopGuild);
                break;
            case 5:
                ShopRaidData pcShopRaid = _arglist[2] as ShopRaidData;
                if (!m_dicShopRaid.ContainsKey(nIndex) && pcShopRaid != null)
                    m_dicShopRaid.Add(nIndex, pcShopRaid);
                break;
            case 6:
                ShopArenaData pcShopArena = _arglist[2] as ShopArenaData;
                if (!m_dicShopArena.ContainsKey(nIndex) && pcShopArena != null)
                    m_dicShopArena.Add(nIndex, pcShopArena);
                break;
        }
    }

    /// <summary>
    /// 엑셀로 읽어들인 테이블의 상정 항목에서 테이블 실제 데이터 스트럭쳐를 분석하여서 리스트에 추가시키는 함수.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        // Builds one product of type T from a table row and returns the row's key. An out-of-range
        // _nType returns null and leaves _out unchanged.
        if ((_nType < 0) || (_nType >= m_arrTableKey.Length))
            return null;

        // 셋팅할 키 값을 얻어옴.
        object objKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        // Receives the icon resource name from the row in each case below.
        string strTempPath = string.Empty;

        // 데이터 오브젝트 생성하여 데이터를 저장.
        _out = new T();

        // Each case casts _out with as. If T does not fit the subtype, the cast is null and the
        // new object keeps its default fields. Subtype 8 has no case, so for it only the bare new
        // T and the key come back.
        switch (_nType)
        {
            case 0:
                ShopIAPData pcShopIAPData = _out as ShopIAPData;
                if (pcShopIAPData != null)
                {
                    // objKey is boxed, so this unboxing cast only succeeds when getIntToString
                    // hands back a boxed int.
                    pcShopIAPData.m_nUID = (int)objKey;
                    // The display name comes from string table category 14, looked up by the
                    // ProductName column. Every "@" in it becomes a line break, so "A@B" shows as
                    // two lines.
                    pcShopIAPData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopIAPData.m_strName = pcShopIAPData.m_strName.Replace("@", "\n");
                    pcShopIAPData.m_strShopKey = _cDataRow["ShopKey"].ToString();
                    // The provide type later decides the PERIOD handling in SuccessBuyIAP and
                    // GetShopDataAll. The show flag drives the UNSHOW filter in GetShopCashData.
                    pcShopIAPData.m_eProvideType = (ShopIAPData.eProvieType)getIntToString(_cDataRow["ProvideType"].ToString()); 
                    pcShopIAPData.m_eShowType = (ShopIAPData.eShopShow)getIntToString(_cDataRow["ShowOnOff"].ToString());
                    // The category is fixed to cash, which is the category GetShopDataAll asks
                    // getList for. Any other value here would leave IAP products out of that list.
                    pcShopIAPData.m_eProductType = UIShop.eShopCategoryType.ESCT_CASH;
                    pcShopIAPData.m_eCostType = COMMONTYPE.eCOSTTYPE.IAP;
                    pcShopIAPData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        // The icon is resolved only when ResourceManager knows the name under
                        // category 2. Otherwise the atlas path and sprite name keep their
                        // defaults.
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            // The stored atlas path is STR_ROOT_PATH with the resource manager's
                            // atlas path appended.
                            pcShopIAPData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopIAPData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;
            case 1:
                ShopGoldData pcShopGoldData = _out as ShopGoldData;
                if (pcShopGoldData != null)
                {
                    pcShopGoldData.m_nUID = (int)objKey;
                    pcShopGoldData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopGoldData.m_strName = pcShopGoldData.m_strName.Replace("@", "\n");
                    // Gold products are bought with cash: the count and the NeedCash price come
                    // from the row, and the cost type is fixed.
                    pcShopGoldData.m_nCount = getIntToString(_cDataRow["Count"].ToString());
                    pcShopGoldData.setCost(getFloatToString(_cDataRow["NeedCash"].ToString()));
                    pcShopGoldData.m_eCostType = COMMONTYPE.eCOSTTYPE.CASH;
                    pcShopGoldData.m_eProductType = UIShop.eShopCategoryType.ESCT_GOLD;
                    pcShopGoldData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopGoldData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopGoldData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;


            case 2:
                ShopActionPointData pcShopActionPointData = _out as ShopActionPointData;
                if (pcShopActionPointData != null)
                {
                    pcShopActionPointData.m_nUID = (int)objKey;
                    pcShopActionPointData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopActionPointData.m_strName = pcShopActionPointData.m_strName.Replace("@", "\n");
                    // The PremiumMember column becomes the minimum VIP level needed to buy this
                    // action point product.
                    pcShopActionPointData.m_nLimitVIPLevel = getIntToString(_cDataRow["PremiumMember"].ToString());
                    pcShopActionPointData.m_nCount = getIntToString(_cDataRow["Count"].ToString());
                    pcShopActionPointData.setCost(getFloatToString(_cDataRow["NeedCash"].ToString()));
                    pcShopActionPointData.m_eCostType = COMMONTYPE.eCOSTTYPE.CASH;
                    pcShopActionPointData.m_eProductType = UIShop.eShopCategoryType.ESCT_AP;
                    pcShopActionPointData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopActionPointData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopActionPointData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;


            case 3: case 7:
                ShopSummonData pcShopSummonData = _out as ShopSummonData;
                if (pcShopSummonData != null)
                {
                    pcShopSummonData.m_nUID = (int)objKey;
                    pcShopSummonData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopSummonData.m_strName = pcShopSummonData.m_strName.Replace("@", "\n");

                    // 이벤트 아이템 뽑기일 경우
                    if (_cDataRow.ContainsKey("SummonCategoryCode"))
                    {
                        // The category code in the table starts at 1 while the enum starts at 0,
                        // so a table value of 1 becomes enum value 0.
                        pcShopSummonData.m_eItemInvenType = (UIInventoryItemList.eItemListType)(getIntToString(_cDataRow["SummonCategoryCode"].ToString()) - 1);
                    }

                    if (_cDataRow.ContainsKey("TargetUID"))
                    {
                        pcShopSummonData.m_nTargetUID = getIntToString(_cDataRow["TargetUID"].ToString());
                    }

                    pcShopSummonData.m_nCount = getIntToString(_cDataRow["Count"].ToString());
                    // Unlike the other subtypes, summon products take their cost type from the
                    // table instead of a fixed value.
                    pcShopSummonData.m_eCostType = (COMMONTYPE.eCOSTTYPE)getIntToString(_cDataRow["NeedCostType"].ToString());
                    pcShopSummonData.setCost(getFloatToString(_cDataRow["Cost"].ToString()));
                    if (_cDataRow.ContainsKey("FreeDuration"))
                    {
                        // getList case 7 reads this free cooldown, and a value of zero or less
                        // makes a normal summon product a candidate for skipping.
                        pcShopSummonData.m_lMaxFreeCoolTime = getIntToString(_cDataRow["FreeDuration"].ToString());
                    }
                    if (_cDataRow.ContainsKey("ShowOnOff"))
                    {
                        // A ShowOnOff of 1 files the product under normal summon, and any other
                        // value files it under special summon. Without the column, the category
                        // keeps the default of the new object.
                        pcShopSummonData.m_eProductType = getIntToString(_cDataRow["ShowOnOff"].ToString()) == 1
                                                            ? UIShop.eShopCategoryType.ESCT_SUMMON
                                                            : UIShop.eShopCategoryType.ESCT_SUMMON_SPECIAL;
                    }
                    pcShopSummonData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopSummonData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopSummonData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;
            case 4:
                ShopGuildData pcShopGuildData = _out as ShopGuildData;
                if (pcShopGuildData != null)
                {
                    pcShopGuildData.m_nUID = (int)objKey;
                    pcShopGuildData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopGuildData.m_strName = pcShopGuildData.m_strName.Replace("@", "\n");
                    // Guild products take their category from EventGoodsType, converted from
                    // 1-based to 0-based, so 1 becomes enum value 0. No ProductEffList is read, so
                    // the impact image type stays at its default.
                    pcShopGuildData.m_eProductType = (UIShop.eShopCategoryType)(getIntToString(_cDataRow["EventGoodsType"].ToString()) - 1);
                    pcShopGuildData.m_nTargetUID = getIntToString(_cDataRow["TargetUID"].ToString());
                    pcShopGuildData.m_nLimitGuildLV = getIntToString(_cDataRow["LimitGuildLevel"].ToString());
                    // The price is paid in guild contribution, read from the NeedContribute
                    // column.
                    pcShopGuildData.setCost(getFloatToString(_cDataRow["NeedContribute"].ToString()));
                    pcShopGuildData.m_eCostType = COMMONTYPE.eCOSTTYPE.CONTRIBUTION;

                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopGuildData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopGuildData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;
            case 5:
                ShopRaidData pcShopRaidData = _out as ShopRaidData;
                if (pcShopRaidData != null)
                {
                    pcShopRaidData.m_nUID = (int)objKey;
                    pcShopRaidData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopRaidData.m_strName = pcShopRaidData.m_strName.Replace("@", "\n");
                    // Raid products are always filed under the raid category, and getList case 5
                    // ignores the category argument anyway.
                    pcShopRaidData.m_eProductType = UIShop.eShopCategoryType.ESCT_RAID;

                    if (_cDataRow.ContainsKey("TargetItemType"))
                    {
                        pcShopRaidData.m_eItemInvenType = (UIInventoryItemList.eItemListType)(getIntToString(_cDataRow["TargetItemType"].ToString()) - 1);
                    }

                    pcShopRaidData.m_nTargetUID = getIntToString(_cDataRow["TargetUID"].ToString());
                    pcShopRaidData.m_nCount = getIntToString(_cDataRow["Count"].ToString());
                    pcShopRaidData.setCost(getFloatToString(_cDataRow["NeedDungeonScore"].ToString()));
                    // Here EventGoodsType fills the element type as is, with no minus one, unlike
                    // the guild case where it picks the category.
                    pcShopRaidData.m_eElementType = (UIShop.eShopProductType)getIntToString(_cDataRow["EventGoodsType"].ToString());
                    pcShopRaidData.m_eCostType = COMMONTYPE.eCOSTTYPE.DUNGEON;

                    // Grade and required chapter are optional. getList filters raid products on
                    // m_nItemGrade when asked for a grade other than 0.
                    if (_cDataRow.ContainsKey("LimitTargetGrade"))
                    {
                        pcShopRaidData.m_nItemGrade = getIntToString(_cDataRow["LimitTargetGrade"].ToString());
                    }
                    
                    if (_cDataRow.ContainsKey("LimitChapter"))
                    {
                        pcShopRaidData.m_nClearChapter = getIntToString(_cDataRow["LimitChapter"].ToString());
                    }

                    pcShopRaidData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopRaidData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopRaidData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                }
                break;
            case 6:
                ShopArenaData pcShopArenaData = _out as ShopArenaData;
                if (pcShopArenaData != null)
                {
                    // Arena products mirror the raid case but are priced in arena points with the
                    // BATTLE cost type, and the icon is resolved before the impact image type is
                    // read.
                    pcShopArenaData.m_eProductType = UIShop.eShopCategoryType.ESCT_ARENA;
                    pcShopArenaData.m_nUID = (int)objKey;
                    pcShopArenaData.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(14, _cDataRow[STR_COL_NAME].ToString());
                    pcShopArenaData.m_strName = pcShopArenaData.m_strName.Replace("@", "\n");
                    pcShopArenaData.m_eElementType = (UIShop.eShopProductType)getIntToString(_cDataRow["EventGoodsType"].ToString());

                    if (_cDataRow.ContainsKey("TargetItemType"))
                    {
                        pcShopArenaData.m_eItemInvenType = (UIInventoryItemList.eItemListType)(getIntToString(_cDataRow["TargetItemType"].ToString()) - 1);
                    }

                    pcShopArenaData.m_nTargetUID = getIntToString(_cDataRow["TargetUID"].ToString());
                    pcShopArenaData.m_nCount = getIntToString(_cDataRow["Count"].ToString());
                    pcShopArenaData.setCost(getFloatToString(_cDataRow["NeedArenaPoint"].ToString()));
                    pcShopArenaData.m_eCostType = COMMONTYPE.eCOSTTYPE.BATTLE;
                    strTempPath = _cDataRow["ItemIconResName"].ToString();

                    if (strTempPath != null)
                    {
                        if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strTempPath) == true)
                        {
                            pcShopArenaData.m_strIconAtlasPath = ShopDataManager.STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strTempPath);
                            pcShopArenaData.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strTempPath);
                        }
                    }
                    pcShopArenaData.m_eImpactImageType = (ShopDataBase.eImpactImageType)getIntToString(_cDataRow["ProductEffList"].ToString());

                    if (_cDataRow.ContainsKey("LimitTargetGrade"))
                    {
                        pcShopArenaData.m_nItemGrade = getIntToString(_cDataRow["LimitTargetGrade"].ToString());
                    }

                    if (_cDataRow.ContainsKey("LimitChapter"))
                    {
                        pcShopArenaData.m_nClearChapter = getIntToString(_cDataRow["LimitChapter"].ToString());
                    }
                }
                break;
        }

        // Products go to the cache only when a delegate is set and caching is on, and the
        // constructor turns both off. The key is returned for the caller to file _out under.
        if (m_delAddCacheItem != null && m_bUseCache)
            m_delAddCacheItem(_nType, (int)objKey, _out);

        // 키 값을 얻어온거 리턴
        return objKey;
    }

    /// <summary>
    /// Subtype 8 is served from m_dicLimitDataList, using an int parsed from the key's text. A
    /// missing key gives default(T), which is null for reference types. Other subtypes go to the
    /// base without _strQuery.
    /// </summary>
    public override T getItem<T>(int _nType, object _objArgKey, string _strQuery = null)
    {
        if (_nType == 8)
        {
            // The (T)(object) cast throws InvalidCastException if T cannot hold a
            // ShopEventLimitData.
            return (m_dicLimitDataList.ContainsKey(int.Parse(_objArgKey.ToString())) == false) ? default(T) : (T)(object)(m_dicLimitDataList[int.Parse(_objArgKey.ToString())]);
        }

        return base.getItem<T>(_nType, _objArgKey);
    }

    /// <summary>
    /// Each call replaces the limit and package dictionaries with empty ones, discarding earlier
    /// contents, and resets the refresh date so the next refresh check returns true. It always
    /// returns true.
    /// </summary>
    public override bool init()
    {
        m_dtRefreshedDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        m_dicShopLimit = new Dictionary<int, ShopLimitTable>(); 

        m_dicAlreadyLimitList = new Dictionary<long, List<ShopLimit>>();
        m_dicCashPackageList = new Dictionary<long, CashPackage>();
        m_dicBoughtCashPackageList = new Dictionary<long, ShopPackage>();

        return true;
    }

    /// <summary>
    /// 상점 종류에 따라 상점에 해당하는 아이템 리스트를 얻어오는 함수.
    /// </summary>
    public List<ShopDataBase> getList(int _nIndex, UIShop.eShopCategoryType _Type, int _nItemGrade = 0)
    {
        //_nIndex = 0 (TYPE_IAP)            : 캐시 상점
        //_nIndex = 1 (TYPE_GOLD)           : 골드 상점
        //_nIndex = 2 (TYPE_KEY)            : 행동력 상점
        //_nIndex = 3 (TYPE_SOUL)           : 소환 상점
        //_nIndex = 4 (TYPE_GUILD)          : 길드 상점
        //_nIndex = 5 (TYPE_RAID)           : Raid 상점
        //_nIndex = 6 (TYPE_ARENA)          : 투기장 상점
        //_nIndex = 7 (TYPE_SUMMON)         : 소환 상점
        //_nIndex = 8 (TYPE_EVENT_LIMIT)    : 한정 판매 이벤트 상점
        List<ShopDataBase> cList = new List<ShopDataBase>();

        // Negative indexes return null. Indexes that pass this check but match no case below
        // return the empty list.
        if (_nIndex < 0 || _nIndex > 9) return null;

        switch (_nIndex)
        {
            case 0: 
                // getItemsAll returns every parsed product of the subtype, and cases 0 to 4 keep
                // only those whose category equals _Type.
                Dictionary<int, ShopIAPData> dicShopIAP = base.getItemsAll<int, ShopIAPData>(_nIndex);
                foreach(KeyValuePair<int, ShopIAPData> iter in dicShopIAP)
                {
                    ShopIAPData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                break;
            case 1: 
                Dictionary<int, ShopGoldData> dicShopGold = base.getItemsAll<int, ShopGoldData>(_nIndex);
                foreach (KeyValuePair<int, ShopGoldData> iter in dicShopGold)
                {
                    ShopGoldData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                break;
            case 2: 
                Dictionary<int, ShopActionPointData> dicShopActionPoint = base.getItemsAll<int, ShopActionPointData>(_nIndex);
                foreach (KeyValuePair<int, ShopActionPointData> iter in dicShopActionPoint)
                {
                    ShopActionPointData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                break;
            case 3:
                Dictionary<int, ShopSummonData> dicShopSummon = base.getItemsAll<int, ShopSummonData>(_nIndex);
                foreach (KeyValuePair<int, ShopSummonData> iter in dicShopSummon)
                {
                    ShopSummonData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                break;
            case 4:
                Dictionary<int, ShopGuildData> dicShopGuild = base.getItemsAll<int, ShopGuildData>(_nIndex);
                foreach (KeyValuePair<int, ShopGuildData> iter in dicShopGuild)
                {
                    ShopGuildData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                break;
            case 5:
                Dictionary<int, ShopRaidData> dicShopRaid = base.getItemsAll<int, ShopRaidData>(_nIndex);
                foreach (KeyValuePair<int, ShopRaidData> iter in dicShopRaid)
                {
                    ShopRaidData cData = iter.Value;
                    // Raid and arena ignore _Type and filter on grade instead. A grade of 0 keeps
                    // every product, and any other value keeps only exact matches; for example, 3
                    // keeps only grade 3 products.
                    if (_nItemGrade == 0)
                        cList.Add(cData);
                    else
                    {
                        if (cData.m_nItemGrade == _nItemGrade)
                            cList.Add(cData);
                    }
                }
                break;
            case 6:
                Dictionary<int, ShopArenaData> dicShopArena = base.getItemsAll<int, ShopArenaData>(_nIndex);
                foreach (KeyValuePair<int, ShopArenaData> iter in dicShopArena)
                {
                    ShopArenaData cData = iter.Value;
                    if (_nItemGrade == 0)
                        cList.Add(cData);
                    else
                    {
                        if (cData.m_nItemGrade == _nItemGrade)
                            cList.Add(cData);
                    }
                }
                break;
            case 7:
                Dictionary<int, ShopSummonData> dicSummonData = base.getItemsAll<int, ShopSummonData>(_nIndex);
                foreach (KeyValuePair<int, ShopSummonData> iter in dicSummonData)
                {
                    ShopSummonData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                    {
                        // Among normal summon products, one with no free cooldown is dropped once
                        // the user's opened chapter reaches OPEN_LIMIT_CHAPTER. Products with a
                        // cooldown above 0, and special summon products, always stay.
                        if (cData.m_eProductType == UIShop.eShopCategoryType.ESCT_SUMMON
                            && cData.m_lMaxFreeCoolTime <= 0
                            && UserInfo.getInstance().m_nOpenChapterID >= GlobalVariables.OPEN_LIMIT_CHAPTER)
                            continue; //조각/장비 소환 스킵

                        cList.Add(cData);
                    }
                }
                break;

            case 8:
                // setList_EventLimit files every product it builds under ESCT_EVENT, so only a
                // request for that category returns anything here.
                foreach (KeyValuePair<int, ShopEventLimitData> iter in m_dicLimitDataList)
                {
                    ShopEventLimitData cData = iter.Value;
                    if (cData.m_eProductType == _Type)
                        cList.Add(cData);
                }
                
                break;
        }

        return cList;
    }

    /// <summary>
    /// 한정 판매 이벤트 리스트 정렬
    /// </summary>
    public void setList_EventLimit()
    {
        // Makes two passes over m_dicShopLimit. The first gathers the distinct item codes of
        // tables running now and fetches them from ItemManager in one call. The second builds one
        // product per chart entry using those items.
        if (m_dicLimitDataList == null)
            m_dicLimitDataList = new Dictionary<int, ShopEventLimitData>();

        // Cleared first, so a run that returns early below leaves an empty list instead of stale
        // products.
        m_dicLimitDataList.Clear();

        ShopEventLimitData cData = null;

        int nIndex = 0;

        DateTime tempdtToday = new DateTime();

        DateTime tempdtEndDate = new DateTime();

        ItemBase cItembase = null;

        List<int> list = new List<int>();

        foreach (KeyValuePair<int, ShopLimitTable> iter in m_dicShopLimit)
        {
            tempdtToday = Common.Util.GetDateTime(iter.Value.startDate);
            tempdtEndDate = Common.Util.GetDateTime(iter.Value.endDate);

            // Tables whose start and end dates do not contain the current time contribute nothing.
            // The same test is repeated in the second pass.
            if (!Common.Util.IsBeetweenDateTime_Now(tempdtToday, tempdtEndDate))
            {
                continue;
            }

            for (nIndex = 0; nIndex < iter.Value.m_stItemChartList.Count; ++nIndex)
            {
                // The Contains check keeps each item code once, even when several tables list it.
                if (!list.Contains(iter.Value.m_stItemChartList[nIndex].itemCode))
                    list.Add(iter.Value.m_stItemChartList[nIndex].itemCode);
            }

        }

        Dictionary<int, ItemBase> dic = ItemManager.getInstance().getItems(list);

        list = null;

        // When no item could be fetched, the method returns here and m_dicLimitDataList stays
        // empty.
        if (dic == null || dic.Count <= 0)
            return;

        foreach (KeyValuePair<int, ShopLimitTable> iter in m_dicShopLimit)
        {
            tempdtToday = Common.Util.GetDateTime(iter.Value.startDate);
            tempdtEndDate = Common.Util.GetDateTime(iter.Value.endDate);

            if (!Common.Util.IsBeetweenDateTime_Now(tempdtToday, tempdtEndDate))
            {
                continue;
            }
            
            for (nIndex = 0; nIndex < iter.Value.m_stItemChartList.Count; ++nIndex)
            {
                cData = new ShopEventLimitData();
                // The UID is the entry's position in its own table's chart list, and it is also
                // the key in m_dicLimitDataList and what getItem with subtype 8 looks up.
                cData.m_nUID = nIndex;
                cData.m_eProductType = UIShop.eShopCategoryType.ESCT_EVENT;
                cData.m_eCostType = (COMMONTYPE.eCOSTTYPE)iter.Value.m_stItemChartList[nIndex].costType;
                cData.m_fCost = iter.Value.m_stItemChartList[nIndex].costCount;
                cData.m_nSequence = iter.Value.sequence;
                cData.m_nTargetUID = iter.Value.m_stItemChartList[nIndex].itemCode;

                // Entries whose item ItemManager did not return are skipped, which leaves gaps in
                // the keys. For example, with entries 0, 1 and 2 where item 1 is missing, only
                // keys 0 and 2 are added.
                if (!dic.ContainsKey(cData.m_nTargetUID))
                    continue;

                cItembase = dic[cData.m_nTargetUID];

                if (cItembase == null)
                    continue;

                cData.m_strName = cItembase.m_strName;
                // Each limited product sells one item; its name, icon and inventory tab come from
                // the fetched item.
                cData.m_nCount = 1;
                cData.m_strIconAtlasPath =  cItembase.getResPath(9);
                cData.m_strIconName = cItembase.getResPath(10);
                cData.m_eInvenType = (UIInventoryItemList.eItemListType)cItembase.m_nInvenTabIdx;

                // The table key, widened to long, finds that table's purchase records. If any
                // record's item equals this product's item, the product is marked bought.
                if (m_dicAlreadyLimitList.ContainsKey((long)iter.Key))
                {
                    for (int i = 0; i < m_dicAlreadyLimitList[(long)iter.Key].Count; ++i)
                    {
                        if (m_dicAlreadyLimitList[(long)iter.Key][i].item == cData.m_nTargetUID)
                        {
                            cData.m_bIsBuyComplete = true;
                            break;
                        }
                    }
                }

                m_dicLimitDataList.Add(cData.m_nUID, cData);
            }
        }

        dic = null;
    }

    /// <summary>
    /// 구입한 패키지 저장하는 함수.
    /// </summary>    
    public void SuccessBuyIAP(eBillingShopType _eType, string _strShopKey, long _lSequence, int _nFirstMonthly)
    {
        // Saved first because the event package branch completes later in EventPackageRefresh,
        // which reads this value.
        m_nFirstMonthly = _nFirstMonthly;

        int nIndex = 0;

        string strMsg = string.Empty;

        switch (_eType)
        {
            case eBillingShopType.EBST_IAP:
                {
                    // Finds every IAP product with the purchased shop key. A PERIOD product gets a
                    // message only when m_CashShopList also has that key, while other provide
                    // types choose between two keys by the first-monthly flag alone.
                    Dictionary<int, ShopIAPData> m_dicShopIAPData = getItemsAll<int, ShopIAPData>(0);

                    foreach (KeyValuePair<int, ShopIAPData> iter in m_dicShopIAPData)
                    {
                        if (iter.Value.m_strShopKey == _strShopKey)
                        {
                            if (iter.Value.m_eProvideType == ShopIAPData.eProvieType.PERIOD)
                            {
                                ShopIAPData cdata = iter.Value;
                                if (cdata != null)
                                {
                                    for (nIndex = 0; nIndex < m_CashShopList.Count; ++nIndex)
                                    {
                                        if (m_CashShopList[nIndex].shopKey == _strShopKey)
                                        {
                                            //이미 다른 패키지가 있는 상태라면
                                            //기간연장을 알림.
                                            if (UserInfo.getInstance().m_cAccountInfo.fixedChargeFlag != 0)
                                            {
                                                // When the account already has a fixed charge flag
                                                // set, the extension message is used, and the
                                                // first-monthly key replaces it when the flag is
                                                // positive.
                                                strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("84999");
                                                if (m_nFirstMonthly > 0)
                                                {
                                                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85074");
                                                }
                                            }
                                            else
                                            {
                                                if (m_nFirstMonthly > 0)
                                                {
                                                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85171");
                                                }
                                                else
                                                {
                                                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85248");
                                                }
                                            }
                                            // The lobby mailbox mark and the attendance UI are
                                            // refreshed only on this PERIOD path, and only when
                                            // the lobby UI exists.
                                            UIMainLobby cUIMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

                                            if (cUIMainLobby != null)
                                            {
                                                cUIMainLobby.CheckMailBoxNewMark();

                                                if (cUIMainLobby.m_cAttendanceUI != null)
                                                {
                                                    cUIMainLobby.m_cAttendanceUI.SuccessBuy();
                                                }
                                            }
                                            // This break leaves only the loop over m_CashShopList,
                                            // so the scan over the remaining IAP products
                                            // continues.
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (m_nFirstMonthly > 0)
                                {
                                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85303");
                                }
                                else
                                {
                                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85358");
                                }
                                // For a non-PERIOD product, this break leaves the product scan
                                // after the first match.
                                break;
                            }
                        }
                    }
                    // If no product matched the shop key, strMsg stays empty and no popup opens.
                    if (strMsg != null)
                    {
                        if (strMsg.Length > 0)
                        {
                            UIPopup_Default cUI = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strMsg, false, string.Empty, true, true, false, "UI_Common_Popup04_IAP", true);
                        }
                    }
                }

                break;
            case eBillingShopType.EBST_EVENT_PACKEGE:
                // The success handler is registered before the request goes out, so the reply
                // reaches EventPackageRefresh. The popup comes from that handler, not from this
                // call.
                IAPInstance.Instance.SetShopEventBlock(false);

                //패키지일 때 : 패키지 리스트를 갱신해준다.
                NetworkInstance.Instance.setSuccessDelegate("REQ_EVENT_PACKAGE_INFO", EventPackageRefresh);

                NetworkInstance.Instance.sendPacket("REQ_EVENT_PACKAGE_INFO");
                break;
            case eBillingShopType.EBST_GROWTH_PACKAGE:
                // A growth package always shows a popup, whose key depends only on the
                // first-monthly flag, and then notifies the lobby's growth package view if the
                // lobby is open.
                if (m_nFirstMonthly > 0)
                {
                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85391");
                }
                else
                {
                    strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("85466");
                }

                UIPopup_Default _UI = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strMsg, 
                    false, string.Empty, true, true, false, "UI_Common_Popup04_IAP", true);

                UIMainLobby cUIMainLobbyForGrowth = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

                if (cUIMainLobbyForGrowth != null)
                {
                    cUIMainLobbyForGrowth.m_cGrowthPackage.OnSuccessBuy();
                }
                break;
        }
    }

    /// <summary>
    /// 이벤트 패키지 리프레쉬 함수
    /// </summary>
    /// <param name="_arglist"></param>
    private void EventPackageRefresh(params object[] _arglist)
    {
        //상점 팝업 노출 - 리프레쉬
        string strMsg = string.Empty;

        //최초 구매보상 있는지
        if (m_nFirstMonthly > 0)
        {
            // The key depends on the first-monthly flag stored by the purchase call that sent the
            // package info request.
            strMsg = "85519";
        }
        else
        {
            strMsg = "85588";
        }

        // Null when the event shop is not open; the popup still shows, but no refresh hooks are
        // attached.
        UIEventShop cUI = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);

        // Unlike the other popups, this passes the message key itself with the third argument set
        // to true. Closing the popup or pressing its button refreshes the event shop when it is open.
        UIPopup_Default cUI2 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strMsg, true,
            string.Empty, true, true, false, "UI_Common_Popup04_IAP", true);
        if (cUI2 != null && cUI != null)
        {
            cUI2.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, cUI.ShopRefresh);
            cUI2.m_dgSetClose = cUI.ShopRefresh;
        }
    }

    /// <summary>
    /// Returns false when the stored refresh date falls on the same calendar day as server time,
    /// whatever the hour. It returns true when the stored date is earlier, and false when it is
    /// later. For example, a refresh late one evening and a server time just after midnight give
    /// true.
    /// </summary>
    public bool IsNeedRefreshEventShopInfo()
    {
        if (m_dtRefreshedDate.Year == SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Year &&
           m_dtRefreshedDate.Month == SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Month &&
           m_dtRefreshedDate.Day == SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Day)
            return false;
        else if (DateTime.Compare(m_dtRefreshedDate, SingletonTemplate<DontDestroyInstance>.Instance.ServerTime) < 0)
            return true;

        return false;
    }

    /// <summary>
    /// 서버에서 받아오는 아이템 리스트의 상점이 이벤트 기간내 구성된 아이템 리스트인지 확인
    /// </summary>
    /// <returns></returns>
    public bool IsCurrentEventShop(UIShop.eShopType _eType)
    {
        // Returns true when at least one entry of the chosen kind has a date window containing
        // now. As a side effect, expired entries are removed. Shop types other than these two
        // return false and change nothing.
        bool bChecking = false;

        int nIndex = 0;

        //날짜 판독
        DateTime tempdtToday = new DateTime();

        DateTime tempdtEndDate = new DateTime();

        // Expired keys are collected here and removed after the loop, because removing from a
        // Dictionary during foreach throws InvalidOperationException.
        List<long> list = new List<long>();

        switch (_eType)
        {
            case UIShop.eShopType.EST_EVENT_LIMIT:
                foreach (KeyValuePair<int, ShopLimitTable> iter in m_dicShopLimit)
                {
                    tempdtToday = Common.Util.GetDateTime(iter.Value.startDate);
                    tempdtEndDate = Common.Util.GetDateTime(iter.Value.endDate);

                    if (!Common.Util.IsBeetweenDateTime_Now(tempdtToday, tempdtEndDate))
                    {
                        // The int key is widened to long so both branches can share one list, and
                        // it is narrowed back to int for removal.
                        list.Add((long)iter.Key);

                        continue;
                    }

                    bChecking = true;
                }

                if (list.Count > 0)
                {
                    for (nIndex = 0; nIndex < list.Count; ++nIndex)
                        m_dicShopLimit.Remove((int)list[nIndex]);
                }
                break;

            case UIShop.eShopType.EST_EVENT_PACKEGE:
                foreach (KeyValuePair<long, CashPackage> iter in m_dicCashPackageList)
                {
                    tempdtToday = Common.Util.GetDateTime(iter.Value.startDate);
                    tempdtEndDate = Common.Util.GetDateTime(iter.Value.endDate);

                    if (!Common.Util.IsBeetweenDateTime_Now(tempdtToday, tempdtEndDate))
                    {
                        list.Add(iter.Key);

                        continue;
                    }

                    bChecking = true;
                }

                if (list.Count > 0)
                {
                    for (nIndex = 0; nIndex < list.Count; ++nIndex)
                        m_dicCashPackageList.Remove(list[nIndex]);
                }

                break;
        }

        return bChecking;
    }

    /// <summary>
    /// 모든 항목 가져오기 (유저 수시 결제 구매 가능 정보 담음)
    /// </summary>
    public List<ShopDataBase> GetShopDataAll()
    {
        // Returns null when the server cash list or the store SKU list is missing. Otherwise it
        // returns the cash-category IAP products that have a matching store SKU and a server entry
        // running now.
        List<ShopDataBase> m_list = null;

        if (m_CashShopList == null)
        {
            return null;
        }
            

        if (IAPInstance.m_listSkuList == null)
            return null;

        // Starts from every IAP product in the cash category, which is the category
        // parsingDetailAndKey always assigns to subtype 0.
        m_list = getList(0, UIShop.eShopCategoryType.ESCT_CASH);

        if (m_list == null)
        {
            return null;
        }

        int nIndex = 0;
        int nIndex2 = 0;
        int nCashOrgCount = 0;
        int nCashSkuCount = 0;
        bool bChecking = false;
        ShopIAPData cIapData = null;

        nCashOrgCount = m_list.Count;
        nCashSkuCount = IAPInstance.m_listSkuList.Count;

        List<ShopIAPData> listIapData = new List<ShopIAPData>();

        // Each product goes through two matches in turn. It needs a store SKU with the same shop
        // key, then a server entry with the same key. Failing either one queues the product for
        // removal.
        for (nIndex = 0; nIndex < nCashOrgCount; ++nIndex)
        {
            cIapData = m_list[nIndex] as ShopIAPData;

            if (cIapData == null)
            {
                continue;
            }

            bChecking = false;
            for (nIndex2 = 0; nIndex2 < nCashSkuCount; ++nIndex2)
            {
                if (cIapData.m_strShopKey == IAPInstance.m_listSkuList[nIndex2].getItemId())
                {
                    // TryParse sets the out value even on failure, so the guard around setCost is
                    // what keeps the old price when the SKU amount is not a number.
                    float nTempResult = cIapData.getCost();

                    if (float.TryParse(IAPInstance.m_listSkuList[nIndex2].getAmount(), out nTempResult))
                    {
                        cIapData.setCost(nTempResult);
                    }

                    // The SKU's currency code is stored so the price can be shown in the store's
                    // currency.
                    cIapData.m_strCostType = IAPInstance.m_listSkuList[nIndex2].getCurrencyCd();

                    bChecking = true;
                    break;
                }
            }

            // A product with no store SKU is queued for removal and skips the server-list match.
            if (bChecking == false)
            {
                listIapData.Add(cIapData);
                continue;
            }

            bChecking = false;
            for (nIndex2 = 0; nIndex2 < m_CashShopList.Count; ++nIndex2)
            {
                if (cIapData.m_strShopKey == m_CashShopList[nIndex2].shopKey)
                {
                    DateTime tempdtToday = Common.Util.GetDateTime(m_CashShopList[nIndex2].startDate);
                    DateTime tempdtEndDate = Common.Util.GetDateTime(m_CashShopList[nIndex2].endDate);

                    // Only the first server entry with a matching key is tested. If its window
                    // does not contain now, bChecking stays false and the product is removed.
                    if (!Common.Util.IsBeetweenDateTime_Now(tempdtToday, tempdtEndDate))
                    {
                        break;
                    }

                    cIapData.m_nCount = m_CashShopList[nIndex2].quantity;
                    cIapData.m_nSubCount = m_CashShopList[nIndex2].subQuantity;
                    // The bought flag is reset on every call, so it reflects only the period check
                    // below.
                    cIapData.m_bIsBuyComplete = false;
                    if (cIapData.m_eProvideType == ShopIAPData.eProvieType.PERIOD)
                    {
                        string strTempTime = string.Empty;
                        // The format puts larger time units first, so as 12-digit numbers a later
                        // time is always larger. The comparison assumes fixedChargeLimit uses the
                        // same format.
                        strTempTime = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.ToString("yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture);

                        if (long.Parse(strTempTime) > long.Parse(UserInfo.getInstance().m_cAccountInfo.fixedChargeLimit))
                            cIapData.m_bIsBuyComplete = false;
                        else
                            cIapData.m_bIsBuyComplete = true;

                        if (cIapData.m_bIsBuyComplete)
                        {
                            // The remaining period is the difference of the two 12-digit numbers
                            // plus one. For example, with the same leading digits and minutes 1200
                            // now and 1230 at the limit, it is 31.
                            cIapData.m_lLeftPeriodValue = long.Parse(UserInfo.getInstance().m_cAccountInfo.fixedChargeLimit) - long.Parse(strTempTime) + 1;
                        }
                    }

                    bChecking = true;
                    break;
                }
            }

            if (bChecking == false)
            {
                listIapData.Add(cIapData);
            }
        }

        // Removal waits until the scan ends so the indexes used above stay valid. List.Remove
        // finds each queued product by reference.
        if (listIapData.Count > 0)
        {
            for (nIndex = 0; nIndex < listIapData.Count; ++nIndex)
                m_list.Remove(listIapData[nIndex]);
        }

        listIapData = null;

        return m_list;
    }

    /// <summary>
    /// 해당 상점에 구매할 수 있는 아이템들만 추린다.
    /// </summary>
    public List<ShopDataBase> GetShopCashData()
    {
        // Builds on GetShopDataAll, so SKU prices and server quantities are already applied, and
        // its null result passes through unchanged.
        List<ShopDataBase> list = GetShopDataAll();

		if(list == null){
			return null;
		}
		
		// The index advances only when an item is kept, because RemoveAt shifts every later item
		// down one place.
		for(int i=0; i<list.Count; ){
			
			ShopIAPData data = list[i] as ShopIAPData;
			// Products with no IAP data or set to UNSHOW are removed. Everything else from
			// GetShopDataAll stays.
			if(data == null || data.m_eShowType == ShopIAPData.eShopShow.UNSHOW){
				list.RemoveAt(i);
				continue;
			}
			
			i++;
		}
		
		return list;
	}

    /// <summary>
    /// 제공 속성 타입으로 된 상품 리스트를 달라
    /// </summary>
    public List<ShopDataBase> GetShopDataByProvideType(ShopIAPData.eProvieType eProvideType)
    {
        // Same filtering pattern as GetShopCashData, but it keeps only IAP products whose provide
        // type equals the argument, regardless of their show flag.
        List<ShopDataBase> list = GetShopDataAll();

        if (list == null)
        {
            return null;
        }

        // The index advances only when an item is kept, since RemoveAt moves the next item into
        // the current slot.
        for (int i = 0; i < list.Count; )
        {

            ShopIAPData data = list[i] as ShopIAPData;
            if (data == null || data.m_eProvideType != eProvideType)
            {
                list.RemoveAt(i);
                continue;
            }

            i++;
        }

        return list;
    }
}
