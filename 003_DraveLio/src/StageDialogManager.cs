/*
 * Reads the "stage_dialog" table into StageDialogInfo entries grouped by group id, and answers
 * lookups for the dialog group that fits a monster, a stage or a set of stage filters.
 * parsingDetailAndKey turns each row into an entry keyed by its group_id column and, with caching
 * on, passes it to addCacheItem, which appends it to the list for that key and creates the list
 * the first time. The lookup methods ask the base class's getListItemsAll for all groups and
 * return the first whole list, in enumeration order, that holds an entry matching every given
 * filter, or null if none does. ON_DIALOG is a flag kept for callers and read nowhere in this
 * class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Data;


public class StageDialogManager : ManagerBase<StageDialogManager>
{
    #region

    static int TYPE_STAGE_DIALOG = 0;
    const int TYPE_MAX = 1;

    #endregion

    bool m_bOnDialog = false;

    /// <summary>
    /// Group id mapped to its dialog entries in the order they were added; created in the
    /// constructor and emptied, not released, by clearValues.
    /// </summary>
    Dictionary<int, List<StageDialogInfo>> m_dicStageDialogInfo = null;


    public StageDialogManager()
    {
        if( m_arrTableName == null )
            m_arrTableName = new string[TYPE_MAX] {
                "stage_dialog"
            };


        if( m_arrTableKey == null )
            m_arrTableKey = new string[TYPE_MAX] {
                "group_id"
            };
        // Caching is on and both delegates point at this class, so parsed rows flow into
        // m_dicStageDialogInfo through addCacheItem.
        m_bUseCache = true;
        m_delGetCachedItem = getCachedItem;
        m_delAddCacheItem = addCacheItem;

        // The dictionary has to exist before any row is parsed, because addCacheItem writes into
        // it without a null check.
        if( m_bUseCache && m_dicStageDialogInfo == null )
            m_dicStageDialogInfo = new Dictionary<int, List<StageDialogInfo>>();
    }

    public bool ON_DIALOG
    {
        set { m_bOnDialog = value; }
        get { return m_bOnDialog; }
    }

    ~StageDialogManager()
    {
        clearValues();
        m_dicStageDialogInfo = null;
    }

    /// <summary>
    /// Only empties the dictionary, so the instance stays usable and later parsing can add groups
    /// again.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();
        if( m_dicStageDialogInfo != null )
            m_dicStageDialogInfo.Clear();
    }

    /// <summary>
    /// _arglist[0] is the table index, where only 0 passes because TYPE_MAX is 1, and _arglist[1]
    /// is the group id; both are read through int.Parse on their ToString text, so text that is not
    /// an integer throws FormatException. For example ("0", "12") returns the list stored under
    /// group 12, or null if there is none.
    /// </summary>
    public object getCachedItem( params object[] _arglist )
    {
        if( _arglist == null )
            ;
        else
        {
            if( _arglist[ 0 ] == null || _arglist[ 1 ] == null )
                return null;

            int nManagerIdx = int.Parse( _arglist[ 0 ].ToString() );
            if( nManagerIdx < 0 || nManagerIdx >= TYPE_MAX )
                return null;

            if( _arglist[ 1 ] == null )
            {
                switch( nManagerIdx )
                {
                    case 0:
                        return m_dicStageDialogInfo;
                }
            }
            else
            {
                int nUID = int.Parse( _arglist[ 1 ].ToString() );
                switch( nManagerIdx )
                {
                    case 0:
                        if( m_dicStageDialogInfo.ContainsKey( nUID ) )
                            return m_dicStageDialogInfo[ nUID ];
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// _arglist[0] is the table index, _arglist[1] the group id and _arglist[2] the entry; a null
    /// in any of the three slots makes the call do nothing.
    /// </summary>
    public void addCacheItem( params object[] _arglist )
    {
        if( _arglist == null )
            ;
        else
        {
            if( _arglist[ 0 ] == null ||
                _arglist[ 1 ] == null ||
                _arglist[ 2 ] == null )
                return;


            int nManagerIdx = int.Parse( _arglist[ 0 ].ToString() );
            int nUID = getIntToString( _arglist[ 1 ].ToString() );

            if( nManagerIdx < 0 || nManagerIdx >= TYPE_MAX )
            {
                return;
            }

            switch( nManagerIdx )
            {
                case 0:
                    {
                        // An object that is not a StageDialogInfo is skipped, so calling this with
                        // a different T adds nothing.
                        StageDialogInfo tInfo = _arglist[ 2 ] as StageDialogInfo;
                        if( tInfo != null )
                        {
                            // Entries are appended with no duplicate check, so adding the same
                            // entry twice puts it in the group twice.
                            if( m_dicStageDialogInfo.ContainsKey( nUID ) )
                                m_dicStageDialogInfo[ nUID ].Add( tInfo );
                            else
                            {
                                List<StageDialogInfo> cList = new List<StageDialogInfo>();
                                cList.Add( tInfo );
                                m_dicStageDialogInfo.Add( nUID, cList );
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The key is the row's group_id value, and it is used as the entry's UID and as the cache key
    /// as well.
    /// </summary>
    public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        object nObjUID = _cDataRow[ m_arrTableKey[ _nType ] ];

        object nKey = nObjUID;

        _out = new T();
        StageDialogInfo tInfo = _out as StageDialogInfo;
        if( tInfo != null )
        {
            // The key object is unboxed directly, so group_id must come back as a boxed Int32; any
            // other boxed numeric type throws InvalidCastException here.
            tInfo.UID = ( int )nKey;
            tInfo.GROUP_ID = getIntToString( _cDataRow[ "group_id" ].ToString() );
            tInfo.CONDITION = ( StageDialogInfo.eStageDialogCondition )getIntToString( _cDataRow[ "condition" ].ToString() );
            tInfo.EVENT_TYE = getIntToString( _cDataRow[ "event_type" ].ToString() );
            tInfo.MONSTER_UID = getIntToString( _cDataRow[ "monster_id" ].ToString() );
            tInfo.EMOTION = ( eEmotionType )getIntToString( _cDataRow[ "emotion_type" ].ToString() );
            tInfo.SCALE = getFloatToString( _cDataRow[ "scale" ].ToString() );
            tInfo.SetLocationX( getFloatToString( _cDataRow[ "location_x" ].ToString() ) );
            tInfo.SetLocationY( getFloatToString( _cDataRow[ "location_y" ].ToString() ) );
            // The seven text keys are added in this fixed order: name, desc, smartphone desc, then
            // extra1 to extra4.
            tInfo.AddStringKey( _cDataRow[ "name_key" ].ToString() );
            tInfo.AddStringKey( _cDataRow[ "desc_key" ].ToString() );
            tInfo.AddStringKey( _cDataRow["smartphone_desc_key"].ToString());
            tInfo.AddStringKey( _cDataRow["extra1_desc_key"].ToString());
            tInfo.AddStringKey( _cDataRow[ "extra2_desc_key"].ToString());
            tInfo.AddStringKey( _cDataRow[ "extra3_desc_key"].ToString());
            tInfo.AddStringKey( _cDataRow["extra4_desc_key"].ToString());
            tInfo.VoiceKey = _cDataRow["voice_key"].ToString();
            
            // When ExistData reports false for resource_key, the key falls back to an empty
            // string.
            tInfo.ResourceKey = ExistData(_cDataRow, "resource_key") ? _cDataRow["resource_key"].ToString() : string.Empty ;


            // Keys of three characters or fewer are cleared, so "abc" becomes empty while "abcd"
            // is kept.
            if(tInfo.ResourceKey.Length > 3)
              tInfo.ResourceKey = tInfo.ResourceKey;
            else
            {
              tInfo.ResourceKey = string.Empty;
            }

        }

        // The entry is handed to addCacheItem with its type index and group id, which groups it
        // under that id.
        if( m_delAddCacheItem != null && m_bUseCache )
            m_delAddCacheItem( _nType, ( int )nKey, _out );

        return nKey;
    }


    /// <summary>
    /// Adds an entry directly under its GROUP_ID without going through table parsing; only type
    /// index 0 is handled and any other index does nothing. If a key exists but holds a null list,
    /// an error is logged and the entry is dropped.
    /// </summary>
    public void AddData( int _nTypeIdx, StageDialogInfo _cInfo )
    {
        switch( _nTypeIdx )
        {
            case 0:
                {
                    if( m_dicStageDialogInfo.ContainsKey( _cInfo.GROUP_ID ) )
                    {
                        List<StageDialogInfo> cList = m_dicStageDialogInfo[ _cInfo.GROUP_ID ];
                        if( cList == null )
                        {
                            Debug.LogError( "해당 그룹에 대화가 추가되지 않았습니다. 그룹ID : " + _cInfo.GROUP_ID + "P.Dev체크요청" );
                            return;
                        }
                        cList.Add( _cInfo );
                    }
                    else
                    {
                        List<StageDialogInfo> cList = new List<StageDialogInfo>();
                        cList.Add( _cInfo );
                        m_dicStageDialogInfo.Add( _cInfo.GROUP_ID, cList );
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns the whole list that contains the first entry found whose GROUP_ID equals _nGroupID,
    /// or null when no group has one.
    /// </summary>
    public List<StageDialogInfo> GetGroupWithID( int _nGroupID )
    {
        Dictionary<int, List<StageDialogInfo>> dic = getListItemsAll<int, StageDialogInfo>( SINGLE_TABLEDATA );

        if( dic == null )
            return null;

        Dictionary<int, List<StageDialogInfo>>.Enumerator itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            for( int i = 0; i < itr.Current.Value.Count; ++i )
            {
                if( itr.Current.Value[ i ].GROUP_ID == _nGroupID )
                {
                    return itr.Current.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The monster UID and the condition must both match on the same entry before its group is
    /// returned.
    /// </summary>
    public List<StageDialogInfo> GetGroupWithMobUID( int _nMobUID, StageDialogInfo.eStageDialogCondition _eCondition )
    {
        Dictionary<int, List<StageDialogInfo>> dic = getListItemsAll<int, StageDialogInfo>( SINGLE_TABLEDATA );

        if( dic == null )
            return null;

        Dictionary<int, List<StageDialogInfo>>.Enumerator itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            for( int i = 0; i < itr.Current.Value.Count; ++i )
            {
                if( itr.Current.Value[ i ].MONSTER_UID == _nMobUID )
                {
                    if( itr.Current.Value[ i ].CONDITION == _eCondition )
                    {
                        return itr.Current.Value;
                    }

                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on chapter and stage only, so with several difficulties or appear modes for one
    /// stage the first group found wins.
    /// </summary>
    public List<StageDialogInfo> GetGroupWithStage( int _nChapter, int _nStage )
    {
        Dictionary<int, List<StageDialogInfo>> dic = getListItemsAll<int, StageDialogInfo>( SINGLE_TABLEDATA );

        if( dic == null )
            return null;

        Dictionary<int, List<StageDialogInfo>>.Enumerator itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            for( int i = 0; i < itr.Current.Value.Count; ++i )
            {
                if( itr.Current.Value[ i ].GetChapter() == _nChapter )
                {
                    if( itr.Current.Value[ i ].GetStage() == _nStage )
                    {
                        return itr.Current.Value;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches chapter, stage, difficulty and appear mode (the enum compared as its int value),
    /// then also requires EVENT_TYE 0 and a voice key without the text "NONE". A group whose
    /// matching entry fails the last two checks is passed over and the search moves on.
    /// </summary>
    public List<StageDialogInfo> GetGroupWithStageWithoutAppear(int _nChapter, int _nStage, int _nDifficulty,eMonsterAppearMode _eGameMode )
    {
        Dictionary<int, List<StageDialogInfo>> dic = getListItemsAll<int, StageDialogInfo>( SINGLE_TABLEDATA );

        if( dic == null )
            return null;

        Dictionary<int, List<StageDialogInfo>>.Enumerator itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            for( int i = 0; i < itr.Current.Value.Count; ++i )
            {
                if( itr.Current.Value[ i ].GetChapter() == _nChapter )
                {
                    if( itr.Current.Value[ i ].GetStage() == _nStage )
                    {
                        if(itr.Current.Value[i].GetDifficulty() == _nDifficulty)
                        {
                            if( itr.Current.Value[ i ].GetAppearMode() == (int)_eGameMode)
                            {
                                if(itr.Current.Value[i].EVENT_TYE == 0)
                                {
                                    if(!itr.Current.Value[i].VoiceKey.Contains("NONE"))
                                      return itr.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// This overload also filters on difficulty, appear mode and dialog condition, all checked on
    /// the same entry.
    /// </summary>
    public List<StageDialogInfo> GetGroupWithStage( int _nChapter, int _nStage, int _nDifficulty,int _nAppearMode, StageDialogInfo.eStageDialogCondition _eCondition )
    {
        Dictionary<int, List<StageDialogInfo>> dic = getListItemsAll<int, StageDialogInfo>( SINGLE_TABLEDATA );

        if( dic == null )
            return null;

        Dictionary<int, List<StageDialogInfo>>.Enumerator itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            for( int i = 0; i < itr.Current.Value.Count; ++i )
            {
                if( itr.Current.Value[ i ].GetChapter() == _nChapter )
                {
                    if( itr.Current.Value[ i ].GetStage() == _nStage )
                    {
                        if( itr.Current.Value[i].GetDifficulty() == _nDifficulty )
                        {
                            if( itr.Current.Value[i].GetAppearMode() == _nAppearMode )
                            {
                                if( itr.Current.Value[i].CONDITION == _eCondition )
                                {
                                    return itr.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the base class's full map for the single table, typed as group id to dialog list.
    /// </summary>
    public Dictionary<int, List<StageDialogInfo>> GetList()
    {
        return getItemsAll<int,List<StageDialogInfo>>( SINGLE_TABLEDATA );
    }

}
