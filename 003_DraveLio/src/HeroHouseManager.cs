using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// The hero house: its rooms (table rows, one per eHeroHouseObjectType) and the trainings running
/// in them, as the server reports them.
/// </summary>
public class HeroHouseManager : ManagerBase<HeroHouseManager>
{
	public const int TYPE_OBJECT = 0;

	private readonly List<HeroHouseData> m_listTraining = new List<HeroHouseData>();

	public HeroHouseManager()
	{
		if (m_arrTableName == null)
			m_arrTableName = new string[] { "hero_house_object" };
		if (m_arrTableKey == null)
			m_arrTableKey = new string[] { "UID" };
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		int nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
		_out = new T();
		fillFromRow(_out, _cDataRow);
		HeroHouseObjectData cInfo = _out as HeroHouseObjectData;
		if (cInfo != null)
			cInfo.m_nUID = nKey;
		return nKey;
	}

	/// <summary>
	/// The room of the type (its row's key is the type).
	/// </summary>
	public HeroHouseObjectData GetObjectData(eHeroHouseObjectType _eType)
	{
		if (_eType <= eHeroHouseObjectType.NONE || _eType >= eHeroHouseObjectType.MAX)
			return null;
		return getItem<HeroHouseObjectData>(TYPE_OBJECT, (int)_eType);
	}

	/// <summary>
	/// Replaces the trainings with the server's list.
	/// </summary>
	public void setHeroHouseList(List<HeroHouseInfo> _listInfo)
	{
		m_listTraining.Clear();
		if (_listInfo == null)
			return;
		foreach (HeroHouseInfo cInfo in _listInfo)
			AddTraining(cInfo);
	}

	/// <summary>
	/// Adds (or replaces) the training of the info's room.
	/// </summary>
	public void AddTraining(HeroHouseInfo _cInfo)
	{
		if (_cInfo == null)
			return;

		HeroHouseData cData = new HeroHouseData();
		cData.m_eObjectType = (eHeroHouseObjectType)_cInfo.objectType;
		cData.m_nOpenLv = _cInfo.startLevel;
		cData.m_lStartData = _cInfo.startDate;
		cData.m_nTime = _cInfo.time;
		cData.m_eTimeType = (HeroHouseData.eHeroHouseTimeType)_cInfo.timeType;
		cData.m_nUseCharCode = _cInfo.characterCode;

		m_listTraining.RemoveAll(x => x.m_eObjectType == cData.m_eObjectType);
		m_listTraining.Add(cData);
	}

	public List<HeroHouseData> GetTrainingList()
	{
		return m_listTraining;
	}

	/// <summary>
	/// Seconds left of the room's training (0 without one).
	/// </summary>
	public float GetTrainingRemainTime(eHeroHouseObjectType _eType)
	{
		foreach (HeroHouseData cData in m_listTraining)
		{
			if (cData.m_eObjectType == _eType)
				return cData.GetRemainsTime();
		}
		return 0f;
	}

	public override void clearValues()
	{
		base.clearValues();
		m_listTraining.Clear();
	}
}
