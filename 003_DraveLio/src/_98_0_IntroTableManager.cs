/*
 * Reads intro table rows into IntroData objects. Each one describes a preset party of four hero
 * slots, with their levels, weapons and skills, plus a mode, a stage, an elemental skill, a
 * dialogue group and three music keys. The base manager calls parsingDetailAndKey for each row;
 * that method hands the row to DoParseIntroInfo and, when caching is on, passes the result to the
 * cache delegate. Cached objects sit in m_dicIntroInfo keyed by UID, and getCachedItem returns
 * either one entry or the whole dictionary. Every data column is optional, and a missing one
 * yields 0 or an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

using App.StaticHolders;
/// <summary>
/// One intro entry; heroes are stored per class, so each class can appear at most once.
/// </summary>
public class IntroData
{
	#region Variables / Properites
	private int m_nUID;
	private Dictionary<COMMONTYPE.eCLASS, HeroElement> m_dicHero;

	private int m_nMode;
	private string m_strStage;
	private int m_nElementalSkillUID;
	private int m_nDialogueGroup;

	private List<StageDialogInfo> m_lDialogue;

	/// <summary>
	/// One music resource key per STAGE_BGM_TYPE value, indexed by that enum's integer value.
	/// </summary>
	public string[] m_strBgms = new string[(int)STAGE_BGM_TYPE.MAX];
	#endregion

	public IntroData()
	{
		m_dicHero = new Dictionary<COMMONTYPE.eCLASS, HeroElement>();
	}

	#region Properties
	public int UID
	{
		set { m_nUID = value; }
		get { return m_nUID; }
	}
	public int MODE
	{
		set { m_nMode = value; }
		get { return m_nMode; }
	}
	public string STAGE
	{
		set { m_strStage = value; }
		get { return m_strStage; }
	}
	public int ELEMENTAL_SKILL
	{
		set { m_nElementalSkillUID = value; }
		get { return m_nElementalSkillUID; }
	}
	public int DIALOG_GROUP
	{
		set { m_nDialogueGroup = value; }
		get { return m_nDialogueGroup; }
	}
	#endregion

	public void AddHeroElement(IntroData.HeroElement _cElement)
	{
		if (_cElement == null)
		{
			Debug.LogError(StringTable.GetString(78056));
			return;
		}
		// Dictionary.Add throws if this class already has an element, so the elements of one entry
		// need distinct classes.
		m_dicHero.Add(_cElement.m_eClass, _cElement);
	}

	public HeroElement GetHeroElement(COMMONTYPE.eCLASS _eClass)
	{
		if( m_dicHero.ContainsKey(_eClass) )
		{
			return m_dicHero[_eClass];
		}
		return null;
	}

	public List<HeroElement> GetHeroElements()
	{
		// Returns a new list on each call, so changing the list leaves the stored heroes alone,
		// though the element objects themselves are shared.
		return new List<HeroElement>(m_dicHero.Values);
	}

	public class HeroElement
	{
		public COMMONTYPE.eCLASS	m_eClass;
		public int					m_nHeroLevel;
		public int					m_nWeaponUID;
		public int					m_nSkillAvatarUID;
		public int					m_nSkillGroupUID;

	}
}

public class IntroTableManager : ManagerBase<IntroTableManager>
{
	/// <summary>
	/// Number of numbered hero column groups read per row; the column suffixes run from 1 to this
	/// value.
	/// </summary>
	private static int MAX_HERO_COUNT = 4;
	public static int TYPE_INTRO	= 0;
	public static int TYPE_MAX		= 1;

	private Dictionary<int, IntroData> m_dicIntroInfo;

	public IntroTableManager() : base()
	{
		if (m_arrTableName == null)
		{
			m_arrTableName = new string[1];
			m_arrTableName[TYPE_INTRO] = StringTable.GetString(78448);
		}
		if (m_arrTableKey == null)
		{
			m_arrTableKey = new string[1];
			m_arrTableKey[TYPE_INTRO] = StringTable.GetString(49654);
		}

		m_dicIntroInfo = new Dictionary<int, IntroData>();

		// Caching is on, but parsingDetailAndKey stores an entry only when m_delAddCacheItem has
		// also been assigned.
		m_bUseCache = true;
	}
	~IntroTableManager()
	{
		clearValues();
	}
	public override void clearValues()
	{
		// Drops the dictionary instead of just emptying it, so it is null afterwards.
		base.clearValues();
		if (m_dicIntroInfo != null)
		{
			m_dicIntroInfo.Clear();
			m_dicIntroInfo = null;
		}
	}

	#region Cache Manager
	public object getCachedItem(params object[] _arglist)
	{
		if (_arglist == null)	{ return null; }
		if (_arglist[0] == null){ return null; }
		int nType	= int.Parse(_arglist[0].ToString());

		if( nType < 0 || nType >= TYPE_MAX )
		{	return null;	}
		
		switch (nType)
		{
		case 0:
			{
				// A null second argument returns the whole dictionary; otherwise the argument is
				// parsed as a UID and gives that entry, or null.
				if( _arglist[1] == null)
				{
					return m_dicIntroInfo;
				}
				else
				{
					int nUID	= int.Parse(_arglist[1].ToString());
					if (m_dicIntroInfo.ContainsKey(nUID))
						return m_dicIntroInfo[nUID];
				}
			}
			break;
		}
		return null;
	}

	public void addCachedItem(params object[] _arglist)
	{
		if (_arglist == null) { return; }
		if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null) { return; }

		int nType = int.Parse(_arglist[0].ToString());
		int nUID = int.Parse(_arglist[1].ToString());
		if (nType < 0 || nType >= TYPE_MAX)
		{ return; }
		switch (nType)
		{
		case 0:
			IntroData pInfo = _arglist[2] as IntroData;
			// Keeps the first object cached for a UID and ignores later ones, as well as arguments
			// that are not IntroData.
			if (!m_dicIntroInfo.ContainsKey(nUID) && pInfo != null)
			{
				m_dicIntroInfo.Add(nUID, pInfo);
			}
			break;
		}
	}
	#endregion

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		// With no key column name no row can be keyed, so parsing stops and null is returned in
		// place of a key.
		if (m_arrTableKey.Length == 0)
		{
			string strErr = StringTable.GetString(78145);
			Debug.LogError(strErr);
			return null;
		}

		// Stays a boxed 0 for any type other than TYPE_INTRO, so such rows are cached and returned
		// under key 0.
		object out_key = default(int);

		_out = new T();
		switch (_nType)
		{
		case 0:
			IntroData out_data = _out as IntroData;
			out_key = DoParseIntroInfo(ref out_data, _cDataRow);
			break;
		}
		// cache
		if (m_delAddCacheItem != null && m_bUseCache)
		{
			m_delAddCacheItem(_nType, (int)out_key, _out);
		}

		return out_key;
	}

	private object DoParseIntroInfo(ref IntroData _cInfo, DataRow _cDataRow)
	{
		// The key is parsed before the null check, so the caller still gets the row's UID when
		// _out is not an IntroData.
		object nKey = getIntToString(_cDataRow[m_arrTableKey[0]].ToString());
		if (_cInfo == null)
		{
			return nKey;
		}

		string colName = StringStore.Value;
		// 영웅목록
		List<IntroData.HeroElement> listElement = new List<IntroData.HeroElement>();
		// Four blank elements are made first and filled column by column below; they join the
		// entry only after every field has been set.
		for (int i = 0; i < MAX_HERO_COUNT; i++)
			listElement.Add(new IntroData.HeroElement());
		_cInfo.UID = (int)nKey; 		// 고유번호
		// 영웅목록
		for (int i = 0; i < MAX_HERO_COUNT; i++)
		{
			// Each column name is a fixed prefix plus the 1-based slot number, so slot i reads
			// suffix i + 1, e.g. i = 0 reads the columns ending in 1.
			colName = StringTable.GetString(78277)  + (i + 1).ToString(); listElement[i].m_eClass 		= (COMMONTYPE.eCLASS)(ExistData(_cDataRow, colName) ? getIntToString(_cDataRow[colName].ToString()) : 0);
			colName = StringTable.GetString(78296)  + (i + 1).ToString(); listElement[i].m_nHeroLevel 	= ExistData(_cDataRow, colName) ? getIntToString(_cDataRow[colName].ToString()) : 0;
			colName = StringTable.GetString(78309)  + (i + 1).ToString(); listElement[i].m_nWeaponUID		= ExistData(_cDataRow, colName) ? getIntToString(_cDataRow[colName].ToString()) : 0;// 무기UID
			colName = StringTable.GetString(78330)  + (i + 1).ToString(); listElement[i].m_nSkillAvatarUID = ExistData(_cDataRow, colName) ? getIntToString(_cDataRow[colName].ToString()) : 0;
			colName = StringTable.GetString(78347)  + (i + 1).ToString(); listElement[i].m_nSkillGroupUID	= ExistData(_cDataRow, colName) ? getIntToString(_cDataRow[colName].ToString()) : 0;// 스킬그룹UID		
		}
			_cInfo.MODE = ExistData(_cDataRow, StringTable.GetString(72011))	? getIntToString(_cDataRow[StringTable.GetString(72011)].ToString())	: 0;
			_cInfo.STAGE	= ExistData(_cDataRow, StringTable.GetString(49837))	? _cDataRow[StringTable.GetString(49837)].ToString()					: string.Empty;
			_cInfo.ELEMENTAL_SKILL = ExistData(_cDataRow, StringTable.GetString(78368))	? getIntToString(_cDataRow[StringTable.GetString(78368)].ToString())	: 0;					// 속성스킬UID
		_cInfo.DIALOG_GROUP = ExistData(_cDataRow, StringTable.GetString(76029))	? getIntToString(_cDataRow[StringTable.GetString(76029)].ToString())	: 0;					// 대화그룹UID

		// Each music slot falls back to an empty string when its column is missing.
		_cInfo.m_strBgms[(int)STAGE_BGM_TYPE.LOBBY] = ExistData(_cDataRow, StringTable.GetString(78397))	? _cDataRow[StringTable.GetString(78397)].ToString()	: string.Empty;
		_cInfo.m_strBgms[(int)STAGE_BGM_TYPE.COMMON_BATTLE] = ExistData(_cDataRow, StringTable.GetString(78414))	? _cDataRow[StringTable.GetString(78414)].ToString()	: string.Empty;
		_cInfo.m_strBgms[(int)STAGE_BGM_TYPE.BOSS_BATTLE] = ExistData(_cDataRow, StringTable.GetString(78431))	? _cDataRow[StringTable.GetString(78431)].ToString()	: string.Empty;

		for (int i = 0; i < listElement.Count; i++ )
		{
			// All four slots are added even when their columns were missing, so they must end up
			// with different classes; two slots left at class 0 make AddHeroElement throw.
			_cInfo.AddHeroElement(listElement[i]);
		}
		listElement = null;

		return nKey;
	}
}
