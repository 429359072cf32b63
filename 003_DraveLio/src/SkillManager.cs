/*
 * Loads rows from four spreadsheet-style tables (skills, buffs, skill groups and skill level-up
 * steps) into info objects, and caches each parsed object per table in a dictionary keyed by its
 * row key. The manager sets the base class's table names, key columns, cache flag and cache
 * delegates in its constructor. parsingDetailAndKey turns one DataRow into an info object, scaling
 * raw integers (divide by 1000 or by 10), resolving resource keys through ResourceManager into
 * paths, and then storing the object through the add-cache delegate. A skill holds its own clone
 * of the BuffInfo named by m_nBuffUID. That link is made during parsing only when the buff is
 * already cached; otherwise getItem, getItemsAll, getItems and getComboSkillList fill it in
 * afterwards, loading the missing buffs in one batch. A buff whose token is DEFENCE_SUMMON always
 * sets m_bIsCastTimingInvoke on the skill that links it.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Derives from ManagerBase parameterised with itself. The base fields m_arrTableName,
/// m_arrTableKey, m_bUseCache, m_delGetCachedItem and m_delAddCacheItem are all assigned in the
/// constructor below, before any lookup can use them.
/// </summary>
public class SkillManager : ManagerBase< SkillManager >
{
    //-------------------------------------------------------------------------------------------------------
    public enum eSKILLTABLETYPE
    {
        /// <summary>
        /// Values serve as indexes into m_arrTableName and m_arrTableKey and as the type argument
        /// of getCachedItem and addCacheItem. Only 0 to 3 match their switch cases, so UNKNOWN (-1)
        /// is rejected by both.
        /// </summary>
        UNKNOWN = -1,
        SKILL,              // 0
        BUFF,               // 1
        GROUP,              // 2
        LEVLE_UP,           // 3

    }

    //-------------------------------------------------------------------------------------------------------
    public static    int TYPE_SKILL;
    public static    int TYPE_BUFF_SKILL;
    public static    int TYPE_SKILL_GROUP;
    public static    int TYPE_SKILL_LEVEL_UP;
    public static    int TYPE_MAX;

    private static short NUM_MAX_SKILL;

    //-------------------------------------------------------------------------------------------------------
    // Resource path slots of SkillInfo the table columns fill.
    private static readonly int PATH_SKILL_VIEWCAMERA_SFX = SkillInfo.IDX_RES_ACTMSG_EFF;
    /// <summary>
    /// Each constant only renames a SkillInfo resource slot index, and parsing writes through these
    /// names. The column and the slot can differ: the impact effect fills the projectile slot, and
    /// AutoBot fills the cast animation slot.
    /// </summary>
    private static readonly int PATH_SKILL_IMPACT_EFF = SkillInfo.IDX_RES_PROJECTILE_EFF;
    private static readonly int PATH_SKILL_ACTIVE_EFF = SkillInfo.IDX_RES_ACTIVE_EFF;
    private static readonly int PATH_SKILL_DAMAGE_EFF = SkillInfo.IDX_RES_DAMAGE_EFF;
    private static readonly int PATH_SKILL_BLOCK_SFX = SkillInfo.IDX_RES_ACTIVESOUND;
    private static readonly int PATH_SKILL_DAMAGE_SFX = SkillInfo.IDX_RES_DAMAGE_SOUND;
    private static readonly int PATH_SKILL_AUTO_BOT = SkillInfo.IDX_RES_CAST_ANI;
    private static readonly int PATH_DAMAGE_CHAR_ATLAS = SkillInfo.IDX_RES_ICON_ATLAS;
    private static readonly int PATH_DAMAGE_CHAR_SPRITE = SkillInfo.IDX_RES_ICON_NAME;
    // Conditions added to XlsTableBase queries: column = int value.
    private const string FIELD_WHERE_AND_V_I = " AND {0}={1}";
    /// <summary>
    /// Same condition without the leading AND, so it can sit inside Query_Where in
    /// getComboSkillList. FIELD_WHERE_AND_V_I is instead appended after Query_Table in
    /// getSkillLevelUpInfo. Example: column X with value 5 gives "X=5", or " AND X=5" for the other
    /// form.
    /// </summary>
    private const string FIELD_WHERE_AV_I = "{0}={1}";

    /// <summary>
    /// One cache per table, keyed by the parsed row key. addCacheItem fills them and getCachedItem
    /// reads them. They are created in the constructor only when m_bUseCache is set.
    /// </summary>
    private Dictionary< int, SkillInfo >      m_dicSkillInfo;
    private Dictionary< int, BuffInfo >       m_dicBuffInfo;
    private Dictionary< int, SkillGroupInfo > m_dicSkillGroupInfo;
    private Dictionary< int, SkillLevelUpInfo > m_dicSkillLevelUpInfo;
    //-------------------------------------------------------------------------------------------------------
    // 생성자 / 파괴자
    //-------------------------------------------------------------------------------------------------------
    public  SkillManager()
    {
        // Both arrays must follow the eSKILLTABLETYPE order. parsingDetailAndKey reads the key
        // column as m_arrTableKey[_nType], and the query builders pick table names by enum value.
        m_arrTableName  = new string[] { SkillTable.strTable, BuffTable.strTable, SkillGroupTable.strTable, SkillLevelUpTable.strTable };
        m_arrTableKey   = new string[] { SkillTable.key,      BuffTable.key,      SkillGroupTable.key,     SkillLevelUpTable.key };

        // Cache 처리
        m_bUseCache             = true;
        // The base class and parsingDetailAndKey reach the caches only through these delegates. If
        // either is null, parse-time caching and parse-time buff linking are skipped.
        m_delGetCachedItem      = getCachedItem;
        m_delAddCacheItem       = addCacheItem;

        // Always true here, because the flag is set just above. The dictionaries must exist before
        // any parse, since getCachedItem and addCacheItem index them directly.
        if( true == m_bUseCache )
        {
            if( null == m_dicSkillInfo )      m_dicSkillInfo      = new Dictionary< int, SkillInfo >();
            if( null == m_dicBuffInfo )       m_dicBuffInfo       = new Dictionary< int, BuffInfo >();
            if( null == m_dicSkillGroupInfo ) m_dicSkillGroupInfo = new Dictionary< int, SkillGroupInfo >();
            if( null == m_dicSkillLevelUpInfo ) m_dicSkillLevelUpInfo = new Dictionary< int, SkillLevelUpInfo >();
        }
    }
    /// <summary>
    /// Runs when the object is collected. It empties the caches through clearValues, which also
    /// clears base state, and then drops the dictionary references.
    /// </summary>
    ~SkillManager()
    {
        clearValues();

        m_dicSkillInfo      = null;
        m_dicBuffInfo       = null;
        m_dicSkillGroupInfo = null;
        m_dicSkillLevelUpInfo = null;
    }

    // 리스트를 클리어 시킨다.
    public override void clearValues()
    {
        // Base state is cleared first. The dictionaries are emptied but kept, so the manager stays
        // usable and the caches refill on the next parse.
        base.clearValues();

        if( null != m_dicSkillInfo )      m_dicSkillInfo.Clear();
        if( null != m_dicBuffInfo )       m_dicBuffInfo.Clear();
        if( null != m_dicSkillGroupInfo ) m_dicSkillGroupInfo.Clear();
        if( null != m_dicSkillLevelUpInfo ) m_dicSkillLevelUpInfo.Clear();
    }

    // override 하는 함수들
    //-------------------------------------------------------------------------------------------------------
    public object getCachedItem( params object[] _arglist )
    {
        // Arguments are (type, key). Type 0 to 3 selects the table by eSKILLTABLETYPE. A null key
        // returns the whole dictionary for that table; otherwise the method returns the cached
        // object, or null when it is absent. Both arguments go through ToString and int.Parse, so
        // a boxed int or a numeric string works. Example: (1, 2001) returns m_dicBuffInfo[2001] if
        // that key is cached.
        if( null == _arglist )          return null;
        if( null == _arglist[0] )       return null;

        int nType = int.Parse( _arglist[0].ToString() );
        // Types outside 0 to 3, including UNKNOWN, yield null instead of a dictionary.
        if( ( nType < 0 )||( nType >= 4 ) )          return null;

        if( null == _arglist[1] )
        {
            switch( nType )
            {
                case 0:             return m_dicSkillInfo;
                case 1:             return m_dicBuffInfo;
                case 2:             return m_dicSkillGroupInfo;
                case 3:             return m_dicSkillLevelUpInfo;
            }
        }
        else
        {
            int nKey = int.Parse( _arglist[1].ToString() );
            switch( nType )
            {
                case 0:             if( true == m_dicSkillInfo.ContainsKey( nKey ) )      return m_dicSkillInfo[nKey];      break;
                case 1:             if( true == m_dicBuffInfo.ContainsKey( nKey ) )       return m_dicBuffInfo[nKey];       break;
                case 2:             if( true == m_dicSkillGroupInfo.ContainsKey( nKey ) ) return m_dicSkillGroupInfo[nKey]; break;
                case 3:             if( true == m_dicSkillLevelUpInfo.ContainsKey( nKey ) ) return m_dicSkillLevelUpInfo[nKey]; break;
            }
        }

        // Reached when the key is not cached, and when the type is valid but no key was matched.
        return null;
    }

    /// <summary>
    /// Arguments are (type, key, info), and any null argument aborts without a change. Skill and
    /// buff entries keep the first object stored: a later add with the same key is ignored. Group
    /// and level-up entries are overwritten, so the most recently parsed object replaces the cached
    /// one.
    /// </summary>
    public void addCacheItem( params object[] _arglist )
    {
        if( null == _arglist )          return;
        if( null == _arglist[0] )       return;
        if( null == _arglist[1] )       return;
        if( null == _arglist[2] )       return;

        int nType   = int.Parse( _arglist[0].ToString() );
        int nKey    = int.Parse( _arglist[1].ToString() );
        if( ( nType < 0 )||( nType >= 4 ) )          return;

        switch( nType )
        {
            case 0:
            {
                // An object of the wrong type becomes null through the as-cast and is skipped
                // without an error.
                SkillInfo info = _arglist[2] as SkillInfo;
                if( ( false == m_dicSkillInfo.ContainsKey( nKey ) )&&( null != info ) )
                {
                    m_dicSkillInfo.Add( nKey, info );
                }
            }
            break;

            case 1:
            {
                BuffInfo info = _arglist[2] as BuffInfo;
                if( ( false == m_dicBuffInfo.ContainsKey( nKey ) )&&( null != info ) )
                {
                    m_dicBuffInfo.Add( nKey, info );
                }
            }
            break;

            case 2:
            {
                SkillGroupInfo info = _arglist[2] as SkillGroupInfo;
                if( null != info )
                {
                    // Replacing instead of skipping matters for groups. parsingDetailAndKey hands
                    // the previously cached group to Copy on the new object before filling it, and
                    // the new object must then become the cached one.
                    if( true == m_dicSkillGroupInfo.ContainsKey( nKey ) )
                    {
                        m_dicSkillGroupInfo[nKey] = info;
                    }
                    else
                    {
                        m_dicSkillGroupInfo.Add( nKey, info );
                    }
                }
            }
            break;

            case 3:
            {
                SkillLevelUpInfo info = _arglist[2] as SkillLevelUpInfo;
                if( null != info )
                {
                    if( true == m_dicSkillLevelUpInfo.ContainsKey( nKey ) )
                    {
                        m_dicSkillLevelUpInfo[nKey] = info;
                    }
                    else
                    {
                        m_dicSkillLevelUpInfo.Add( nKey, info );
                    }
                }
            }
            break;
        }
    }

    /// <summary>
    /// Creates a new T, fills it from one DataRow according to _nType, hands it to the add-cache
    /// delegate, and returns the parsed key boxed as an object. The object itself comes back
    /// through _out. T has to be the info class that matches _nType.
    /// </summary>
    public override object parsingDetailAndKey< T >( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        // Stays a boxed -1 when _nType matches no case. The value is still passed to the add-cache
        // delegate, which rejects such a type.
        object ret = -1;

        StringBuilder cStrBuilder = new StringBuilder();
        string strTemp  = string.Empty;
        int nTemp       = 0;

        // A fresh object is created for every row, so two rows never share one instance unless the
        // cache hands one back later.
        _out = new T();

        switch( (eSKILLTABLETYPE)_nType )
        {
            case eSKILLTABLETYPE.SKILL:
            {
                cStrBuilder = new StringBuilder();

                SkillInfo cOutData = _out as SkillInfo;

                // The key column name comes from m_arrTableKey, so each table's UID is read from
                // its own key column. The int that comes back is boxed in ret and unboxed in the
                // next statement.
                ret = getIntToString( _cDataRow[ m_arrTableKey[_nType]].ToString() );
                cOutData.m_nUID                             = (int)ret;
                cOutData.m_nGroup                           = getIntToString( _cDataRow[ SkillTable.Group ].ToString() );
                // The Name cell is used as a key into the IDX_SKILL string list of StringsManager,
                // and the text found there is stored.
                cOutData.m_strName                          = MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( StringsManager.IDX_SKILL, _cDataRow[ SkillTable.Name ].ToString() );
                cOutData.m_eElement                         = (eELEMENTTYPE)getShortToString( _cDataRow[ SkillTable.Element ].ToString() );
                cOutData.m_shMaxLevel                       = getShortToString( _cDataRow[ SkillTable.MaxLevel ].ToString() );

                cOutData.m_eType                            = (eSKILLTYPE)getShortToString( _cDataRow[ SkillTable.Type ].ToString() );
                cOutData.m_eDamageType                      = (eSKILLDAMAGETYPE)getShortToString( _cDataRow[ SkillTable.DamageType ].ToString() );
                // ViewDuration is optional, and when the column is missing the field keeps its
                // default. The cell is divided by 1000, so 1500 becomes 1.5.
                if( true == _cDataRow.ContainsKey( SkillTable.ViewDuration ) )
                {
                    cOutData.m_fViewDuration = getFloatToString( _cDataRow[ SkillTable.ViewDuration ].ToString() ) / 1000.0f;
                }
                cOutData.m_eDamageAbsoluteValueType         = (eDAMAGE_ABSOLUTEVALUETYPE)getShortToString( _cDataRow[ SkillTable.DAType ].ToString() );
                cOutData.m_nApplySkillLayer                 = getIntToString( _cDataRow[ SkillTable.ApplySkillLayer ].ToString() );
                cOutData.m_eApplyTarget                     = (eSKILLAPPLYTARGET)getShortToString( _cDataRow[ SkillTable.ApplyTarget ].ToString() );
                cOutData.m_eApplyCondition                  = (eSKILLAPPLYCONDITION)getShortToString( _cDataRow[ SkillTable.ApplyCondition ].ToString() );

                cOutData.m_nBuffUID                         = getIntToString( _cDataRow[ SkillTable.BuffUID ].ToString() );
                // Linking here works only if this buff row was parsed and cached before this skill
                // row. Otherwise m_cBuffInfo stays null and the lookup methods below fill it
                // later.
                if( ( 0 < cOutData.m_nBuffUID )&&( true == m_bUseCache )&&( null != m_delGetCachedItem ) )
                {
                    cOutData.m_cBuffInfo = m_delGetCachedItem( (int)eSKILLTABLETYPE.BUFF, cOutData.m_nBuffUID ) as BuffInfo;
                    if( null != cOutData.m_cBuffInfo )
                    {
                        // Each skill gets its own clone, so changes to a skill's buff do not reach
                        // the cached BuffInfo or other skills that use the same buff.
                        cOutData.m_cBuffInfo = cOutData.m_cBuffInfo.Clone();

                        if( ( null != cOutData.m_cBuffInfo )&&( eCONDITION_TOKEN.DEFENCE_SUMMON == cOutData.m_cBuffInfo.m_eToken ) )
                        {
                            // The same rule appears in every method that links a buff: a
                            // DEFENCE_SUMMON token sets m_bIsCastTimingInvoke.
                            cOutData.m_bIsCastTimingInvoke = true;
                        }
                    }
                }

                // Probabilities, property factors and damage values are stored in tenths, so 125
                // becomes 12.5. Cast, cool, tick, action and delay columns are divided by 1000, so
                // 2500 becomes 2.5.
                cOutData.m_fBuffProb                        = getFloatToString( _cDataRow[ SkillTable.BuffProb ].ToString() ) / 10.0f;
                cOutData.m_fBuffPropertyFactor              = getFloatToString( _cDataRow[ SkillTable.BuffPropertyFactor ].ToString() ) / 10.0f;
                cOutData.m_fBuffClearProb                   = getFloatToString( _cDataRow[ SkillTable.BuffClearProb ].ToString() ) / 10.0f;
                cOutData.m_fBuffClearPropertyFactor         = getFloatToString( _cDataRow[ SkillTable.BuffClearPropertyFactor ].ToString() ) / 10.0f;
                cOutData.m_fDeBuffClearProb                 = getFloatToString( _cDataRow[ SkillTable.DeBuffClearProb ].ToString() ) / 10.0f;
                cOutData.m_fDebuffClearPropertyFactor       = getFloatToString( _cDataRow[ SkillTable.DebuffClearPropertyFactor ].ToString() ) / 10.0f;
                cOutData.m_fCastTime                        = getFloatToString( _cDataRow[ SkillTable.CastTime ].ToString() ) / 1000.0f;
                cOutData.m_fCastTimeFactor                  = getFloatToString( _cDataRow[ SkillTable.CastTimeFactor ].ToString() ) / 1000.0f;
                cOutData.m_fCoolTime                        = getFloatToString( _cDataRow[ SkillTable.CoolTime ].ToString() ) / 1000.0f;
                cOutData.m_fCoolTimeFactor                  = getFloatToString( _cDataRow[ SkillTable.CoolTimeFactor ].ToString() ) / 1000.0f;
                cOutData.m_fGlobalCoolTime                  = getFloatToString( _cDataRow[ SkillTable.GlobalCoolTime ].ToString() ) / 1000.0f;
                cOutData.m_fGlobalCoolTimeFactor            = getFloatToString( _cDataRow[ SkillTable.GlobalCoolTimeFactor ].ToString() ) / 1000.0f;
                cOutData.m_eDamageActionType                = (eSKILLDAMAGEACTIONTYPE)getShortToString( _cDataRow[ SkillTable.DamageActionType ].ToString() );
                cOutData.m_fDamageActionValue               = getFloatToString( _cDataRow[ SkillTable.DamageActionValue ].ToString() ) / 1000.0f;
                cOutData.m_fActionValueFactor               = getFloatToString( _cDataRow[ SkillTable.ActionValueFactor ].ToString() ) / 1000.0f;
                cOutData.m_fDamageTick                      = getFloatToString( _cDataRow[ SkillTable.DamageTick ].ToString() ) / 1000.0f;
                cOutData.m_fDamageTickFactor                = getFloatToString( _cDataRow[ SkillTable.DamageTickFactor ].ToString() ) / 1000.0f;
                cOutData.m_fDamageValue                     = getFloatToString( _cDataRow[ SkillTable.DamageValue ].ToString() ) / 10.0f;
                cOutData.m_fDamageValueFactor               = getFloatToString( _cDataRow[ SkillTable.DamageValueFactor ].ToString() ) / 10.0f;
                cOutData.m_fMagicDamageValue                = getFloatToString( _cDataRow[ SkillTable.MDamageValue ].ToString() ) / 10.0f;
                cOutData.m_fMagicDamageValueFactor          = getFloatToString( _cDataRow[ SkillTable.MDamageValueFactor ].ToString() ) / 10.0f;

                cOutData.m_fDamageAbsoluteValue             = getFloatToString( _cDataRow[ SkillTable.DamageOutValue ].ToString() ) / 10.0f;
                cOutData.m_fDamageAbsoluteValueFactor       = getFloatToString( _cDataRow[ SkillTable.DamageOutValueFactor ].ToString() ) / 10.0f;
                cOutData.m_fMagicDamageAbsoluteValue        = getFloatToString( _cDataRow[ SkillTable.MDamageOutValue ].ToString() ) / 10.0f;
                cOutData.m_fMagicDamageAbsoluteValueFactor  = getFloatToString( _cDataRow[ SkillTable.MDamageOutValueFactor ].ToString() ) / 10.0f;

                cOutData.m_fDamageActiveDelay               = getFloatToString( _cDataRow[ SkillTable.ActiveDelay ].ToString() ) / 1000.0f;
                // Projectile speed and its factor are stored unscaled.
                cOutData.m_fProjMoveSpeed                   = getFloatToString( _cDataRow[ SkillTable.ProjMoveSpeed ].ToString() );
                cOutData.m_fProjMoveSpeedFactor             = getFloatToString( _cDataRow[ SkillTable.ProjMoveSpeedFactor ].ToString() );
                cOutData.m_fActiveEffDelay                  = getFloatToString( _cDataRow[ SkillTable.ActiveEffDelay ].ToString() ) / 1000.0f;
                cOutData.m_fDamageEffDelay                  = getFloatToString( _cDataRow[ SkillTable.DActiveEffDelay ].ToString() ) / 1000.0f;
                cOutData.m_strSkillSoundKey                 = getString( _cDataRow[ SkillTable.SkillSoundKey ].ToString() );

                // The active effect path is set only when the cell is non-empty and the element is
                // not UNKNOWN. If the text contains the ViewCameraActing marker, or the damage
                // action type is projectile, the raw text is stored with Rule_Separator replaced
                // by Rule_Tag. Otherwise the key is resolved through ResourceManager and prefixed
                // with STR_ROOT_PATH.
                strTemp                                     = getString( _cDataRow[ SkillTable.ActiveEff ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( ( 0 < nLenth )&&( eELEMENTTYPE.UNKNOWN != cOutData.m_eElement ) )
                    {
                        if( ( true == strTemp.Contains( SkillTable.ViewCameraActing ) )||( eSKILLDAMAGEACTIONTYPE.SKILLDAMAGEACTIONTYPE_PROJECTILE == cOutData.m_eDamageActionType ) )
                        {
                            cOutData.setResPath( PATH_SKILL_ACTIVE_EFF, strTemp.Replace( XlsTableBase.Rule_Separator, XlsTableBase.Rule_Tag ) );
                        }
                        else
                        {
                            // Lookup list 1 is tried first. If it returns null or a string no
                            // longer than the key, list 0 is used instead. Example: a 6-character
                            // key with a 6-character answer from list 1 falls back to list 0.
                            string strLabel = MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 1, strTemp );

                            if( ( null == strLabel )||( strLabel.Length <= strTemp.Length ) )
                            {
                                strLabel = MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 0, strTemp );
                            }

                            // The same builder is reused for every path, so it is emptied before
                            // each one is built.
                            cStrBuilder.Remove( 0, cStrBuilder.Length );
                            cStrBuilder.Append( STR_ROOT_PATH );
                            cStrBuilder.Append( strLabel );
                            cOutData.setResPath( PATH_SKILL_ACTIVE_EFF, cStrBuilder.ToString() );
                        }

                        strTemp = string.Empty;
                    }
                }

                // The raw DamageEff key is also kept in m_strProjectileEffKey. If the lookup
                // returns null, Append adds nothing and the stored path is just STR_ROOT_PATH.
                strTemp = getString( _cDataRow[ SkillTable.DamageEff ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cOutData.m_strProjectileEffKey  = strTemp;
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 1, strTemp ) );
                        cOutData.setResPath( PATH_SKILL_DAMAGE_EFF, cStrBuilder.ToString() );
                    }
                }

                // Resolved through list 1 and written to the projectile slot named
                // PATH_SKILL_IMPACT_EFF.
                strTemp = getString( _cDataRow[ SkillTable.ImpactEff ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 1, strTemp ) );
                        cOutData.setResPath( PATH_SKILL_IMPACT_EFF, cStrBuilder.ToString() );
                    }
                }

                // EffSfx and AutoBot are stored as the raw cell text, with no lookup and no root
                // prefix.
                strTemp = getString( _cDataRow[ SkillTable.EffSfx ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cOutData.setResPath( PATH_SKILL_DAMAGE_SFX, strTemp );
                    }
                }

                // BlockSfx and ViewCameraSfx are resolved through list 3 of ResourceManager and
                // prefixed with STR_ROOT_PATH.
                strTemp = getString( _cDataRow[ SkillTable.BlockSfx ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 3, strTemp ) );
                        cOutData.setResPath( PATH_SKILL_BLOCK_SFX, cStrBuilder.ToString() );
                    }
                }

                strTemp = getString( _cDataRow[ SkillTable.AutoBot ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cOutData.setResPath( PATH_SKILL_AUTO_BOT, strTemp );
                    }
                }

                strTemp = getString( _cDataRow[ SkillTable.ViewCameraSfx ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValue( 3, strTemp ) );
                        cOutData.setResPath( PATH_SKILL_VIEWCAMERA_SFX, cStrBuilder.ToString() );
                    }
                }

                // One key fills two slots: the atlas path, which gets the root prefix, and the
                // sprite name, which does not.
                strTemp = getString( _cDataRow[ SkillTable.DamageChar ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValueAtlasPath( strTemp ) );
                        cOutData.setResPath( PATH_DAMAGE_CHAR_ATLAS, cStrBuilder.ToString() );
                        cOutData.setResPath( PATH_DAMAGE_CHAR_SPRITE, MultiTypeBaseListManager< ResourceManager >.getInstance().getValueSpriteName( strTemp ) );
                    }
                }

                cOutData.m_strAbillityDesc                  = getString( _cDataRow[ SkillTable.AbilityDesc ].ToString() );
                cOutData.m_strDesc                          = getString( _cDataRow[ SkillTable.Desc ].ToString() );

                cOutData.m_nSkillLevelUpUID                 = getIntToString( _cDataRow[ SkillTable.SkillLevelUpUID ].ToString() );

                // The remaining columns are optional. Each one is read only when the row contains
                // it, so tables without them still parse and the fields keep their defaults.
                if( true == _cDataRow.ContainsKey( SkillTable.SPType ) )
                {
                    cOutData.m_eSpecialPassiveType = ( eSPECIAL_PASSIVE_TYPE )getIntToString( _cDataRow[ SkillTable.SPType ].ToString() );
                }

                if( true == _cDataRow.ContainsKey( SkillTable.IPGauge ) )
                {
                    cOutData.m_nInvokePassiveValue = getIntToString( _cDataRow[ SkillTable.IPGauge ].ToString() );
                }

                if( true == _cDataRow.ContainsKey( SkillTable.ApplyTargetCount ) )
                {
                    cOutData.m_nApplyTargetCount = getIntToString( _cDataRow[ SkillTable.ApplyTargetCount ].ToString() );
                }

                if( true == _cDataRow.ContainsKey( SkillTable.BarAni ) )
                {
                    // BarAni is stored as the raw cell text, without passing through getString.
                    cOutData.m_strProgressAni = _cDataRow[ SkillTable.BarAni ].ToString();
                }

                if( true == _cDataRow.ContainsKey( SkillTable.EliSkillRequirement ) )
                {
                    cOutData.m_nEliSkillRequirement = getIntToString( _cDataRow[ SkillTable.EliSkillRequirement ].ToString() );
                }

                if( true == _cDataRow.ContainsKey( SkillTable.ChargePoint ) )
                {
                    cOutData.m_nChargePoint = getIntToString( _cDataRow[ SkillTable.ChargePoint ].ToString() );
                }

                if( true == _cDataRow.ContainsKey( SkillTable.ChargePointSkillLevel ) )
                {
                    cOutData.m_nChargePointSkillLevel = getIntToString( _cDataRow[ SkillTable.ChargePointSkillLevel ].ToString() );
                }
            }
            break;

            case eSKILLTABLETYPE.BUFF:
            {
                cStrBuilder = new StringBuilder();

                // Buff rows are parsed independently of skills. Skills link to them later by UID,
                // either during parsing or in the lookup methods.
                BuffInfo cOutData = _out as BuffInfo;

                ret = getIntToString( _cDataRow[ m_arrTableKey[_nType]].ToString() );
                cOutData.m_nUID                             = (int)ret;
                cOutData.m_eBuffType                        = (eSKILLBUFFTYPE)getShortToString( _cDataRow[ BuffTable.Type ].ToString() );
                cOutData.m_eToken                           = (eCONDITION_TOKEN)getShortToString( _cDataRow[ BuffTable.Token ].ToString() );
                // Duration and tick times are divided by 1000, so 3000 becomes 3.
                cOutData.m_fDurationTime                    = getFloatToString( _cDataRow[ BuffTable.DurationTime ].ToString() ) / 1000.0f;
                cOutData.m_fDurationTimeFactor              = getFloatToString( _cDataRow[ BuffTable.DurationTimeFactor ].ToString() ) / 1000.0f;
                cOutData.m_fBuffTick                        = getFloatToString( _cDataRow[ BuffTable.BuffTick ].ToString() ) / 1000.0f;
                cOutData.m_fBuffTickFactor                  = getFloatToString( _cDataRow[ BuffTable.BuffTickFactor ].ToString() ) / 1000.0f;
                // TickValue is kept as a short, and its factor is stored unscaled, unlike the
                // other buff numbers.
                cOutData.m_shTickValue                      = getShortToString( _cDataRow[ BuffTable.TickValue ].ToString() );
                cOutData.m_fTickValueFactor                 = getFloatToString( _cDataRow[ BuffTable.TickValueFactor ].ToString() );

                // Column names come from numbered templates starting at 1: slot i reads the
                // columns formatted with i + 1, so slot 0 reads the BuffType template formatted
                // with 1. Every numbered column up to DEF_MAX_BUFFTYPEVALUE is read from the row.
                for( int i = 0; i < BuffInfo.DEF_MAX_BUFFTYPEVALUE; ++i )
                {
                    strTemp                                 = string.Format( BuffTable.BuffType, ( i + 1 ) );
                    cOutData.setBuffType( i, getShortToString( _cDataRow[ strTemp ].ToString() ) );
                    strTemp                                 = string.Format( BuffTable.BuffValue, ( i + 1 ) );
                    cOutData.setBuffValue( i, getFloatToString( _cDataRow[ strTemp ].ToString() ) );
                    strTemp                                 = string.Format( BuffTable.BuffValueFactor, ( i + 1 ) );
                    cOutData.setBuffValueFactor( i, getFloatToString( _cDataRow[ strTemp ].ToString() ) );
                    strTemp = string.Empty;
                }

                cOutData.m_strBodyEff                       = getString( _cDataRow[ BuffTable.BodyEff ].ToString() );

                // The icon key gives the atlas path, with the root prefix, and the sprite name,
                // without it.
                strTemp = getString( _cDataRow[ BuffTable.Icon ].ToString() );
                if( null != strTemp )
                {
                    int nLenth = strTemp.Length;
                    if( 0 < nLenth )
                    {
                        cStrBuilder.Remove( 0, cStrBuilder.Length );
                        cStrBuilder.Append( STR_ROOT_PATH );
                        cStrBuilder.Append( MultiTypeBaseListManager< ResourceManager >.getInstance().getValueAtlasPath( strTemp ) );
                        cOutData.m_strIconResAtlas = cStrBuilder.ToString();
                        cOutData.m_strIconRes = MultiTypeBaseListManager< ResourceManager >.getInstance().getValueSpriteName( strTemp );
                    }
                }
            }
            break;

            case eSKILLTABLETYPE.GROUP:
            {
                // The row key becomes the group object's id, and GroupID picks the group slot that
                // the skill columns below are written to.
                ret = getIntToString( _cDataRow[ m_arrTableKey[_nType]].ToString() );
                byte btGroup = getByteToString( _cDataRow[ SkillGroupTable.GroupID ].ToString() );

                SkillGroupInfo cOutData = _out as SkillGroupInfo;
                cOutData.m_nID                              = (int)ret;

                // If an object with the same key is already cached, it is handed to Copy before
                // the slots are set. addCacheItem then replaces the cached entry with this object,
                // because group entries are overwritten.
                if( true == m_bUseCache && m_delGetCachedItem != null )
                {
                    SkillGroupInfo cGroupBuff = m_delGetCachedItem( (int)eSKILLTABLETYPE.GROUP, ret) as SkillGroupInfo;
                    if( null != cGroupBuff )
                    {
                        cOutData.Copy( cGroupBuff );
                    }
                }

                // All DEF_MAX_SKILLGROUP numbered columns are read, and each value is passed to
                // setSkillGroup together with btGroup.
                for( int i = 0; i < SkillGroupInfo.DEF_MAX_SKILLGROUP; ++i )
                {
                    strTemp = string.Format( SkillGroupTable.SkillGroup, ( i + 1 ) );
                    cOutData.setSkillGroup( btGroup, getIntToString( _cDataRow[ strTemp ].ToString() ) );
                }
            }
            break;

            case eSKILLTABLETYPE.LEVLE_UP:
            {
                ret = getIntToString( _cDataRow[ m_arrTableKey[_nType]].ToString() );

                SkillLevelUpInfo cOutData   = _out as SkillLevelUpInfo;
                cOutData.m_nUID             = (int)ret;
                // TargetUID and Level are the two columns getSkillLevelUpInfo filters on.
                cOutData.m_nTargetUID       = getIntToString( _cDataRow[ SkillLevelUpTable.TargetUID ].ToString() );
                cOutData.m_nLevel           = getIntToString( _cDataRow[ SkillLevelUpTable.Level ].ToString() );
                cOutData.m_nCost            = getIntToString( _cDataRow[ SkillLevelUpTable.Cost ].ToString() );
                // The cost type column is read as an int and cast to the shared cost-type enum.
                cOutData.m_eCostType        = (COMMONTYPE.eCOSTTYPE)getIntToString( _cDataRow[ SkillLevelUpTable.CostType ].ToString() );

                // A material amount is read only when that slot's type column is positive. Slots
                // with 0 or less keep their defaults. Example: if the second type column holds 0,
                // the second amount column is never read.
                for( int i = 0; i < SkillLevelUpInfo.DEF_MAX_MTYPE; ++i )
                {
                    strTemp = string.Format( SkillLevelUpTable.MType, (i + 1) );

                    nTemp = getIntToString( _cDataRow[ strTemp ].ToString() );

                    if( nTemp >	0 )
                    {
                        cOutData.setMaterialUID( i, nTemp );

                        if( nTemp >	0 )
                        {
                            strTemp = string.Format( SkillLevelUpTable.MAmount, (i + 1) );

                            nTemp = getIntToString( _cDataRow[ strTemp ].ToString() );

                            cOutData.setMaterialAmount( i, nTemp );
                        }
                    }

                    strTemp = string.Empty;
                }
            }
            break;
        }

        // Load 일 경우
        if( ( null != m_delAddCacheItem )&&( true == m_bUseCache ) )
        {
            // Caches every parsed object under its type and key. For skills and buffs an existing
            // entry wins; for groups and level-ups this object replaces it.
            m_delAddCacheItem( _nType, (int)ret, _out );
        }

        // The caller gets the key; the filled object was already written to _out.
        return ret;
    }

	/// <summary>
	/// Skill lookups go through the base first. If the skill has no linked buff and m_nBuffUID is
	/// positive, the buff is loaded through the base BUFF lookup, cloned and attached, which
	/// modifies the returned skill object itself. All other table types go straight to the base.
	/// </summary>
	public override T getItem< T >( int _nType, object _objArgKey, string _strQuery = null )
    {
        if( _nType == (int)eSKILLTABLETYPE.SKILL )
        {
            object ret = base.getItem<T>( _nType, _objArgKey, _strQuery );

            SkillInfo cInfo = (SkillInfo)ret;

            if( cInfo != null )
            {
                if( cInfo.m_cBuffInfo == null )
                {
                    if( cInfo.m_nBuffUID > 0 )
                    {
                        // null is passed as the query, so the base looks the buff up by its UID
                        // key.
                        cInfo.m_cBuffInfo = base.getItem< BuffInfo >( (int)eSKILLTABLETYPE.BUFF, cInfo.m_nBuffUID, null );
                        if( cInfo.m_cBuffInfo != null )
                        {
                            cInfo.m_cBuffInfo = cInfo.m_cBuffInfo.Clone();
                        }

                        // The token rule runs only when the buff lookup succeeded.
                        if( ( cInfo.m_cBuffInfo != null )&&( cInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DEFENCE_SUMMON ) )
                        {
                            cInfo.m_bIsCastTimingInvoke = true;
                        }
                    }
                }
            }
            return (T)ret;
        }

        return base.getItem< T >( _nType, _objArgKey, _strQuery );
    }
    
    /// <summary>
    /// For the skill table, collects each distinct missing buff UID, loads those buffs with one
    /// base getItems call, and attaches a clone to every skill whose buff was returned. Skills
    /// whose buff is missing stay unlinked. Other tables pass straight through.
    /// </summary>
    public override Dictionary<K, T> getItemsAll< K, T >( int _nDataTypeIdx = (int)eSKILLTABLETYPE.SKILL )
    {
        if (_nDataTypeIdx == (int) eSKILLTABLETYPE.SKILL)
        {
            object ret = base.getItemsAll<K, T>(_nDataTypeIdx);

            // The as-cast succeeds only when K is int and T is SkillInfo. For other type arguments
            // linking is skipped and the base result is returned unchanged.
            Dictionary<int, SkillInfo> dicInfo = ret as Dictionary<int, SkillInfo>;

            if (dicInfo != null)
            {
                if (dicInfo.Count > 0)
                {
                    // listKey removes duplicates, so skills that share a buff UID cause one load.
                    // Contains is a linear scan of the list.
                    List<int> listKey = new List<int>();

                    Dictionary<int, SkillInfo>.Enumerator iter = dicInfo.GetEnumerator();
                    while( iter.MoveNext() == true )
                    {
                        if( iter.Current.Value.m_cBuffInfo != null ) continue;
                        if( iter.Current.Value.m_nBuffUID <= 0 ) continue;
                        if( listKey.Contains( iter.Current.Value.m_nBuffUID ) ) continue;

                        listKey.Add( iter.Current.Value.m_nBuffUID );
                    }
                    

                    if( listKey.Count > 0 )
                    {
                        // 1 is the BUFF table index in eSKILLTABLETYPE.
                        Dictionary<int, BuffInfo> items = base.getItems< int, BuffInfo >( listKey, 1 );
                        if( items != null )
                        {
                            if( items.Count > 0 )
                            {
                                // The second pass needs a new enumerator. Setting fields on the
                                // values does not change the dictionary itself, so enumeration
                                // stays valid.
                                iter = dicInfo.GetEnumerator();
                                while( iter.MoveNext() == true )
                                {
                                    if( iter.Current.Value.m_cBuffInfo != null ) continue;
                                    if( iter.Current.Value.m_nBuffUID <= 0 ) continue;
                                    if( items.ContainsKey( iter.Current.Value.m_nBuffUID ) == false ) continue;


                                    // The same rules as the first pass pick the skills to link,
                                    // plus a check that the batch actually returned the buff.
                                    iter.Current.Value.m_cBuffInfo = items[ iter.Current.Value.m_nBuffUID ].Clone();

                                    if( iter.Current.Value.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DEFENCE_SUMMON )
                                    {
                                        iter.Current.Value.m_bIsCastTimingInvoke = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret as Dictionary<K, T>;
        }

        return base.getItemsAll<K, T>(_nDataTypeIdx);
    }

    /// <summary>
    /// Applies the same two-pass batch linking to a chosen list of skill UIDs, and also skips null
    /// values. Returns null only when the base returns null. When no buffs are needed, or none are
    /// found, the skills come back unlinked.
    /// </summary>
    public Dictionary<int, SkillInfo> getItems( List<int> _nArgUIDList ) 
    {
        List<int> listKey = new List<int>();

        Dictionary<int, SkillInfo> items = base.getItems<int, SkillInfo>(_nArgUIDList, (int)eSKILLTABLETYPE.SKILL);
        if (items == null)
            return null;

        Dictionary<int, SkillInfo>.Enumerator iter = items.GetEnumerator();
        while( iter.MoveNext() == true )
        {
            if( iter.Current.Value == null ) continue;
            if( iter.Current.Value.m_cBuffInfo != null ) continue;
            if( iter.Current.Value.m_nBuffUID <= 0 ) continue;
            if( listKey.Contains( iter.Current.Value.m_nBuffUID ) ) continue;

            listKey.Add( iter.Current.Value.m_nBuffUID );
        }


        if (listKey.Count <= 0)
            return items;

        // One query fetches every distinct buff UID that the first pass collected.
        Dictionary<int, BuffInfo> items2 = base.getItems<int, BuffInfo>(listKey, (int)eSKILLTABLETYPE.BUFF);
        if (items2 == null)
            return items;

        iter = items.GetEnumerator();
        while( iter.MoveNext() == true )
        {
            if( iter.Current.Value == null ) continue;
            if( iter.Current.Value.m_cBuffInfo != null ) continue;
            if( iter.Current.Value.m_nBuffUID <= 0 ) continue;
            if( items2.ContainsKey( iter.Current.Value.m_nBuffUID ) == false ) continue;


            // The clone is attached first, and the null check below decides whether the token rule
            // applies.
            iter.Current.Value.m_cBuffInfo = items2[ iter.Current.Value.m_nBuffUID ].Clone();

            if( iter.Current.Value.m_cBuffInfo != null )
            {
                if( iter.Current.Value.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DEFENCE_SUMMON )
                {
                    iter.Current.Value.m_bIsCastTimingInvoke = true;
                }
            }
        }

        return items;
    }

    public SkillLevelUpInfo getSkillLevelUpInfo( int _nUID, int _nLevel )
    {
        // Builds a query on the level-up table filtered by target skill UID and level. For UID
        // 1001 and level 3 it appends " AND <TargetUID column>=1001" and then " AND <Level
        // column>=3" after the table clause.
        StringBuilder cSb = new StringBuilder();
        cSb.AppendFormat( XlsTableBase.Query_Table, m_arrTableName[(int)eSKILLTABLETYPE.LEVLE_UP] );
        cSb.AppendFormat( FIELD_WHERE_AND_V_I, SkillLevelUpTable.TargetUID, _nUID );
        cSb.AppendFormat( FIELD_WHERE_AND_V_I, SkillLevelUpTable.Level, _nLevel );

        // Key 0 is passed; the query string decides which row is returned.
        return base.getItem< SkillLevelUpInfo >( (int)eSKILLTABLETYPE.LEVLE_UP, 0, cSb.ToString() );
    }

    /// <summary>
    /// Queries every skill whose Group equals SKILL_COMBO, links their buffs with the same batch
    /// load as getItemsAll, and sets each skill to level 1. A null or empty result is returned as
    /// it is.
    /// </summary>
    public List< SkillInfo > getComboSkillList()
    {
        List< SkillInfo > listObj = new List< SkillInfo >();

        StringBuilder cSb = new StringBuilder();
        cSb.AppendFormat( XlsTableBase.Query_Table, m_arrTableName[(int)eSKILLTABLETYPE.SKILL] );
        // The condition is built without a leading AND because it goes inside Query_Where.
        cSb.AppendFormat( XlsTableBase.Query_Where, string.Format( FIELD_WHERE_AV_I, SkillTable.Group, (int)SkillTable.DEF_GROUP.SKILL_COMBO ) );
        listObj = getListItem< SkillInfo >( (int)eSKILLTABLETYPE.SKILL, 0, cSb.ToString() );

        if( null == listObj ) return listObj;
        if( listObj.Count <= 0 ) return listObj;

        List<int> listKey = new List<int>();

        for( int i = 0; i < listObj.Count; ++i )
        {
            if( null != listObj[i].m_cBuffInfo )          continue;
            if( listObj[i].m_nBuffUID   <= 0 )            continue;
            if( true == listKey.Contains( listObj[i].m_nBuffUID ) )  continue;

            listKey.Add( listObj[i].m_nBuffUID );
        }

        if( listKey.Count > 0 )
        {
            // 1 is the BUFF table index. Buffs the query does not return leave their skills
            // unlinked.
            Dictionary< int, BuffInfo > dicObj = base.getItems< int, BuffInfo >( listKey, 1 );
            if( null != dicObj )
            {
                if( dicObj.Count > 0 )
                {
                    for( int i = 0; i < listObj.Count; ++i )
                    {
                        if( null != listObj[i].m_cBuffInfo )         continue;
                        if( listObj[i].m_nBuffUID   <= 0 )           continue;
                        if( false == dicObj.ContainsKey( listObj[i].m_nBuffUID ) ) continue;

                        listObj[i].m_cBuffInfo = dicObj[ listObj[i].m_nBuffUID ].Clone();
                        if( listObj[i].m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DEFENCE_SUMMON )
                        {
                            listObj[i].m_bIsCastTimingInvoke = true;
                        }
                    }
                }
            }
        }

        // Runs for every returned skill, linked or not, after buff linking.
        for( int i = 0; i < listObj.Count; ++i )
        {
            listObj[ i ].SetSkillLevel( 1 ); // 1 레벨
        }

        return listObj;
    }
    
}
