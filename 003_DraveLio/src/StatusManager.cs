/*
 * Loads per-class status weight tables and turns a hero's stats into a bonus for an item option.
 * Each row of a class table is parsed into a StatusInfo, keyed by the position of its status name
 * in STR_KEY, and cached in that class's own dictionary. getAddValueByStatus maps an option to a
 * status index, makes sure the class table is cached, and reads that row. It then combines four
 * entries of the caller's value array with the row's weights, either linearly or with a
 * diminishing formula. getValueApplyStatus adds that bonus to the option's own value.
 */
using System.Collections.Generic;
using System.Data;

/// <summary>
/// One table row: four stat weights plus a divisor that switches getAddValueByStatus to its
/// diminishing formula when above zero.
/// </summary>
public class StatusInfo
{
	public float m_fPerStrength;
	public float m_fPerDexterity;
	public float m_fPerIntelligence;
	public float m_fPerConstitution;
	/// <summary>
	/// Taken raw from the row; the four weights above are divided by 1000 when parsed.
	/// </summary>
	public float m_fVariable;

	public StatusInfo() {}
};

public class StatusManager : ManagerBase<StatusManager>
{
	/// <summary>
	/// Table types, also used as indexes into m_arrTableName and m_arrTableKey and as the first
	/// cache argument.
	/// </summary>
	public const int TYPE_KNIGHT = 0;
	public const int TYPE_ROGUE = 1;
	public const int TYPE_ARCHER = 2;
	public const int TYPE_WIZARD = 3;
	public const int TYPE_PRIEST = 4;
	public const int TYPE_MAX = 5;

	/// <summary>
	/// The class tables by name, the same values as the TYPE_ constants.
	/// </summary>
	public enum TABLE_TYPE
	{
		TYPE_KNIGHT = StatusManager.TYPE_KNIGHT,
		TYPE_ROGUE = StatusManager.TYPE_ROGUE,
		TYPE_ARCHER = StatusManager.TYPE_ARCHER,
		TYPE_WIZARD = StatusManager.TYPE_WIZARD,
		TYPE_PRIEST = StatusManager.TYPE_PRIEST,
		MAX_CNT = StatusManager.TYPE_MAX,
	}

	/// <summary>
	/// Status indices; each equals the position of its name in STR_KEY, so the two lists must stay
	/// in the same order.
	/// </summary>
	public const int IDX_POWER				= 0;
	public const int IDX_DEFENSE			= 1;
	public const int IDX_HEALTH_POINT		= 2;
	public const int IDX_MOVE_SPEED		= 3;
	public const int IDX_ATTACK_SPEED		= 4;
	public const int IDX_CRITICAL			= 5;
	public const int IDX_CRITICAL_DAMAGE	= 6;
	public const int IDX_ATTACK_DISTANCE	= 7;
	public const int IDX_IGNORE_MAGIC_DEFENSE = 8;
	public const int IDX_EVADE = 9;
	public const int IDX_SHIELD_RATE = 10;
	public const int IDX_IGNORE_DEFENSE = 11;
	public const int IDX_EXP_BONUS = 12;
	public const int IDX_GOLD_BONUS = 13;
	public const int IDX_ITEM_BONUS = 14;
	public const int IDX_HP_STEAL = 15;
	public const int IDX_REFLECT_DAMAGE = 16;
	public const int IDX_PROJECTILE_SPEED = 17;
	public const int IDX_MAGIC_POWER = 18;
	public const int IDX_MAGIC_DEFENSE = 19;

	/// <summary>
	/// GetStatusIndex returns a name's position here, so inserting or reordering entries shifts
	/// every IDX_ value read from the tables.
	/// </summary>
	private static string[] STR_KEY = {
		"status_info_idx_power",
		"status_info_idx_defense",
		"status_info_idx_health_point",
		"status_info_idx_move_speed",
		"status_info_idx_attack_speed",
		"status_info_idx_critical",
		"status_info_idx_critical_per",
		"status_info_idx_attack_distance",
		"status_info_idx_ignore_magic_defense",
		"status_info_idx_evade",
		"status_info_idx_shield_rate",
		"status_info_idx_ignore_defense",
		"status_info_idx_exp_bonus",
		"status_info_idx_gold_bonus",
		"status_info_idx_item_bonus",
		"status_info_idx_hp_steal",
		"status_info_idx_reflect_damage",
		"status_info_idx_projectile_speed",
		"status_info_idx_magic_power",
		"status_info_idx_magic_defense"
	};

