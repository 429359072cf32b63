/*
 * Reads the Loading_Tip table into LoadingTipInfo objects and groups them by their Char_ID column.
 * parsingDetailAndKey fills one LoadingTipInfo per row: numeric fields, titles, resource keys,
 * five title/value tip pairs and four raw tip lists. It then passes the object to addCacheItem
 * through the cache delegate. Because Char_ID can repeat, each key holds a list of tips that grows
 * in row order. getCachedItem returns either the whole dictionary or one key's list.
 * getValueWithKey looks up a list using a tip type's integer value.
 */
using System.Data;
using System.Collections.Generic;

public class LoadingTipManager : ManagerBase<LoadingTipManager>
{
	private static int TYPE_LOADING_TIP = 0;
	private static int TYPE_MAX;

	private Dictionary<int, List<LoadingTipInfo>> m_dicLoadingTipInfo;


	/// <summary>
	/// Initializes a new instance of the <see cref="LoadingTipManager"/> class.
	/// </summary>
	public LoadingTipManager()
	{
		if( null == this.m_arrTableName )
			this.m_arrTableName = new string[1] { "Loading_Tip" };

		if( null == this.m_arrTableKey )
			this.m_arrTableKey = new string[1] { "Char_ID" };

		m_bUseCache				=	true;
		m_delGetCachedItem		=	this.getCachedItem;
		m_delAddCacheItem		=	this.addCacheItem;

		if( m_bUseCache && null == m_dicLoadingTipInfo )
		{
			m_dicLoadingTipInfo = new Dictionary<int, List<LoadingTipInfo>>();
		}
	}

	/// <summary>
	/// Finalizes an instance of the <see cref="LoadingTipManager"/> class.
	/// </summary>
	~LoadingTipManager()
	{
		this.clearValues();

		this.m_dicLoadingTipInfo = null;
	}

	/// <summary>
	/// Clears the values.
	/// </summary>
	public override void clearValues()
	{
		base.clearValues();

		if( this.m_dicLoadingTipInfo != null )
		{
			// Each list is emptied before the dictionary is cleared, so a list already handed out
			// by getCachedItem is emptied as well.
			foreach( List<LoadingTipInfo> List in m_dicLoadingTipInfo.Values )
			{
				List.Clear();
			}

			this.m_dicLoadingTipInfo.Clear();
		}
	}

	public object getCachedItem( params object[] _arglist )
	{
		if( null == _arglist )
			return null;

		if( null == _arglist[0] )
			return null;

		int nType		=	int.Parse( _arglist[0].ToString() );

		if( ( nType < 0 ) || ( nType >= 1 ) )
			return null;

		// A null second argument returns the whole dictionary; otherwise the parsed key's list is
		// returned, or null if the key is absent.
		if( null == _arglist[1] )
		{

			switch( nType )
			{
			case 0:
				{
					return m_dicLoadingTipInfo;
				}
			}		
		}
		else
		{
			int nKey		=	int.Parse( _arglist[1].ToString() );
			switch( nType )
			{
			case 0:
				{
					if( m_dicLoadingTipInfo.ContainsKey( nKey ) )
						return m_dicLoadingTipInfo[ nKey ];
				}				
				break;
			}
		}

		return null;
	}

