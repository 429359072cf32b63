using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// The hero table: one HeroInfo per hero code (heroes are keyed by their class).
/// </summary>
public class HeroManager : ManagerBase<HeroManager>
{
	/// <summary>
	/// How a hero is looked up.
	/// </summary>
	public enum eFindHeroKeyType
	{
		HEROINFO_NORMAL,
	}

	public const string STR_TABLE_NAME = "hero";
	public const string STR_TABLE_KEY = "hero_id";

	public HeroManager()
	{
		if (m_arrTableName == null)
			m_arrTableName = new string[] { STR_TABLE_NAME };
		if (m_arrTableKey == null)
			m_arrTableKey = new string[] { STR_TABLE_KEY };
	}

	/// <summary>
	/// One hero row: its code is the key and the class; the other columns fill the fields of the
	/// same name.
	/// </summary>
	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		int nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
		_out = new T();
		HeroInfo cInfo = _out as HeroInfo;
		if (cInfo == null)
			return nKey;

		fillFromRow(cInfo, _cDataRow);
		cInfo.m_nUID = nKey;
		cInfo.m_eClassType = (COMMONTYPE.eCLASS)nKey;
		// The hero's own model (slot 0), below the data root; an equipped costume or avatar shows over it.
		cInfo.setResPath(ObjectStats.IDX_RES_CHAR, STR_ROOT_PATH + _cDataRow["resource_char"].ToString());
		return nKey;
	}

	public T getItem<T>(object _objArgKey, eFindHeroKeyType _eFindType) where T : new()
	{
		return getItem<T>(_objArgKey);
	}

	/// <summary>
	/// Whether the class has a hero.
	/// </summary>
	public bool IsHeroClass(COMMONTYPE.eCLASS _eClass)
	{
		return _eClass != COMMONTYPE.eCLASS.UNKNOWN && getItem<HeroInfo>((int)_eClass) != null;
	}

	/// <summary>
	/// Whether the option is one of the class's base stats (it has a value there).
	/// </summary>
	public bool IsHeroBaseStat(COMMONTYPE.eCLASS _eClass, ITEMTYPE.eOPTION _eOption)
	{
		HeroInfo cInfo = getItem<HeroInfo>((int)_eClass);
		return cInfo != null && cInfo.getBasicStat(_eOption) > 0f;
	}
}