	/// <summary>
	/// One cache per class, mapping status index to its parsed row.
	/// </summary>
	Dictionary<int, StatusInfo> m_dicStatusInfo_Knight = null;			// key, value
	Dictionary<int, StatusInfo> m_dicStatusInfo_Rogue = null;			// key, value
	Dictionary<int, StatusInfo> m_dicStatusInfo_Archer = null;			// key, value
	Dictionary<int, StatusInfo> m_dicStatusInfo_Wizard = null;			// key, value
	Dictionary<int, StatusInfo> m_dicStatusInfo_Priest = null;			// key, value



	public StatusManager()
	{
		// Assigned only while still null; entries line up with TABLE_TYPE, and every class table
		// is keyed by its status_type column.
		if(m_arrTableName == null)
		{
			m_arrTableName = new string[(int)TABLE_TYPE.MAX_CNT]
			{
				"tbl_character_knight",
				"tbl_character_rogue",
				"tbl_character_archer",
				"tbl_character_wize",
				"tbl_character_priest",
			};
		}

		if(m_arrTableKey == null)
		{
			m_arrTableKey = new string[(int)TABLE_TYPE.MAX_CNT]
			{
				"status_type",
				"status_type",
				"status_type",
				"status_type",
				"status_type",
			};
		}

		// Hooks this class's lookup and insert into the cache delegates; parsingDetailAndKey calls
		// m_delAddCacheItem for each parsed row.
		m_bUseCache = true;
		m_delGetCachedItem = getCachedItem;
		m_delAddCacheItem = addCacheItem;

		if(m_bUseCache)
		{
			if( m_dicStatusInfo_Knight == null )			{ m_dicStatusInfo_Knight = new Dictionary<int, StatusInfo>();		}
			if( m_dicStatusInfo_Rogue == null )			{ m_dicStatusInfo_Rogue = new Dictionary<int, StatusInfo>();		}
			if( m_dicStatusInfo_Archer == null )			{ m_dicStatusInfo_Archer = new Dictionary<int, StatusInfo>();		}
			if( m_dicStatusInfo_Wizard == null )			{ m_dicStatusInfo_Wizard = new Dictionary<int, StatusInfo>();		}
			if( m_dicStatusInfo_Priest == null )			{ m_dicStatusInfo_Priest = new Dictionary<int, StatusInfo>();		}
		}
	}
	
	/// <summary>
	/// Empties the dictionaries and then drops the references to them.
	/// </summary>
	~StatusManager()
	{
		clearValues();
		m_dicStatusInfo_Knight = null;
		m_dicStatusInfo_Rogue = null;
		m_dicStatusInfo_Archer = null;
		m_dicStatusInfo_Wizard = null;
		m_dicStatusInfo_Priest = null;
	}

	/// <summary>
	/// Empties all five caches but keeps the dictionaries, so adding to the cache still works
	/// afterwards.
	/// </summary>
	public override void		clearValues()
	{
		base.clearValues();
		if( m_dicStatusInfo_Knight != null ) { m_dicStatusInfo_Knight.Clear(); }
		if( m_dicStatusInfo_Rogue != null ) { m_dicStatusInfo_Rogue.Clear(); }
		if( m_dicStatusInfo_Archer != null ) { m_dicStatusInfo_Archer.Clear(); }
		if( m_dicStatusInfo_Wizard != null ) { m_dicStatusInfo_Wizard.Clear(); }
		if( m_dicStatusInfo_Priest != null ) { m_dicStatusInfo_Priest.Clear(); }
	}

	/// <summary>
	/// Arguments are (table type, key); both are read through ToString and int.Parse, so a
	/// non-numeric value throws FormatException. A type outside 0..4 returns null.
	/// </summary>
	public object  getCachedItem( params object[] _arglist )
	{
		if(_arglist == null)	{ return null; }
		if(_arglist[0] == null)	{ return null; }

		int nType = int.Parse( _arglist[0].ToString() );
		if(nType < 0 || nType >= (int)TABLE_TYPE.MAX_CNT)
		{ return null; }

