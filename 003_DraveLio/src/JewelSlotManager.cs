/*
 * Reads rows of the Jewel_Slot table into JewelSlotInfo objects that hold a slot's UID, needed
 * user level and cost. parsingDetailAndKey turns one DataRow into a JewelSlotInfo and returns the
 * UID as its key. getCachedItem and addCacheItem give keyed access to a dictionary for cache type
 * 0. The constructor switches caching off and sets no cache delegates, so that dictionary is never
 * allocated and parsed rows are not added to it.
 */
using System.Data;
using System.Collections.Generic;

public class JewelSlotInfo
{
	public int m_nUID;
	public int m_nNeedLevel;
	public int m_nCost;
}

public class JewelSlotManager : ManagerBase<JewelSlotManager>
{
	private static int TYPE_JEWEL = 0;
	
	private static int TYPE_MAX;
	
	private Dictionary<int,JewelSlotInfo> m_dicJewelSlotInfo;
	
	
	/// <summary>
	/// Initializes a new instance of the <see cref="JewelSlotManager"/> class.
	/// </summary>
	public JewelSlotManager()
	{
		// The table name and key column are set only if the base class has not already filled
		// them; index 0 of each array is what cache type 0 uses.
		if( null == this.m_arrTableName )
			this.m_arrTableName = new string[1] { "Jewel_Slot" };
		
		if( null == this.m_arrTableKey )
			this.m_arrTableKey = new string[1] { "UID" };

		m_bUseCache				=	false;
		m_delGetCachedItem      =   null;
		m_delAddCacheItem       =   null;

		// With m_bUseCache false this branch is skipped, so m_dicJewelSlotInfo stays null.
		if( m_bUseCache && null == m_dicJewelSlotInfo )
		{
			m_dicJewelSlotInfo = new Dictionary<int, JewelSlotInfo>();
		}
	}
	
	/// <summary>
	/// Finalizes an instance of the <see cref="JewelSlotManager"/> class.
	/// </summary>
	~JewelSlotManager()
	{
		this.clearValues();
		
		this.m_dicJewelSlotInfo = null;
	}
	
	/// <summary>
	/// Clears the values.
	/// </summary>
	public override void clearValues()
	{
		base.clearValues();
		
		if( this.m_dicJewelSlotInfo != null )
		{
			this.m_dicJewelSlotInfo.Clear();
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

		// A null second argument returns the whole dictionary for the type; otherwise the key is
		// parsed, and an absent key falls through to null.
		if( null == _arglist[1] )
		{
            
            switch ( nType )
            {
                case 0:
                    {
                        return m_dicJewelSlotInfo;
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
					if( m_dicJewelSlotInfo.ContainsKey( nKey ) )
						return m_dicJewelSlotInfo[ nKey ];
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
		int nKey		=	int.Parse( _arglist[1].ToString() );
		
		if( ( nType < 0 ) || ( nType >= 1 ) )
			return;

		switch( nType )
		{
            case 0:
                {
                    JewelSlotInfo cJewelSlotInfo = _arglist[2] as JewelSlotInfo;

                    // A key already present keeps its first entry, so a duplicate key, or an
                    // object that is not a JewelSlotInfo, is ignored.
                    if (!m_dicJewelSlotInfo.ContainsKey(nKey) && cJewelSlotInfo != null)
                    {
                        m_dicJewelSlotInfo.Add(nKey, cJewelSlotInfo);
                    }
                }
                
                break;
		}
			
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		if( ( _nType < 0 ) || ( _nType >= 1 ) )
			return null;

		int nKey	= 0;

        nKey = this.getIntToString(_cDataRow[this.m_arrTableKey[_nType]].ToString());

		// For a reference type default(T) is null, so a new T is created; for a value type _out is
		// just reset, and the cast below gives null.
		if( default(T) != null )
			_out = default(T);
		else
			_out = System.Activator.CreateInstance<T>();

		switch( _nType )
		{
		case 0:
			{
				JewelSlotInfo cSlotInfo		=	_out as JewelSlotInfo;

				if( cSlotInfo != null )
				{
					cSlotInfo.m_nUID		=	nKey;
                    // The cost is read from the Jewel_Contract_Item column and the needed level
                    // from Need_UserLev, both as integers.
                    cSlotInfo.m_nCost = this.getIntToString(_cDataRow["Jewel_Contract_Item"].ToString());
                    cSlotInfo.m_nNeedLevel = this.getIntToString(_cDataRow["Need_UserLev"].ToString());
				}
			}		
			break;
		}

		// Caching is off and the delegate is null, so nothing is added here; the key is still
		// returned, boxed as object.
		if( m_delAddCacheItem != null && this.m_bUseCache )
		{
			m_delAddCacheItem(_nType, nKey, _out);
		}

		return nKey;
	}
}
