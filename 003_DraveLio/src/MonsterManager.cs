/*
 * Loads rows of the "monster" table into MonsterInfo objects and keeps an optional per-ID cache of
 * them. parsingDetailAndKey gets one DataRow at a time. It reads the key column, then stats,
 * reward and AI pattern IDs, and resource and sound paths. It then decodes stage placement from
 * the digits of the ID, and element, enchant and grade from the buffAutoEquip code. The two cache
 * methods take loose object lists: the cache type comes first (only 0 is accepted), then the
 * monster ID. The constructor turns caching off and leaves the cache delegates null, so parsing
 * never adds entries here.
 */
using System.Data;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MonsterManager : ManagerBase<MonsterManager>
{
	public static int TYPE_MONSTER = 0;
	public static int TYPE_MAX;
	private Dictionary<int, MonsterInfo> m_dicMonsterInfo;
	/// <summary>
	/// Table name and key column are filled only when the base constructor left them null. Index 0
	/// of each array matches cache type 0 and the default _nType of parsingDetailAndKey.
	/// </summary>
	public MonsterManager() : base()
	{
		if(m_arrTableName == null)
			m_arrTableName = new string[1]{"monster"};
		if(m_arrTableKey == null)
			m_arrTableKey = new string[1]{"monster_id"};
		// With caching off, the dictionary is not created here, and the check at the end of
		// parsingDetailAndKey skips the add.
		m_bUseCache = false;
		m_delGetCachedItem = null;
		m_delAddCacheItem = null;
		if(m_bUseCache == true)
		{
			if(m_dicMonsterInfo == null)
				m_dicMonsterInfo = new Dictionary<int, MonsterInfo>();
		}
	}

	/// <summary>
	/// Runs on garbage collection. It empties the base values and the dictionary, if one exists,
	/// before dropping the reference.
	/// </summary>
	~MonsterManager()
	{
		clearValues();
		m_dicMonsterInfo = null;
	}

	public override void clearValues()
	{
		base.clearValues();
		if(m_dicMonsterInfo != null)
			m_dicMonsterInfo.Clear();
	}

	/// <summary>
	/// Expects (type, uid). A null uid returns the whole dictionary; otherwise the MonsterInfo
	/// stored under that ID is returned. An unknown ID or an unsupported type gives null.
	/// </summary>
	public object getCachedItem(params object[] _arglist)
	{
		if(_arglist == null)
			return null;
		if(_arglist[0] == null)
			return null;
		int nType = int.Parse(_arglist[0].ToString());
		// Only type 0 passes, so the default branch below is never reached.
		if(nType < 0 || nType >= 1)
			return null;
		switch(nType)
		{
		case 0:
			// The list needs at least two elements even when the second is null, because index 1
			// is read directly.
			if(_arglist[1] == null)
				return m_dicMonsterInfo;
			else
			{
				int nUid = int.Parse(_arglist[1].ToString());
				if(m_dicMonsterInfo.ContainsKey(nUid) == true)
					return m_dicMonsterInfo[nUid];
			}
			break;
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Expects (type, uid, MonsterInfo). It returns without a change if any of the three is null.
	/// </summary>
	public void addCacheItem(params object[] _arglist)
	{
		if(_arglist == null)
			return;
		if(_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
			return;
		int nType = int.Parse(_arglist[0].ToString());
		int nUid = int.Parse(_arglist[1].ToString());
		if(nType < 0 || nType >= 1)
			return;
		switch(nType)
		{
		case 0:
			MonsterInfo kItem = (_arglist[2] as MonsterInfo);
			// The first entry for an ID wins. A later add with the same ID, or a value that is not
			// a MonsterInfo, is ignored.
			if(m_dicMonsterInfo.ContainsKey(nUid) == false && kItem != null)
				m_dicMonsterInfo.Add(nUid, kItem);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Called once per row. The return value is the boxed integer ID read from the key column
	/// picked by _nType. If T is not a MonsterInfo, the new object is left unfilled and only that
	/// ID comes back.
	/// </summary>
	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		object id = _cDataRow[m_arrTableKey[_nType]];
		string strTmp = id.ToString();
		int nID = getIntToString(strTmp);
		object oResult = nID;
		// One builder is reused for every path below. Each block clears it with Remove(0, Length)
		// before appending, so one path never carries over into the next.
		StringBuilder kSb = new StringBuilder();
		string strValue = string.Empty;
		_out = new T();
		MonsterInfo kInfo = _out as MonsterInfo;
		if(kInfo == null)
			return oResult;
		kInfo.m_nUID = (int)oResult;
		kInfo.m_strName = StringsManager.getInstance().getStrings(StringsManager.IDX_MONSTER, _cDataRow["name"].ToString());
		kInfo.m_bIsBoss = getBoolToString(_cDataRow["bIsBoss"].ToString());
		kInfo.m_eClassType = (COMMONTYPE.eCLASS)getIntToString(_cDataRow["characType"].ToString());
		// The attack type is not read from the row. It is derived from the class code through
		// getAttackType.
		kInfo.m_eAttackType = getAttackType(kInfo.m_eClassType);
		kInfo.m_nLevel = getShortToString(_cDataRow["lv"].ToString());
		kInfo.m_nGameMoney = getIntToString(_cDataRow["basemoney"].ToString());
		kInfo.m_nScore = getIntToString(_cDataRow["score"].ToString());
		// Health, power and defence go to the slots the battle reads (HEALTH_POINT, PHYSICAL_*).
		kInfo.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, getFloatToString(_cDataRow["maxhp"].ToString()));
		// The same maxhp value is written to a second slot, HP.
		kInfo.setStatValue(ITEMTYPE.eOPTION.HP, getFloatToString(_cDataRow["maxhp"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN, getFloatToString(_cDataRow["atk"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX, getFloatToString(_cDataRow["atk"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE, getFloatToString(_cDataRow["def"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.RANGE_DEFENCE, getFloatToString(_cDataRow["def"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.MELEE_ATTACK_POWER, getFloatToString(_cDataRow["meleeatk"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.RANGE_ATTACK_POWER, getFloatToString(_cDataRow["rangeatk"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.CRITICAL, getFloatToString(_cDataRow["critical"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.CASTTIME_REDUCE, getFloatToString(_cDataRow["castreduce"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.CASTTIME_AMPUTATION, getFloatToString(_cDataRow["castdown"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.BLOCK_RATE, getFloatToString(_cDataRow["block"].ToString()));
		// The block power value is floored at 1.0. A cell of 0 or 0.5 is stored as 1.0, while 2.5
		// stays 2.5.
		kInfo.setStatValue(ITEMTYPE.eOPTION.GET_NORMAL_ATTACK, Mathf.Max(getFloatToString(_cDataRow["blockPower"].ToString()), 1.0f));
		if(_cDataRow.ContainsKey("blockMeleePower") == true)
			kInfo.setStatValue(ITEMTYPE.eOPTION.GET_NORMAL_ATTACK_MELEED, getFloatToString(_cDataRow["blockMeleePower"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.HEAL_RATE, getFloatToString(_cDataRow["heal"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.HEAL, getFloatToString(_cDataRow["healPower"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.CAST_PERFECT, getFloatToString(_cDataRow["castperfect"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.CAST_CONTINUE, getFloatToString(_cDataRow["castcantslow"].ToString()));
		kInfo.setStatValue(ITEMTYPE.eOPTION.DODGE, getFloatToString(_cDataRow["dodge"].ToString()));
		// Read here but applied only at the end, after the ID digits are decoded.
		int nElementCode = getIntToString(_cDataRow["buffAutoEquip"].ToString());
		kInfo.setStatValue(ITEMTYPE.eOPTION.MOVE_SPEED, getFloatToString(_cDataRow["movespeed"].ToString()));
		kInfo.m_nRewardPatternID = getIntToString(_cDataRow["rewardtable"].ToString());
		kInfo.m_nSpoilWeaponRewardPatternID = getIntToString(_cDataRow["renameWeaponPattern_id"].ToString());
		kInfo.m_nSpoilArmorRewardPatternID = getIntToString(_cDataRow["renameArmourPattern_id"].ToString());
		kInfo.m_nSpoilJewelRewardPatternID = getIntToString(_cDataRow["renameJewelPattern_id"].ToString());
		kInfo.m_nAIPatternInfoUID = getIntToString(_cDataRow["AIPattern"].ToString());
		// The monster's model (slot 0), below the data root, as the hero table's.
		kInfo.setResPath(ObjectStats.IDX_RES_CHAR, STR_ROOT_PATH + _cDataRow["resource_char"].ToString());
		// The native animation key is stored as sound slot 0, unchanged.
		strValue = _cDataRow["nativeanimkey"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kInfo.setSoundPath(0, strValue);
			strValue = string.Empty;
		}
		strValue = _cDataRow["attackSE"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kInfo.setSoundPath((int)MonsterInfo.eSoundpath.eATTACK, strValue);
			strValue = string.Empty;
		}
		//모습
		strValue = _cDataRow["cast_texture_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.CAST_ALTAS, kSb.ToString());
			strValue = string.Empty;
		}
		// The key is used in two ways. "line_" plus the key is looked up in the IDX_ETC table for
		// the progress atlas and sprite, and those are set only if that entry exists. The
		// upper-cased key is looked up in the TYPE_TEXTURE_ETC table for the frame animation path.
		// The raw key is kept in m_strResKey.
		strValue = _cDataRow["line_texture_key"].ToString();
		if(strValue != null)
		{
			string strKey = string.Format("line_{0}", strValue);
			ResourceManager kResourceManager = ResourceManager.getInstance();
			if(kResourceManager.ContainsKey(ResourceManager.IDX_ETC, strKey) == true)
			{
				kInfo.setResPath((int)MonsterInfo.eResourcePath.PROGRESS_ALTAS, STR_ROOT_PATH + kResourceManager.getValueAtlasPath(strKey));
				kInfo.setResPath((int)MonsterInfo.eResourcePath.PROGRESS_SPRITE, kResourceManager.getValueSpriteName(strKey));
			}
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValue(ResourceManager.TYPE_TEXTURE_ETC, strValue.ToUpper()));
			kInfo.m_strResKey = strValue;
			kInfo.setResPath((int)MonsterInfo.eResourcePath.FRAMEANIM, kSb.ToString());
			strValue = string.Empty;
		}
		// The effect atlas and sprite are set only when the key exists in the IDX_ETC table.
		// Otherwise both paths are left as they were.
		strValue = _cDataRow["etc_texture_key"].ToString();
		if(strValue != null)
		{
			ResourceManager kResourceManager = ResourceManager.getInstance();
			if(kResourceManager.ContainsKey(ResourceManager.IDX_ETC, strValue) == true)
			{
				kInfo.setResPath((int)MonsterInfo.eResourcePath.EFFECT_ALTAS, STR_ROOT_PATH + kResourceManager.getValueAtlasPath(strValue));
				kInfo.setResPath((int)MonsterInfo.eResourcePath.EFFECT_SPRITE_NAME, kResourceManager.getValueSpriteName(strValue));
			}
			strValue = string.Empty;
		}
		//머리 프리팹
		strValue = _cDataRow["frame_etc_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.ICON, kSb.ToString());
			strValue = string.Empty;
		}
		//몸통 프리팹
		strValue = _cDataRow["frame_body_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.BODY_ATLAS, kSb.ToString());
			strValue = string.Empty;
		}
		//프레임1
		strValue = _cDataRow["frame_common_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.FRAME1, kSb.ToString());
			strValue = string.Empty;
		}
		//프레임2
		strValue = _cDataRow["frame_customA_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.FRAME2, kSb.ToString());
			strValue = string.Empty;
		}
		//프레임3
		strValue = _cDataRow["frame_customB_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.FRAME3, kSb.ToString());
			strValue = string.Empty;
		}
		//프레임4
		strValue = _cDataRow["frame_customC_key"].ToString();
		if(strValue != null)
		{
			kSb.Remove(0, kSb.Length);
			kSb.Append(STR_ROOT_PATH);
			kSb.Append(ResourceManager.getInstance().getValueAtlasPath(strValue));
			kInfo.setResPath((int)MonsterInfo.eResourcePath.FRAME4, kSb.ToString());
			strValue = string.Empty;
		}
		//정보 설명
		strValue = _cDataRow["description"].ToString();
		if(strValue != null)
		{
			kInfo.setDescription(strValue);
			strValue = string.Empty;
		}
		//몬스터유아이디
		if(kInfo.m_nUID > 0)
		{
			string strUID = kInfo.m_nUID.ToString();
			kInfo.m_eAppearMode = (eMonsterAppearMode) int.Parse(strUID.Substring(0, 1));
			kInfo.m_nChapter = int.Parse(strUID.Substring(1, 2));
			kInfo.m_eDifficult = (COMMONTYPE.eDifficultyOfStage) int.Parse(strUID.Substring(3, 1));
			kInfo.m_nStageIdx = int.Parse(strUID.Substring(4, 2));
			kInfo.m_nWaveIdx = int.Parse(strUID.Substring(6, 1));
			kInfo.m_nFormation = int.Parse(strUID.Substring(7, 1));
		}
		// Defaults for codes of 0 or below: Normal element, enchant 0, NORMAL grade.
		kInfo.m_eAttr = eELEMENTTYPE.Normal;
		kInfo.m_nEnchant = 0;
		kInfo.m_eGrade = COMMONTYPE.eGRADE.NORMAL;
		// The ones digit gives the element, the tens digit the enchant, and thousands and up the
		// grade. The hundreds digit is not read. For 2153: element 3, enchant 5, grade 2. For 53:
		// element 3, enchant 5, grade NORMAL.
		if(nElementCode > 0)
		{
			kInfo.m_eAttr = (eELEMENTTYPE)(nElementCode % 10);
			if(nElementCode >= 10)
			{
				kInfo.m_nEnchant = (nElementCode / 10) % 10;
				if(nElementCode >= 1000)
				{
					kInfo.m_eGrade = (COMMONTYPE.eGRADE) (nElementCode / 1000);
				}
			}
		}
		//캐시 데이터
		if(m_delAddCacheItem != null && m_bUseCache == true)
			m_delAddCacheItem(_nType, nID, _out);
		return oResult;
	}

	/// <summary>
	/// Sorts classes into melee or ranged. Classes not listed, including any new class added to the
	/// enum, come back as UNKNOWN.
	/// </summary>
	public static COMMONTYPE.eATTACK getAttackType(COMMONTYPE.eCLASS _eClassType)
	{
		switch(_eClassType)
		{
		case COMMONTYPE.eCLASS.KNIGHT:
		case COMMONTYPE.eCLASS.ROGUE:
		case COMMONTYPE.eCLASS.HOLY_KNIGHT:
		case COMMONTYPE.eCLASS.DEATH_KNIGHT:
			return COMMONTYPE.eATTACK.MELEED;
		case COMMONTYPE.eCLASS.ARCHER:
		case COMMONTYPE.eCLASS.WIZARD:
		case COMMONTYPE.eCLASS.PRIEST:
		case COMMONTYPE.eCLASS.DRAGON:
		case COMMONTYPE.eCLASS.GILGAMESH:
		case COMMONTYPE.eCLASS.WORLDBOSS:
			return COMMONTYPE.eATTACK.RANGED;
		default:
			return COMMONTYPE.eATTACK.UNKNOWN;
		}
	}
}