		// A null key returns the whole dictionary for that class instead of one row.
		if(_arglist[1] == null)
		{
			switch(nType)
			{
				case (int)TABLE_TYPE.TYPE_KNIGHT:	{ return m_dicStatusInfo_Knight; }
				case (int)TABLE_TYPE.TYPE_ROGUE:	{ return m_dicStatusInfo_Rogue; }
				case (int)TABLE_TYPE.TYPE_ARCHER:	{ return m_dicStatusInfo_Archer; }
				case (int)TABLE_TYPE.TYPE_WIZARD:	{ return m_dicStatusInfo_Wizard; }
				case (int)TABLE_TYPE.TYPE_PRIEST:	{ return m_dicStatusInfo_Priest; }
				default: break;
			}
		}
		else
		{
			// A key missing from the dictionary falls through to the null return.
			int nKey = int.Parse( _arglist[1].ToString() );
			switch(nType)
			{
				case (int)TABLE_TYPE.TYPE_KNIGHT:	{ if(m_dicStatusInfo_Knight.ContainsKey(nKey) == true) { return m_dicStatusInfo_Knight[nKey]; }	}	break;
				case (int)TABLE_TYPE.TYPE_ROGUE:	{ if(m_dicStatusInfo_Rogue.ContainsKey(nKey) == true) { return m_dicStatusInfo_Rogue[nKey]; }		}	break;
				case (int)TABLE_TYPE.TYPE_ARCHER:	{ if(m_dicStatusInfo_Archer.ContainsKey(nKey) == true) { return m_dicStatusInfo_Archer[nKey]; }		}	break;
				case (int)TABLE_TYPE.TYPE_WIZARD:	{ if(m_dicStatusInfo_Wizard.ContainsKey(nKey) == true) { return m_dicStatusInfo_Wizard[nKey]; }		}	break;
				case (int)TABLE_TYPE.TYPE_PRIEST:	{ if(m_dicStatusInfo_Priest.ContainsKey(nKey) == true) { return m_dicStatusInfo_Priest[nKey]; }		}	break;
				default: break;
			}
		}

		return null;
	}

	/// <summary>
	/// Arguments are (table type, key, row). The first row added under a key is kept, later
	/// duplicates are ignored, and a value that is not a StatusInfo is never stored.
	/// </summary>
	public void addCacheItem(  params object[] _arglist )
	{
		if(_arglist == null)	{ return; }
		if(_arglist[0] == null || 
			_arglist[1] == null || 
			_arglist[2] == null)
		{ return; }

		int nType = int.Parse( _arglist[0].ToString() );
		int nKey = int.Parse( _arglist[1].ToString() );
		if(nType < 0 || nType >= (int)TABLE_TYPE.MAX_CNT)
		{ return; }

		switch(nType)
		{
			case (int)TABLE_TYPE.TYPE_KNIGHT:	{ StatusInfo cData = _arglist[2] as StatusInfo; if(m_dicStatusInfo_Knight.ContainsKey(nKey) == false && cData != null) { m_dicStatusInfo_Knight.Add( nKey, cData); }	}	break;
			case (int)TABLE_TYPE.TYPE_ROGUE:	{ StatusInfo cData = _arglist[2] as StatusInfo; if(m_dicStatusInfo_Rogue.ContainsKey(nKey) == false && cData != null) { m_dicStatusInfo_Rogue.Add( nKey, cData); }		}	break;
			case (int)TABLE_TYPE.TYPE_ARCHER:	{ StatusInfo cData = _arglist[2] as StatusInfo; if(m_dicStatusInfo_Archer.ContainsKey(nKey) == false && cData != null) { m_dicStatusInfo_Archer.Add( nKey, cData); }		}	break;
			case (int)TABLE_TYPE.TYPE_WIZARD:	{ StatusInfo cData = _arglist[2] as StatusInfo; if(m_dicStatusInfo_Wizard.ContainsKey(nKey) == false && cData != null) { m_dicStatusInfo_Wizard.Add( nKey, cData); }		}	break;
			case (int)TABLE_TYPE.TYPE_PRIEST:	{ StatusInfo cData = _arglist[2] as StatusInfo; if(m_dicStatusInfo_Priest.ContainsKey(nKey) == false && cData != null) { m_dicStatusInfo_Priest.Add( nKey, cData); }		}	break;
			default: break;
		}
	}

	public override object		parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		// The key column holds a status name such as status_info_idx_power, which becomes its
		// index (0 here). An unknown name yields -1, and the row is cached under -1.
		object nKey = GetStatusIndex( _cDataRow[m_arrTableKey[_nType]].ToString() );

