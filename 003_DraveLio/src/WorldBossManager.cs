/*
 * Loads three world boss data tables (boss stages, reward lists and reward pattern groups) from
 * DataRow records into info objects, and keeps each parsed object in a per-table dictionary keyed
 * by its UID. parsingDetailAndKey is the entry point for one row. It creates the output object,
 * hands it to the DoParse method chosen by the table type, then passes the returned key and object
 * to addCacheItem through the delegate set in the constructor. getCachedItem reads the same
 * dictionaries back, either one entry or a whole table. Table type numbers 0, 1 and 2 index the
 * table name, the key column and the dictionary alike, so all three must stay in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Data;


public class WorldBossManager : ManagerBase<WorldBossManager>
{
    /// <summary>
    /// Table type ids: 0 to 2 match positions in m_arrTableName, m_arrTableKey and the switches
    /// below, which test the literal bounds 0 and 3 rather than TYPE_MAX, so adding a table means
    /// updating those literals too.
    /// </summary>
    public static int TYPE_WORLD_BOSS = 0;
    public static int TYPE_WORLD_BOSS_REWARD = 1;
    public static int TYPE_WORLD_BOSS_REWARD_PATTERN_GROUP = 2;
    public static int TYPE_MAX = 3;

	/// <summary>
	/// addCacheItem never overwrites an entry, so the first row parsed for a UID is the one kept in
	/// each of these dictionaries.
	/// </summary>
	private Dictionary<int, WorldBossInfo> m_dicWorldBossInfo; // 월드 보스 정보, the key : UID
    private Dictionary<int, WorldBossRewardInfo> m_dicWorldBossRewardInfo; // 월드 보스 보상 정보, the key : UID
    private Dictionary<int, WorldBossRewardPatternGroupInfo> m_dicWorldBossRewardPatternGroupInfo; // 월드 보스 보상 패턴 그룹 정보, the key : UID

    public WorldBossManager()
    {
        // The name and key arrays are filled only when still null, so values already set on them
        // are kept; index i of each array belongs to table type i.
        if (null == m_arrTableName)
        {
            m_arrTableName = new string[3] { "DT_WorldBossInfo", "DT_WorldBossRewardInfo", "DT_WorldBossRewardPatternGroupInfo" };
        }

        if (null == m_arrTableKey)
        {
            m_arrTableKey = new string[3] { "UID", "UID", "UID" };
        }

        m_dicWorldBossInfo = new Dictionary<int, WorldBossInfo>();
        m_dicWorldBossRewardInfo = new Dictionary<int, WorldBossRewardInfo>();
        m_dicWorldBossRewardPatternGroupInfo = new Dictionary<int, WorldBossRewardPatternGroupInfo>();

        // Enabling the cache and wiring these two delegates is what makes parsingDetailAndKey
        // store each parsed row in the dictionaries above.
        m_bUseCache = true;
        m_delGetCachedItem = getCachedItem;
        m_delAddCacheItem = addCacheItem;
    }

    ~WorldBossManager()
    {
        clearValues();
    }

    public override void clearValues()
    {
        base.clearValues();

        // 메모리 해제
        if (null != m_dicWorldBossInfo)
        {
            // Each dictionary is emptied and then dropped; they are created only in the
            // constructor, so this instance holds no tables afterward.
            m_dicWorldBossInfo.Clear();
            m_dicWorldBossInfo = null;
        }

        if (null != m_dicWorldBossRewardInfo)
        {
            m_dicWorldBossRewardInfo.Clear();
            m_dicWorldBossRewardInfo = null;
        }

        if (null != m_dicWorldBossRewardPatternGroupInfo)
        {
            m_dicWorldBossRewardPatternGroupInfo.Clear();
            m_dicWorldBossRewardPatternGroupInfo = null;
        }
    }

    // 캐싱된 정보 가져오기
    public object getCachedItem(params object[] _arglist)
    {
        // Expects at least two arguments, a table type and a UID, both read through ToString and
        // int.Parse, so a non-numeric value throws instead of returning null. A null UID returns
        // the whole dictionary for that type: for example, (2, null) gives the pattern group
        // table, while (0, 17) gives the stage record with UID 17, or null when it was never
        // cached.
        if (null == _arglist)
            return null;

        if (null == _arglist[0])
            return null;

        int nType = int.Parse(_arglist[0].ToString());
        if (nType < 0 || nType >= 3)
            return null;

        if (null == _arglist[1])
        {
            switch (nType)
            {
                case 0: return m_dicWorldBossInfo;
                case 1: return m_dicWorldBossRewardInfo;
                case 2: return m_dicWorldBossRewardPatternGroupInfo;
            }

            return null;
        }

        int nKey = int.Parse(_arglist[1].ToString());
        switch (nType)
        {
            // ContainsKey guards the indexer, so a missing UID falls through to the null return
            // instead of throwing.
            case 0: if (m_dicWorldBossInfo.ContainsKey(nKey)) return m_dicWorldBossInfo[nKey]; break;
            case 1: if (m_dicWorldBossRewardInfo.ContainsKey(nKey)) return m_dicWorldBossRewardInfo[nKey]; break;
            case 2: if (m_dicWorldBossRewardPatternGroupInfo.ContainsKey(nKey)) return m_dicWorldBossRewardPatternGroupInfo[nKey]; break;
        }

        return null;
    }

    // 캐싱 추가
    public void addCacheItem(params object[] _arglist)
    {
        // Arguments are table type, UID and the info object; any null among them makes this a
        // no-op. The object is cast with as to the type's class, so an object of the wrong class
        // is skipped silently, and an existing UID is never replaced.
        if (null == _arglist)
            return;

        if (null == _arglist[0] || null == _arglist[1] || null == _arglist[2])
            return;

        // The key is parsed before the type range check, so a non-numeric key throws even when the
        // type is out of range.
        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());

        if (nType < 0 || nType >= 3)
            return;

        switch (nType)
        {
            case 0:
                {
                    WorldBossInfo cInfo = _arglist[2] as WorldBossInfo;
                    if (!m_dicWorldBossInfo.ContainsKey(nKey) && null != cInfo)
                    {
                        m_dicWorldBossInfo.Add(nKey, cInfo);
                    }
                }
                break;
            case 1:
                {
                    WorldBossRewardInfo cInfo = _arglist[2] as WorldBossRewardInfo;
                    if (!m_dicWorldBossRewardInfo.ContainsKey(nKey) && null != cInfo)
                    {
                        m_dicWorldBossRewardInfo.Add(nKey, cInfo);
                    }
                }
                break;
            case 2:
                {
                    WorldBossRewardPatternGroupInfo cInfo = _arglist[2] as WorldBossRewardPatternGroupInfo;
                    if (!m_dicWorldBossRewardPatternGroupInfo.ContainsKey(nKey) && null != cInfo)
                    {
                        m_dicWorldBossRewardPatternGroupInfo.Add(nKey, cInfo);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Parses one row of the table chosen by _nType into _out and returns its boxed integer key; it
    /// logs an error and returns null when no key columns are configured.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        if (m_arrTableKey.Length == 0)
        {
            string strErrMsg = string.Format("파싱할 키 데이터 가 존재하지 않습니다.");
            Debug.LogError(strErrMsg);

            return null;
        }
        
        object result = null;
         
        // For a reference type default(T) is null, so a new T is created for the DoParse method to
        // fill; for a value type default(T) itself is used. The as casts below yield null when T
        // does not match the table, and the DoParse method then returns only the key without
        // filling anything.
        _out = null == default(T) ? System.Activator.CreateInstance<T>() : default(T);
        // _nType picks the parser and also, through the cache call after the switch, the
        // dictionary the result goes into; the returned key is unboxed with (int) for that call.
        switch (_nType)
        {
            // cInfo refers to the same object as _out and is not reassigned inside the DoParse
            // method, so the fields set there are visible through _out.
            case 0: { WorldBossInfo cInfo = _out as WorldBossInfo; result = DoParseWorldBossInfo(ref cInfo, _cDataRow); } break;
            case 1: { WorldBossRewardInfo cInfo = _out as WorldBossRewardInfo; result = DoParseWorldBossRewardInfo(ref cInfo, _cDataRow); } break;
            case 2: { WorldBossRewardPatternGroupInfo cInfo = _out as WorldBossRewardPatternGroupInfo; result = DoParseWorldBossRewardPatternGroupInfo(ref cInfo, _cDataRow); } break;
        }

        // 아이템 캐싱 처리
        if (null != m_delAddCacheItem && m_bUseCache) m_delAddCacheItem(_nType, (int)result, _out); 
        return result;
    }

    // Value 값 입력
    private object DoParseWorldBossInfo(ref WorldBossInfo _cInfo, DataRow _cDataRow)
    {
        // The key comes from the column named by m_arrTableKey[0] and is returned even when _cInfo
        // is null. Every later field uses ExistData to fall back to 0, false, an empty string or a
        // named default when a column is absent, so a row may leave out any of these columns.
        object cResult = getIntToString(_cDataRow[m_arrTableKey[0]].ToString());
        if (null == _cInfo)
            return cResult;

        StringBuilder cStingBuilder = new StringBuilder();
        string strValue = string.Empty;

        // m_nIndex takes the key column's value; with the key column set to UID it equals m_nUID
        // below.
        _cInfo.m_nIndex = (int)cResult;
        _cInfo.m_nUID = ExistData(_cDataRow, "UID") ? getIntToString(_cDataRow["UID"].ToString()) : 0;
        // The stage name is resolved through StringsManager from the column value rather than
        // stored as raw text.
        _cInfo.m_strName = ExistData(_cDataRow, "StageName") ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(12, _cDataRow["StageName"].ToString()) : string.Empty;
        _cInfo.m_bIsBoss = ExistData(_cDataRow, "NotCheckBoss") ? getBoolToString(_cDataRow["NotCheckBoss"].ToString()) : false;
        _cInfo.m_eClassType = ExistData(_cDataRow, "MeeleRemoteType") ? (COMMONTYPE.eCLASS)getIntToString(_cDataRow["MeeleRemoteType"].ToString()) : COMMONTYPE.eCLASS.Warrior;
        // The attack type is derived from the class type, so this line must come after
        // m_eClassType is set; a missing column gives Warrior and the attack type that follows
        // from it.
        _cInfo.m_eAttackType = MonsterManager.getAttackType(_cInfo.m_eClassType);
        _cInfo.m_nLevelOfDifficulty = ExistData(_cDataRow, "DifficultyLevel") ? getIntToString(_cDataRow["DifficultyLevel"].ToString()) : 0;
        _cInfo.m_nLevel = ExistData(_cDataRow, "Level") ? getIntToString(_cDataRow["Level"].ToString()) : 0;
        _cInfo.m_nGameMoney = ExistData(_cDataRow, "ClearRewardGamemoney") ? getIntToString(_cDataRow["ClearRewardGamemoney"].ToString()) : 0;
        _cInfo.m_nScore = ExistData(_cDataRow, "ClearRewardScore") ? getIntToString(_cDataRow["ClearRewardScore"].ToString()) : 0;
        _cInfo.m_nLimitPlayTime = ExistData(_cDataRow, "LimitPlayTime") ? getIntToString(_cDataRow["LimitPlayTime"].ToString()) : 0;
        _cInfo.m_nMaxPeople = ExistData(_cDataRow, "Maxpeople") ? getIntToString(_cDataRow["Maxpeople"].ToString()) : 0;

        // The single MIN_HP column feeds HP, HP_MAX and HEALTH_POINT, so all three hold the same
        // value.
        _cInfo.setStatValue(ITEMTYPE.eOPTION.HP, ExistData(_cDataRow, "MIN_HP") ? getFloatToString(_cDataRow["MIN_HP"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.HP_MAX, ExistData(_cDataRow, "MIN_HP") ? getFloatToString(_cDataRow["MIN_HP"].ToString()) : 0f);
        // The battle reads the boss's health from HEALTH_POINT, as a monster's.
        _cInfo.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, ExistData(_cDataRow, "MIN_HP") ? getFloatToString(_cDataRow["MIN_HP"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.BOD, ExistData(_cDataRow, "MiNBOD") ? getFloatToString(_cDataRow["MiNBOD"].ToString()) : 0f);
        // MIN_DEF sets both DEF_P and DEF_M, while DEF_O comes from the separate MIN_MDEF column.
        _cInfo.setStatValue(ITEMTYPE.eOPTION.DEF_P, ExistData(_cDataRow, "MIN_DEF") ? getFloatToString(_cDataRow["MIN_DEF"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.DEF_M, ExistData(_cDataRow, "MIN_DEF") ? getFloatToString(_cDataRow["MIN_DEF"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.DEF_O, ExistData(_cDataRow, "MIN_MDEF") ? getFloatToString(_cDataRow["MIN_MDEF"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.SIGHT, ExistData(_cDataRow, "MIN_SIGHT") ? getFloatToString(_cDataRow["MIN_SIGHT"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.INFORM, ExistData(_cDataRow, "MIN_FIND") ? getFloatToString(_cDataRow["MIN_FIND"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.SPEED, ExistData(_cDataRow, "MIN_SPEED") ? getFloatToString(_cDataRow["MIN_SPEED"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.COI, ExistData(_cDataRow, "MIN_CRITICAL") ? getFloatToString(_cDataRow["MIN_CRITICAL"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.COID, ExistData(_cDataRow, "MIN_CRITICAL_DAMAGE") ? getFloatToString(_cDataRow["MIN_CRITICAL_DAMAGE"].ToString()) : 0f);

        float fAttackDistance = ExistData(_cDataRow, "MINATT_Distance") ? getFloatToString(_cDataRow["MINATT_Distance"].ToString()) : 0f;
        // Attack distance is clamped to at least 1: a missing column or 0 gives 1, 0.4 gives 1,
        // and 2.5 stays 2.5.
        _cInfo.setStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE, Mathf.Max(fAttackDistance, 1f));

        _cInfo.setStatValue(ITEMTYPE.eOPTION.ATTACK, ExistData(_cDataRow, "MIN_ACC") ? getFloatToString(_cDataRow["MIN_ACC"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.ACCY_D, ExistData(_cDataRow, "MINACC_D") ? getFloatToString(_cDataRow["MINACC_D"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.ACCY_M, ExistData(_cDataRow, "MINACC_M") ? getFloatToString(_cDataRow["MINACC_M"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.ACCY_O, ExistData(_cDataRow, "MINACC_O") ? getFloatToString(_cDataRow["MINACC_O"].ToString()) : 0f);
        _cInfo.setStatValue(ITEMTYPE.eOPTION.DODGE, ExistData(_cDataRow, "MIN_AVE") ? getFloatToString(_cDataRow["MIN_AVE"].ToString()) : 0f);

        _cInfo.setStatValue(ITEMTYPE.eOPTION.ATTACK_P, ExistData(_cDataRow, "MINATT_P") ? getFloatToString(_cDataRow["MINATT_P"].ToString()) : 0f);

        // A missing ElementType gives eELEMENTTYPE.UNKNOWN; elemental damage is read from its own
        // column regardless of the element.
        _cInfo.m_eAttr = ExistData(_cDataRow, "ElementType") ? (eELEMENTTYPE)getIntToString(_cDataRow["ElementType"].ToString()) : eELEMENTTYPE.UNKNOWN;
        _cInfo.setStatValue(ITEMTYPE.eOPTION.ELEATTACK, ExistData(_cDataRow, "MIN_ELEMENTALDAMAGE") ? getFloatToString(_cDataRow["MIN_ELEMENTALDAMAGE"].ToString()) : 0f);

        _cInfo.m_nRewardPatternID = ExistData(_cDataRow, "REWARD_PATTERN_UID") ? getIntToString(_cDataRow["REWARD_PATTERN_UID"].ToString()) : 0;
        // AddRewardGroupUID is called three times per row, passing 0 for any missing column.
        _cInfo.AddRewardGroupUID(ExistData(_cDataRow, "REWARD_GROUP_UID1") ? getIntToString(_cDataRow["REWARD_GROUP_UID1"].ToString()) : 0);
        _cInfo.AddRewardGroupUID(ExistData(_cDataRow, "REWARD_GROUP_UID2") ? getIntToString(_cDataRow["REWARD_GROUP_UID2"].ToString()) : 0);
        _cInfo.AddRewardGroupUID(ExistData(_cDataRow, "REWARD_GROUP_UID3") ? getIntToString(_cDataRow["REWARD_GROUP_UID3"].ToString()) : 0);

        _cInfo.m_nAIPatternInfoUID = ExistData(_cDataRow, "AIPatternInfo") ? getIntToString(_cDataRow["AIPatternInfo"].ToString()) : 0;

        // Texture Load
        if (ExistData(_cDataRow, "RESPATH_MONSTER")) // FACE IMG
        {
            strValue = _cDataRow["RESPATH_MONSTER"].ToString();

            // The shared builder is cleared before each path; each image path is STR_ROOT_PATH
            // followed by the value ResourceManager maps the column text to in the named resource
            // type.
            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.FACE, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "ModelName")) // 몬스터 모델 이름
        {
            strValue = _cDataRow["ModelName"].ToString();

            // Atlas and sprite are set only when the atlas table holds this monster path; the main
            // image is set either way, looked up under the upper-cased model name in
            // TYPE_TEXTURE_ETC.
            string strPath = string.Format("ART/MODELS/UNIT/MONSTER/{0}", strValue);
            if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey((int)ResourceManager.TYPE_ATLAS, strPath))
            {
                // The atlas path gets STR_ROOT_PATH prepended, while the sprite name is stored as
                // returned.
                _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.MONSTER_ATLAS, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strPath));
                _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.MONSTER_SPRITE, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strPath));
            }

            // 메인 이미지
            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_TEXTURE_ETC, strValue.ToUpper()));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.MAIN_IMG, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "BOSS_IMG"))
        {
            strValue = _cDataRow["BOSS_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.BOSS_IMG, cStingBuilder.ToString());

            strValue = string.Empty;
        }


        if (ExistData(_cDataRow, "BOSS_NAME_IMG"))
        {
            strValue = _cDataRow["BOSS_NAME_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.BOSS_NAME_IMG, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "BATTLE_BACK_IMG")) // 전투 배경
        {
            strValue = _cDataRow["BATTLE_BACK_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            // This slot is addressed by the number 5 rather than by an eTEXTUREPATH_TYPE member.
            _cInfo.setResPath(5, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "ENCOUNT_SOUND")) // 조우 사운드
        {
            strValue = _cDataRow["ENCOUNT_SOUND"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            // Sound paths are stored as the raw column text, with no root prefix or resource
            // lookup; the builder cleared just above is not used for them.
            _cInfo.setSoundPath((int)WorldBossInfo.eSOUNDPATH_TYPE.ENCOUNT, strValue);

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "ENCOUNT_BACK_IMG")) // 적 조우 배경
        {
            strValue = _cDataRow["ENCOUNT_BACK_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.ENCOUNT, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "INFORMEL_BACK_IMG"))
        {
            strValue = _cDataRow["INFORMEL_BACK_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.INFORMEL, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "INFORMEL_SOUND")) // 전미션 조우 사운드
        {
            strValue = _cDataRow["INFORMEL_SOUND"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            _cInfo.setSoundPath((int)WorldBossInfo.eSOUNDPATH_TYPE.INFORMEL, strValue);

            strValue = string.Empty;
        }  

        if (ExistData(_cDataRow, "EXTRA_BACK_IMG"))
        {
            strValue = _cDataRow["EXTRA_BACK_IMG"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_CHARACTER_GRAPHIC, strValue));

            // This slot is addressed by the number 8 rather than by an eTEXTUREPATH_TYPE member.
            _cInfo.setResPath(8, cStingBuilder.ToString());

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "BossATLAS"))// 몬스터 아이콘 아틀라스
        {
            strValue = _cDataRow["BossATLAS"].ToString();

	        // Unlike ModelName, the BossATLAS text is used directly as the atlas key, with no
	        // folder prefix, and nothing is set if the atlas table lacks it.
	        if(MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey((int)ResourceManager.TYPE_ATLAS, strValue) )
	        {	
		        _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.ICON_ATLAS, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strValue));
		        _cInfo.setResPath((int)WorldBossInfo.eTEXTUREPATH_TYPE.ICON_SPRITE, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strValue));
	        }

            strValue = string.Empty;
        }

        if (ExistData(_cDataRow, "AssetPath"))// backgroundpath
        {
            strValue = _cDataRow["AssetPath"].ToString();

            cStingBuilder.Remove(0, cStingBuilder.Length);
            cStingBuilder.Append(STR_ROOT_PATH);
            cStingBuilder.Append(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ResourceManager.TYPE_BACKGROUND, strValue));
            // The background is resolved through TYPE_BACKGROUND and kept in m_strBG rather than
            // in a resource path slot.
            _cInfo.m_strBG = cStingBuilder.ToString();

            strValue = string.Empty;
        }

        // BGM is stored as raw text; an absent column leaves an empty string.
        _cInfo.m_strBGM = ExistData(_cDataRow, "BGM") ? _cDataRow["BGM"].ToString() : string.Empty;

        int nLoadingImageID = ExistData(_cDataRow, "LoadingImageID") ? getIntToString(_cDataRow["LoadingImageID"].ToString()) : 0;
        _cInfo.m_nLoadingImg = nLoadingImageID;

        // setDescription is called only when the column exists, so a row without it leaves the
        // description as the object already had it.
        if (ExistData(_cDataRow, "StageDescriptionText"))
        {
            strValue = _cDataRow["StageDescriptionText"].ToString();
            _cInfo.setDescription(strValue);

            strValue = string.Empty;
        }

        cStingBuilder = null;

        return cResult;
    }

    // Value 값 입력
    private object DoParseWorldBossRewardInfo(ref WorldBossRewardInfo _cInfo, DataRow _cDataRow)
    {
        // Reads the key from m_arrTableKey[1] and, when _cInfo is not null, adds exactly ten
        // reward elements to it.
        object cResult = getIntToString(_cDataRow[m_arrTableKey[1]].ToString());
        if (null == _cInfo)
            return cResult;
        
        string strValue = string.Empty;
        
        _cInfo.m_nUID = (int)cResult;
        
        // Slot i reads the REWARD_TYPE_i, REWARD_ITEM_i, REWARD_COUNT_i and REWARD_PROPERTY_i
        // columns; for i = 3 that is REWARD_TYPE_3 and so on. Every slot is added even when all
        // its columns are missing, leaving type -1, item 0, count 0 and property 0.
        for (int i = 1; i <= 10; ++i)
        {
            WorldBossRewardInfo.RewardElement RewardElementInfo = new WorldBossRewardInfo.RewardElement();
            
            strValue = string.Format("REWARD_TYPE_{0}", i);  
            // -1 is cast into eREWARDTYPE as the value for a missing type column.
            RewardElementInfo.m_eRewardType = (COMMONTYPE.eREWARDTYPE)(ExistData(_cDataRow, strValue) ? getIntToString(_cDataRow[strValue].ToString()) : -1);

            strValue = string.Format("REWARD_ITEM_{0}", i);     
            RewardElementInfo.m_nItemUID = ExistData(_cDataRow, strValue) ? getIntToString(_cDataRow[strValue].ToString()) : 0;

            strValue = string.Format("REWARD_COUNT_{0}", i);    
            // Count and property are parsed as short, unlike the integer item UID.
            RewardElementInfo.m_nCount = ExistData(_cDataRow, strValue) ? getShortToString(_cDataRow[strValue].ToString()) : (short)0;

            strValue = string.Format("REWARD_PROPERTY_{0}", i); 
            RewardElementInfo.m_nRewardProperty = ExistData(_cDataRow, strValue) ? getShortToString(_cDataRow[strValue].ToString()) : (short)0;

            _cInfo.AddData(RewardElementInfo);
        }

        return cResult;
    }

    // Value 값 입력
    private object DoParseWorldBossRewardPatternGroupInfo(ref WorldBossRewardPatternGroupInfo _cInfo, DataRow _cDataRow)
    {
        // Key handling matches the other parsers, using m_arrTableKey[2]; AddData is then called
        // four times in column order PATTERN_UID1 to PATTERN_UID4, passing 0 for any missing
        // column.
        object cResult = getIntToString(_cDataRow[m_arrTableKey[2]].ToString());
        if (null == _cInfo)
            return cResult;

        _cInfo.m_nUID = (int)cResult;
        _cInfo.AddData(ExistData(_cDataRow, "PATTERN_UID1") ? getIntToString(_cDataRow["PATTERN_UID1"].ToString()) : 0);
        _cInfo.AddData(ExistData(_cDataRow, "PATTERN_UID2") ? getIntToString(_cDataRow["PATTERN_UID2"].ToString()) : 0);
        _cInfo.AddData(ExistData(_cDataRow, "PATTERN_UID3") ? getIntToString(_cDataRow["PATTERN_UID3"].ToString()) : 0);
        _cInfo.AddData(ExistData(_cDataRow, "PATTERN_UID4") ? getIntToString(_cDataRow["PATTERN_UID4"].ToString()) : 0);

        return cResult;
    }
}
