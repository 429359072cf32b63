/*
 * Keeps, for one UID, a list of places where an item can be obtained, each with two integer
 * values. AddGainTypeInfo drops entries whose place is NONE, so the list only ever holds real
 * place types.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 아이템 입수 정보
/// </summary>
public class ItemGainInfo
{
	public enum eGainPlaceType
	{
		NONE,
		ADVENTURE,
		DAILY_RAID,
		NORMAL_SHOP,
		RAID_SHOP,
		ARENA_SHOP,
		CRAFT,
		EVENT,
	}

	public struct sGainTypeInfo
	{
		public eGainPlaceType m_eGainType;
		public int m_nValue1;
		public int m_nValue2;
	};

	public int m_nUID;
	public List<sGainTypeInfo> m_sGainTypeInfoList = new List<sGainTypeInfo>();

	public ItemGainInfo()
	{

	}

	~ItemGainInfo()
	{
		m_sGainTypeInfoList = null;
	}

	public void AddGainTypeInfo( sGainTypeInfo _sGainTypeInfo )
	{
		if( eGainPlaceType.NONE == _sGainTypeInfo.m_eGainType )
			return;

		m_sGainTypeInfoList.Add( _sGainTypeInfo );
	}
}