		_out = new T(); 
		StatusInfo _cList = _out as StatusInfo;
		if(_cList != null)
		{
			// Weights are stored per mille, so a cell of 250 becomes 0.25.
			_cList.m_fPerConstitution = getFloatToString( _cDataRow["extend_constitution"].ToString() ) / 1000f;
			_cList.m_fPerIntelligence = getFloatToString( _cDataRow["extend_intelligence"].ToString() ) / 1000f;
			_cList.m_fPerStrength = getFloatToString( _cDataRow["extend_strength"].ToString() ) / 1000f;
			_cList.m_fPerDexterity = getFloatToString( _cDataRow["extend_dexterity"].ToString() ) / 1000f;
			_cList.m_fVariable = getFloatToString( _cDataRow["input_opt"].ToString() );
		}
		// _nType is passed as the table type, so rows land in the dictionary of the class being
		// parsed.
		if(m_delAddCacheItem != null && m_bUseCache == true) 
		{ 
			m_delAddCacheItem(	_nType, (int)nKey, _out );
		}
		// The key is returned boxed as an int.
		return nKey;
	}

	/// <summary>
	/// Linear, case-sensitive search; -1 when the name is absent.
	/// </summary>
	int GetStatusIndex( string _strStatus )
	{
		for(int i = 0; i < STR_KEY.Length; i++)
		{
			if(STR_KEY[i].Equals( _strStatus) == true)
			{	return i;	}
		}

		return -1;
	}

	/// <summary>
	/// Maps an item option to a status index, or -1 for options with no status row, which
	/// getAddValueByStatus treats as no bonus.
	/// </summary>
	public int		GetStatusIndex( ITEMTYPE.eOPTION _eOpType )
	{
		switch(_eOpType)
		{
			// The min and max forms of power share one status row.
			case ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN:
			case ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX: return IDX_POWER;
			case ITEMTYPE.eOPTION.PHYSICAL_DEFENSE: return IDX_DEFENSE;
			case ITEMTYPE.eOPTION.HEALTH_POINT: return IDX_HEALTH_POINT;
			case ITEMTYPE.eOPTION.MOVE_SPEED: return IDX_MOVE_SPEED;
			case ITEMTYPE.eOPTION.ATTACK_SPEED: return IDX_ATTACK_SPEED;
			case ITEMTYPE.eOPTION.CRITICAL_PER: return IDX_CRITICAL;
			case ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER: return IDX_CRITICAL_DAMAGE;
			case ITEMTYPE.eOPTION.ATTACK_DISTANCE: return IDX_ATTACK_DISTANCE;
			case ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER: return IDX_IGNORE_MAGIC_DEFENSE;
			case ITEMTYPE.eOPTION.EVADE_PER: return IDX_EVADE;
			case ITEMTYPE.eOPTION.SHIELD_RATE_PER: return IDX_SHIELD_RATE;
			case ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER: return IDX_IGNORE_DEFENSE;
			case ITEMTYPE.eOPTION.EXP_BONUS_PER: return IDX_EXP_BONUS;
			case ITEMTYPE.eOPTION.GOLD_BONUS_PER: return IDX_GOLD_BONUS;
			case ITEMTYPE.eOPTION.ITEM_BONUS_PER: return IDX_ITEM_BONUS;
			case ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER: return IDX_HP_STEAL;
			case ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER: return IDX_REFLECT_DAMAGE;
			case ITEMTYPE.eOPTION.PROJECTILE_MOVE_SPEED: return IDX_PROJECTILE_SPEED;
			case ITEMTYPE.eOPTION.MAGIC_POWER_MIN:
			case ITEMTYPE.eOPTION.MAGIC_POWER_MAX: return IDX_MAGIC_POWER;
			case ITEMTYPE.eOPTION.MAGIC_DEFENSE: return IDX_MAGIC_DEFENSE;
			default:
				break;
		}

		return -1;
	}

	/// <summary>
	/// Adds the stat bonus to the option's own entry. _dicData is indexed by the option's integer
	/// value, and a null entry counts as 0.
	/// </summary>
	public float	getValueApplyStatus( COMMONTYPE.eCLASS _eClassType, ITEMTYPE.eOPTION _eOpType, TORRALOR.TorraLorFloat[] _dicData )
	{
		if(_dicData == null || _eOpType == ITEMTYPE.eOPTION.UNKNOWN)	{ return 0f; }

		float fRetVal = 0f;
		if(_dicData[(int)_eOpType] != null)
		{
			fRetVal = _dicData[(int)_eOpType].get();
		}

		fRetVal += getAddValueByStatus( _eClassType, _eOpType, _dicData);

		return fRetVal;
	}

	/// <summary>
	/// Returns 0 for a null array, a class that is not a hero class, or UNKNOWN.
	/// </summary>
	public float	getAddValueByStatus( COMMONTYPE.eCLASS _eClassType, ITEMTYPE.eOPTION _eOpType, TORRALOR.TorraLorFloat[] _dicData )
	{
		if(_dicData == null || HeroManager.getInstance().IsHeroClass(_eClassType) == false || 
			_eOpType == ITEMTYPE.eOPTION.UNKNOWN)
		{	return 0f;	}

		float fRetVal = 0f;

		// All four source entries must exist, even when the row gives some of them zero weight.
		if(	_dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX] == null || 
			_dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_DEFENSE] == null ||
			_dicData[(int)ITEMTYPE.eOPTION.MAGIC_POWER_MAX] == null ||
			_dicData[(int)ITEMTYPE.eOPTION.MAGIC_DEFENSE] == null) 
		{	return fRetVal;	}
		
		int nKey = GetStatusIndex(_eOpType);
		if(nKey < 0)
		{	return fRetVal;	}

		// Class enum values are one above their table type, so the class value minus one selects
		// the table.
		// The class table is read whole into the cache once (its rows hold names, which
		// parsingDetailAndKey turns into status indices), so getItem answers from the cache.
		StatusManager.getInstance().getItemsAll<int, StatusInfo>( (int)_eClassType-1 );
		StatusInfo cInfo = StatusManager.getInstance().getItem<StatusInfo>( (int)_eClassType-1, nKey );
		if(cInfo != null)
		{
			// With a positive divisor each weighted entry is summed into fValue and the weights
			// into fPer.
			if(cInfo.m_fVariable > 0f)
			{
				float fValue = 0f;
				float fPer = 0f;

				if(cInfo.m_fPerStrength > 0f)
				{	fValue += _dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX].get();	fPer += cInfo.m_fPerStrength;	}
				if(cInfo.m_fPerDexterity > 0f)
				{	fValue += _dicData[(int)ITEMTYPE.eOPTION.MAGIC_POWER_MAX].get();	fPer += cInfo.m_fPerDexterity;	}
				if(cInfo.m_fPerIntelligence > 0f)
				{	fValue += _dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_DEFENSE].get();	fPer += cInfo.m_fPerIntelligence;	}
				if(cInfo.m_fPerConstitution > 0f)
				{	fValue += _dicData[(int)ITEMTYPE.eOPTION.MAGIC_DEFENSE].get();	fPer += cInfo.m_fPerConstitution;	}

				// Example: strength weight 0.5 alone, PHYSICAL_POWER_MAX 100, divisor 100 gives
				// 0.5 / (1 + 100/100) * 100 = 25. As fValue grows, the result approaches fPer *
				// divisor (here 50).
				fRetVal += fPer / (1f + fValue / cInfo.m_fVariable) * fValue;
			}
			else
			{
				// Without a divisor the bonus is linear: the same 100 with weight 0.5 adds 50.
				// Each weight pairs with the same entry as in the branch above.
				fRetVal += _dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX].get() * cInfo.m_fPerStrength;
				fRetVal += _dicData[(int)ITEMTYPE.eOPTION.MAGIC_POWER_MAX].get() * cInfo.m_fPerDexterity;
				fRetVal += _dicData[(int)ITEMTYPE.eOPTION.PHYSICAL_DEFENSE].get() * cInfo.m_fPerIntelligence;
				fRetVal += _dicData[(int)ITEMTYPE.eOPTION.MAGIC_DEFENSE].get() * cInfo.m_fPerConstitution;
			}
		}

		// Rate-type statuses are multiplied by 10 after either formula, so 2.5 becomes 25.
		switch(nKey)
		{
			case IDX_CRITICAL:
			case IDX_CRITICAL_DAMAGE:
			case IDX_IGNORE_MAGIC_DEFENSE:
			case IDX_EVADE:
			case IDX_SHIELD_RATE:
			case IDX_IGNORE_DEFENSE:
			case IDX_EXP_BONUS:
			case IDX_GOLD_BONUS:
			case IDX_ITEM_BONUS:
			case IDX_HP_STEAL:
			case IDX_REFLECT_DAMAGE:
				fRetVal *= 10f;
				break;
		}

		return fRetVal;
	}

	/// <summary>
	/// Returns the name at _nIdx, or the first name when the index is outside STR_KEY.
	/// </summary>
	string	GetStatusKey( int _nIdx )
	{
		for(int i = 0; i < STR_KEY.Length; i++)
		{
			if(i == _nIdx)
			{	return STR_KEY[i];	}
		}

		return STR_KEY[0];
	}
}