	public void addCacheItem( params object[] _arglist )
	{
		if( null == _arglist )
			return;

		if( null == _arglist[0] || null == _arglist[1] || null == _arglist[2] )
			return;

		int nType		=	int.Parse( _arglist[0].ToString() );
		// The type goes through int.Parse, which throws on non-numeric text, while the key goes
		// through getIntToString.
		int nKey		=	getIntToString( _arglist[1].ToString() );

		if( ( nType < 0 ) || ( nType >= 1 ) )
			return;

		switch( nType )
		{
		case 0:
			{
				LoadingTipInfo cloadingTipInfo = _arglist[2] as LoadingTipInfo;

				if( cloadingTipInfo != null )
				{
					// Rows with the same key append to that key's list in parse order; for
					// example, three rows with Char_ID 5 give one list of three under key 5.
					if( m_dicLoadingTipInfo.ContainsKey( nKey ) )
						m_dicLoadingTipInfo[ nKey ].Add( cloadingTipInfo );
					else
					{
						List<LoadingTipInfo> list = new List<LoadingTipInfo>();
						list.Add( cloadingTipInfo );
						m_dicLoadingTipInfo.Add( nKey, list );
					}
				}
			}
			break;
		}

	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		int nKey	= 0;

        // The key column name comes from m_arrTableKey[_nType], and only index 0 exists; the row's
        // own UID is stored separately below.
        nKey = this.getIntToString(_cDataRow[this.m_arrTableKey[_nType]].ToString());

		if( default(T) != null )
			_out = default(T);
		else
			_out = System.Activator.CreateInstance<T>();

		switch( _nType )
		{
		case 0:
			{
				LoadingTipInfo cLoadingTipInfo		=	_out as LoadingTipInfo;

				if( cLoadingTipInfo != null )
				{
					cLoadingTipInfo.m_nUID					=	getIntToString( _cDataRow[ "UID" ].ToString() );
					cLoadingTipInfo.m_eLoadingType			=	(LoadingTipInfo.eLoadingTipInfoType)getIntToString( _cDataRow[ "Type" ].ToString() );
					cLoadingTipInfo.m_eSubType				=	(LoadingTipInfo.eLoadingTipSubType)getIntToString( _cDataRow[ "Sub_Type" ].ToString() );
					cLoadingTipInfo.m_strTitle				=	_cDataRow[ "Title" ].ToString();
					cLoadingTipInfo.m_nResTableIdx			=	getIntToString( _cDataRow[ "Res_TableIDX" ].ToString() );
					cLoadingTipInfo.m_strResKey_BG			=	_cDataRow[ "KEY_BackGround" ].ToString();
					// SetDataList receives the raw text of the Main_Tip and Sub_Tip columns for
					// each list slot; what it keeps from that text is decided inside
					// LoadingTipInfo.
					cLoadingTipInfo.SetDataList( LoadingTipInfo.eSaveListType.SLT_TIP_MAIN, _cDataRow[ "Main_Tip" ].ToString() );
					cLoadingTipInfo.SetDataList( LoadingTipInfo.eSaveListType.SLT_TIP_SUB_1, _cDataRow[ "Sub_Tip1" ].ToString() );
					cLoadingTipInfo.SetDataList( LoadingTipInfo.eSaveListType.SLT_TIP_SUB_2, _cDataRow[ "Sub_Tip2" ].ToString() );
					cLoadingTipInfo.SetDataList( LoadingTipInfo.eSaveListType.SLT_TIP_SUB_3, _cDataRow[ "Sub_Tip3" ].ToString() );
		
					cLoadingTipInfo.m_strMainTip			=	_cDataRow[ "GameTIP_Info" ].ToString();
					cLoadingTipInfo.m_strSubTipTitle1		=	_cDataRow[ "TIpList_Title1" ].ToString();
					cLoadingTipInfo.m_strSubTip1			=	_cDataRow[ "TIpList_Value1" ].ToString();
					cLoadingTipInfo.m_strSubTipTitle2		=	_cDataRow[ "TIpList_Title2" ].ToString();
					cLoadingTipInfo.m_strSubTip2			=	_cDataRow[ "TIpList_Value2" ].ToString();
					cLoadingTipInfo.m_strSubTipTitle3		=	_cDataRow[ "TIpList_Title3" ].ToString();
					cLoadingTipInfo.m_strSubTip3			=	_cDataRow[ "TIpList_Value3" ].ToString();
					cLoadingTipInfo.m_strSubTipTitle4		=	_cDataRow[ "TIpList_Title4" ].ToString();
					cLoadingTipInfo.m_strSubTip4			=	_cDataRow[ "TIpList_Value4" ].ToString();
					cLoadingTipInfo.m_strSubTipTitle5		=	_cDataRow[ "TIpList_Title5" ].ToString();
					cLoadingTipInfo.m_strSubTip5			=	_cDataRow[ "TIpList_Value5" ].ToString();
					cLoadingTipInfo.m_nShowProperty			=	getIntToString( _cDataRow[ "Reserved" ].ToString() );
				}
			}		
			break;
		}

		// The constructor turns caching on and sets the delegate, so every parsed tip is appended
		// under its Char_ID key through addCacheItem.
		if( m_delAddCacheItem != null && this.m_bUseCache )
		{
			m_delAddCacheItem(_nType, nKey, _out);
		}

		return nKey;
	}

	/// <summary>
	/// Uses the dictionary that getListItemsAll returns for type 0 and compares the tip type's
	/// integer value against its Char_ID keys. A null dictionary or an absent key gives null.
	/// </summary>
	public List<LoadingTipInfo> getValueWithKey( LoadingTipInfo.eLoadingTipInfoType _eType )
	{
		Dictionary<int, List<LoadingTipInfo>> dicInfo = this.getListItemsAll<int, LoadingTipInfo>( 0 );

		if( dicInfo == null )
		{
			return null;
		}

		if( dicInfo.ContainsKey( (int)_eType ) )
		{
			return dicInfo[ (int)_eType ];
		}

		return null;
	}
}
