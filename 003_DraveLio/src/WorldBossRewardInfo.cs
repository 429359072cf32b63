/*
 * Two containers for world boss reward data: a pattern group that collects integer entries under a
 * UID, and a reward set that collects RewardElement entries, each with reward type, item UID,
 * count and property. Both accessors return the stored list itself, so changes made through it
 * alter the object.
 */
using UnityEngine;
using System.Collections.Generic;



//-------------------------------------------------------------------------------------------------
//									WorldBossRewardPatternGroupInfo
//-------------------------------------------------------------------------------------------------
public class WorldBossRewardPatternGroupInfo
{
	public int			m_nUID;

	private List< int >	m_lData;

	public			WorldBossRewardPatternGroupInfo		()
	{
		m_lData	= new List< int >();
	}

	public void				AddData				( int _nData )
	{
		m_lData.Add( _nData );
	}

	public List< int >		GetAllData			()
	{
		return m_lData;
	}
}

//-------------------------------------------------------------------------------------------------
//											WorldBossRewardInfo
//-------------------------------------------------------------------------------------------------
public class WorldBossRewardInfo
{
	/// <summary>
	/// Count and property are short, so their values must fit in -32768 to 32767.
	/// </summary>
	public class RewardElement
	{
		public COMMONTYPE.eREWARDTYPE	m_eRewardType;
		public int						m_nItemUID;
		public short					m_nCount;
		public short					m_nRewardProperty;
	}

	public int					m_nUID;

	private List< RewardElement >	m_lData;


	public			WorldBossRewardInfo		()
	{
		m_lData	= new List< RewardElement >();
	}

	public void				AddData				( RewardElement _cData )
	{
		m_lData.Add( _cData );
	}

	public List< RewardElement >	DateAllData			()
	{
		return m_lData; 
	}
}
