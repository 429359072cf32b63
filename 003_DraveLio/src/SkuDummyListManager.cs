/*
 * Loads every row of the "content_item_sku" table into IAPSku objects and hands them out as the
 * default SKU list. parsingDetailAndKey builds one IAPSku per row from its item id, amount,
 * currency symbol and currency code, and appends it to m_cSkuDummyList. getDefaultSkuList issues a
 * SELECT over the whole table through the base class's getListItem only while that list is null or
 * empty, stores what it returns, and reuses it after that. The constructor turns the base class
 * cache off, so this list is the only place the SKUs are kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DraveLio.IAP;

public class SkuDummyListManager : ManagerBase<SkuDummyListManager>
{
    #region GETINFO FIELD
    static int TYPE_SKU_DUMMY = 0;
    const int TYPE_MAX = 1;
    #endregion //GETINFO FIELD

    /// <summary>
    /// Default SKUs in the order they were parsed; getDefaultSkuList replaces it with the result of
    /// its table query.
    /// </summary>
    List<IAPSku> m_cSkuDummyList = new List<IAPSku>();

    public SkuDummyListManager()
        : base()
    {
        if( m_arrTableName == null )
            m_arrTableName = new string[TYPE_MAX] {
                "content_item_sku" 
            };


        if( m_arrTableKey == null )
            m_arrTableKey = new string[TYPE_MAX] {
                "item_id"
            };

        m_bUseCache = false;
        m_delGetCachedItem = null;
        m_delAddCacheItem = null;
    }

    ~SkuDummyListManager()
    {
        clearValues();
    }

    public override void clearValues()
    {
        base.clearValues();
        if( m_cSkuDummyList != null )
        {
            m_cSkuDummyList.Clear();
            m_cSkuDummyList = null;
        }
    }

    public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        // The returned key is the item_id column's value as a string, so an item id of 1001 gives
        // the key "1001" whatever the column type.
        object nObjUID = _cDataRow[ m_arrTableKey[ _nType ] ];
        string strUID = nObjUID.ToString();
        object nKey = strUID;

        _out = new T();
        IAPSku tInfo = _out as IAPSku;

        // Every column is stored as its ToString text, so numeric amounts reach IAPSku as strings.
        tInfo.setItemId( _cDataRow[ "item_id" ].ToString() );
        tInfo.setAmount( _cDataRow[ "amount" ].ToString() );
        tInfo.setCurrencySymbol( _cDataRow[ "currency_symbol" ].ToString() );
        tInfo.setCurrencyCd( _cDataRow[ "currency_cd" ].ToString() );

        m_cSkuDummyList.Add( tInfo );

        return nKey;
    }


    public List<IAPSku> getDefaultSkuList()
    {
        // A null or empty list triggers a full reload of the table, and a filled list is returned
        // as is.
        if( m_cSkuDummyList == null || m_cSkuDummyList.Count <= 0 )
        {
            System.Text.StringBuilder tmpSB = new System.Text.StringBuilder();
            tmpSB.AppendFormat( "SELECT * FROM {0}", m_arrTableName[ 0 ] );
            m_cSkuDummyList = ( List<IAPSku> )getListItem<IAPSku>( 0, 0, tmpSB.ToString() );
        }
        return m_cSkuDummyList;
    }
}
