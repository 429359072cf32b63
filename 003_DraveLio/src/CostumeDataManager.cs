/*
 * Loads costume rows from the HEAD_GEAR sheet into CostumeDataInfo records and caches them by each
 * row's Index value. For every DataRow, the base manager calls parsingDetailAndKey. That method
 * allocates the record, has DoParseCostumeInfo fill it and return the key, then passes type, key
 * and record to addCacheItem through the delegate registered in the constructor. getCachedItem,
 * also registered as a delegate, reads the cache back: a null key gives the whole dictionary,
 * otherwise the matching record or null. clearValues empties the dictionary and sets it to null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;


/// <summary>
/// 에셋정보 클래스
/// </summary>
public class CostumeDataInfo
{
	/// <summary>
	/// Key read from the sheet's Index column; the same value is the cache key in
	/// CostumeDataManager.
	/// </summary>
	private int					m_nUID			= 0;					// UID
	private int					m_nItemUID		= 0;					//ItemUID
	private COMMONTYPE.eCLASS	m_eLimitClass	= COMMONTYPE.eCLASS.ALL;// 제한 클래스
	private bool				m_bEnable		= false;				// 활성화 유무
	private COMMONTYPE.eCOSTTYPE m_eCostType	= COMMONTYPE.eCOSTTYPE.UNKNOWN;// 개봉 비용 타입
	private int					m_nCost			= 0;					// 개봉 비용
	private COMMONTYPE.eSellType m_eSellType	= COMMONTYPE.eSellType.UNKNOWN;// 판매 종류			// COMMONTYPE.{ eSellType }
	/// <summary>
	/// SELL_BEGIN and SELL_END hold the sheet's integers as read; nothing here converts them to
	/// dates.
	/// </summary>
	private int					m_nSellBegin	= 0;					// 판매 시작			(date)	// Y0:M0:D0:H0:Mi0:S0
	private int					m_nSellEnd		= 0;					// 판매 끝				(date)	// Y0:M0:D0:H0:Mi0:S0
	/// <summary>
	/// Atlas path and icon sprite name stay empty unless the row's RESOURCE2_ICON name is
	/// registered in the resource manager's atlas list.
	/// </summary>
	private string				m_strResAtlas	= string.Empty;			// 아틀라스
	private string				m_strResIcon	= string.Empty;			// 아이콘
	
	public int UID
	{
		set{ m_nUID		= value;}
		get { return m_nUID; }
	}

	public int ITEM_UID
	{
		set{ m_nItemUID		= value;}
		get { return m_nItemUID; }
	}

	public COMMONTYPE.eCLASS LIMIT_CLASS
	{
		set{ m_eLimitClass		= value;}
		get { return m_eLimitClass; }
	}

	/// <summary>
	/// The property name matches the ENABEL column that DoParseCostumeInfo reads, so renaming the
	/// property alone does not change which column is parsed.
	/// </summary>
	public bool ENABEL
	{
		set{ m_bEnable		= value;}
		get { return m_bEnable; }
	}

	public COMMONTYPE.eCOSTTYPE COST_TYPE
	{
		set{ m_eCostType		= value;}
		get { return m_eCostType; }
	}

	public int COST
	{
		set{ m_nCost		= value;}
		get { return m_nCost; }
	}

	public COMMONTYPE.eSellType SELL_TYPE
	{
		set{ m_eSellType		= value;}
		get { return m_eSellType; }
	}

	public int SELL_BEGIN
	{
		set{ m_nSellBegin		= value;}
		get { return m_nSellBegin; }
	}

	public int SELL_END
	{
		set{ m_nSellEnd		= value;}
		get { return m_nSellEnd; }
	}

    public string COS_RES_ATLAS
    {
        set { m_strResAtlas		= value;}
        get { return m_strResAtlas; }
    }

    public string COS_RES_ICON
    {
        set { m_strResIcon		= value;}
        get { return m_strResIcon; }
    }
}

public class CostumeDataManager : ManagerBase<CostumeDataManager>
{
    /// <summary>
    /// Only type 0 exists. TYPE_MAX bounds the type checks in both cache delegates, so a new type
    /// needs TYPE_MAX raised and a new switch case in each.
    /// </summary>
    public static int TYPE_COSTUME				= 0;
	public static int TYPE_MAX					= 1; // 최대 값

    Dictionary<int, CostumeDataInfo>	m_dicCostumeInfo;

    /// <summary>
    /// Table name and key are assigned only while still null, so values already set on the base are
    /// kept. The two delegates are how the base manager stores and fetches parsed rows.
    /// </summary>
    public CostumeDataManager()
    {
        if (m_arrTableName == null)
            m_arrTableName = new string[] { "HEAD_GEAR" }; // 엑셀 파일 시트 이름
        if (m_arrTableKey == null)
            m_arrTableKey = new string[] { "Index" }; // table key 이름
        m_dicCostumeInfo		= new Dictionary<int, CostumeDataInfo>();
        // 캐싱
        m_bUseCache = true;

        // 캐싱 관련 델리게이트 등록
        m_delGetCachedItem = new getCachedItem( getCachedItem );
        m_delAddCacheItem = new addCacheItem(addCacheItem);
    }
    ~CostumeDataManager()
    {
        clearValues();
    }

    /// <summary>
    /// Clears the base first, then empties the dictionary and nulls it. The finalizer also calls
    /// this.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();

        if (m_dicCostumeInfo != null)
        {
            m_dicCostumeInfo.Clear();
            m_dicCostumeInfo = null;
        }		
    }

    /// <summary>
    /// 캐싱된 거 가져오기
    /// </summary>
    /// <param name="_arglist"></param>
    /// <returns></returns>
    public object getCachedItem(params object[] _arglist)
    {
        // Arguments are [type, key], and key may be null.
        if (_arglist == null)
            return null;

        if (_arglist[0] == null)
            return null;

        // The type is parsed from its string form, so a boxed int and a numeric string both work.
        // For example, (0, 1005) returns the record cached under 1005, and (0, null) returns the
        // dictionary.
        int nType = int.Parse(_arglist[0].ToString());

        // 타입 검사
        if (0 > nType || TYPE_MAX <= nType)
        {
            return null;
        }

        int nKey;
        switch (nType)
        {
            case 0:
                // _LIST
                if (_arglist[1] == null)
                {
                    // This is the live dictionary, not a copy, so callers see any later additions.
                    return m_dicCostumeInfo;
                }
                else
                {
                    nKey = int.Parse(_arglist[1].ToString());
                    if (m_dicCostumeInfo.ContainsKey(nKey))
                        return m_dicCostumeInfo[nKey];
                }
                break;
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 캐싱
    /// </summary>
    /// <param name="_arglist"></param>
    /// <returns></returns>
    public void addCacheItem(params object[] _arglist)
    {
        // Arguments are [type, key, record], and all three must be non-null.
        if (_arglist == null)
            return;

        if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
            return;

        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());

        // 타입 검사
        if (0 > nType || TYPE_MAX <= nType)
        {
            return;
        }

        switch (nType)
        {
            case 0:
                // _LIST
                {
                    CostumeDataInfo cInfo = _arglist[2] as CostumeDataInfo;

                    // The first record cached under a key stays; a later row with the same Index
                    // is dropped. A value that is not a CostumeDataInfo is dropped too.
                    if (!m_dicCostumeInfo.ContainsKey(nKey) && cInfo != null)
                        m_dicCostumeInfo.Add(nKey, cInfo);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 데이타 파싱
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_out"></param>
    /// <param name="_cDataRow"></param>
    public override System.Object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {

        // The constructor sets one key, so this branch is reached only if the key array was
        // replaced with an empty one.
        if (0 == m_arrTableKey.Length)
        {
            // 키가 없을 경우 리턴
            string strError = "키가 없습니다."; // 키가 없습니다.
            Debug.LogError(strError);

            // 실패
            return null;
        }



        System.Object objValue = null;

        // 메모리 할당
        _out = new T();

        // Only type 0 fills the record. DoParseCostumeInfo returns the row's key, which becomes
        // both this method's result and the cache key.
        switch (_nType)
        {
            case 0:
                {
                    // 실제 데이타 넘겨주기
                    CostumeDataInfo _outInfo = _out as CostumeDataInfo;
                    System.Object objValueTemp = DoParseCostumeInfo(ref _outInfo, _cDataRow);

                    // 고유 키
                    objValue = objValueTemp;
                }
                break;
        }

        // 캐슁
        if (m_delAddCacheItem != null && m_bUseCache)
        {
            // The key is unboxed with (int), so objValue must be the boxed int produced by
            // getIntToString.
            m_delAddCacheItem(_nType, (int)objValue, _out);
        }

        // 성공
        return objValue;
    }

    private System.Object DoParseCostumeInfo(ref CostumeDataInfo _cInfo, DataRow _cDataRow)
    {
        // 읽어온 id
        System.Object objValue = getIntToString(_cDataRow[m_arrTableKey[0]].ToString());

        string resAssetName			= string.Empty;
        
        // With no record to fill, only the key is returned.
        if(null == _cInfo)
        {
            return objValue;
        }

        _cInfo			.UID			= (int)objValue;
        // Each optional column falls back to the field's starting default when ExistData reports
        // it missing; for example, a row without COST gets cost 0.
        _cInfo			.ITEM_UID		= ExistData(_cDataRow, "ITEM_UID")				? getIntToString(_cDataRow["ITEM_UID"].ToString())			: 0;
        _cInfo			.LIMIT_CLASS	= ExistData(_cDataRow, "LIMIT_CLASS")			? (COMMONTYPE.eCLASS)getIntToString(_cDataRow["LIMIT_CLASS"].ToString())	: COMMONTYPE.eCLASS.ALL;
        _cInfo			.ENABEL			= ExistData(_cDataRow, "ENABEL")				? getBoolToString(_cDataRow["ENABEL"].ToString())			: false;
        _cInfo			.COST_TYPE		= ExistData(_cDataRow, "COST_TYPE")				? (COMMONTYPE.eCOSTTYPE)getIntToString(_cDataRow["COST_TYPE"].ToString())	: COMMONTYPE.eCOSTTYPE.UNKNOWN;
        _cInfo			.COST			= ExistData(_cDataRow, "COST")					? getIntToString(_cDataRow["COST"].ToString())			: 0;
        _cInfo			.SELL_TYPE		= ExistData(_cDataRow, "SELL_TYPE")				? (COMMONTYPE.eSellType)getIntToString(_cDataRow["SELL_TYPE"].ToString())	: COMMONTYPE.eSellType.UNKNOWN;
        _cInfo			.SELL_BEGIN		= ExistData(_cDataRow, "SELL_BEGIN")			? getIntToString(_cDataRow["SELL_BEGIN"].ToString())		: 0;
        _cInfo			.SELL_END		= ExistData(_cDataRow, "SELL_END")				? getIntToString(_cDataRow["SELL_END"].ToString())		: 0;

		// If the icon name is not an atlas entry, COS_RES_ATLAS and COS_RES_ICON keep their empty
		// defaults. When it is found, the atlas path gets STR_ROOT_PATH in front.
		resAssetName	= ExistData(_cDataRow, "RESOURCE2_ICON")		? _cDataRow["RESOURCE2_ICON"]		.ToString()				: string.Empty;

		if(MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(ResourceManager.IDX_ATLAS , resAssetName ))
		{
			_cInfo	.COS_RES_ATLAS	= STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(resAssetName);
			_cInfo	.COS_RES_ICON	= MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(resAssetName);
		}



        return objValue;
    }

}
