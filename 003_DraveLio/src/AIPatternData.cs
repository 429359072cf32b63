/*
 * Holds the skill-use rules for one AI pattern in up to ten condition slots. Each slot has a
 * trigger kind, its argument, a use count, the skill UID and level to fire, and a priority.
 * AIPatternDataInfo is the per-slot value. AIPatternData keeps a lazily allocated array of these
 * slots. Table parsing fills the array one field at a time through the index setters, and callers
 * read one slot back at a time with getPatternCondition. Every setter and the getter ignore
 * indices outside 0..NUM_OF_PATTERN_DATA-1.
 */
using UnityEngine;

/// <summary>
/// A value type: assigning it or passing it by value gives an independent copy, so edits to a copy
/// never reach the array slot it came from.
/// </summary>
public struct AIPatternDataInfo
{
	//! Type of pattern condition
	public enum eTYPE
	{
		/// <summary>
		/// Zero is the enum default, so a slot that was allocated but never given a type reads back
		/// as UNKNOWN.
		/// </summary>
		UNKNOWN = 0,

		TICK_INVOKE,		// Tick Time 후 무조건 발동
		DELAY_TIME,			// 전투 Enter 후 초단위로 발동
		RANDOM,				// Tick 마다 확률적으로 발동
		LOW_HEALTH_POINT,	// 체력이 일정 비율(_nValue, 0~100)이하 시 발동
		LOW_HEALTH_POINT_PROB, // 체력이 일정 비율(_nValue, 0~100)이하 시 발동, 단 확률적 시도(_nCount, 0~10000)

		MAX,
	};

	public eTYPE			m_eType;
	public int				m_nValue;		// Condition의 argument에 대응하는 값(Percent(%), Seconds(s), Probability(%), ... for eTYPES.* )
	public int				m_nCount;		// 발동 횟수(0이면 제한없음)

	public int				m_nSkillUID;
	public int				m_nSKillLv;

	public int				m_nPriority;

	//! Constructor
	public AIPatternDataInfo( eTYPE _eType, int _nValue, int _nCount, int _nSkillUID, int _nSkillLv, int _nPriority )
	{
		m_eType					= _eType;
		m_nValue				= _nValue;
		m_nCount				= _nCount;
		m_nSkillUID				= _nSkillUID;
		m_nSKillLv				= _nSkillLv;
		m_nPriority				= _nPriority;
	}

	/// <summary>
	/// Overwrites every field of this instance with the source's values; the source is passed by
	/// ref but only read.
	/// </summary>
	public void Copy( ref AIPatternDataInfo _info )
	{
		m_eType					= _info.m_eType;
		m_nValue				= _info.m_nValue;
		m_nCount				= _info.m_nCount;
		m_nSkillUID				= _info.m_nSkillUID;
		m_nSKillLv				= _info.m_nSKillLv;

		m_nPriority				= _info.m_nPriority;
	}

}

public class AIPatternData
{
	// ----------------------------------------------------------------
	// Static
	// ----------------------------------------------------------------
	static		public	int NUM_OF_PATTERN_DATA	= 10;

	// ----------------------------------------------------------------
	// Fields
	// ----------------------------------------------------------------

	public	int				m_nUID;

	/// <summary>
	/// Created by the first setter call with NUM_OF_PATTERN_DATA entries. Its length stays fixed
	/// after that, while the bound checks read the static each time, so the static must not change
	/// once any slot has been filled.
	/// </summary>
	AIPatternDataInfo		[] m_sPatternDataList;

	// ================================================================
	// public
	// ================================================================

	//! 생성자
	public AIPatternData()
	{
		m_nUID					= 0;
		// Stays null until the first setter runs; while it is null, getPatternCondition reports
		// false for every index.
		m_sPatternDataList		= null;
	}


	// ----------------------------------------------------------------
	// set
	// ----------------------------------------------------------------

	public void setPatternCondition( int _nIndex, AIPatternDataInfo _sPatternDataInfo )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		// Assigning through the array index changes the stored element in place; copying the
		// element into a local first would only edit a copy of the struct.
		m_sPatternDataList[_nIndex].m_eType				= _sPatternDataInfo.m_eType;
		m_sPatternDataList[_nIndex].m_nValue			= _sPatternDataInfo.m_nValue;
		m_sPatternDataList[_nIndex].m_nCount			= _sPatternDataInfo.m_nCount;

		m_sPatternDataList[_nIndex].m_nSkillUID			= _sPatternDataInfo.m_nSkillUID;
		m_sPatternDataList[_nIndex].m_nSKillLv			= _sPatternDataInfo.m_nSKillLv;
		m_sPatternDataList[_nIndex].m_nPriority			= _sPatternDataInfo.m_nPriority;
	}

	/// <summary>
	/// The single-field setters below share the same guard and lazy allocation, which lets the
	/// parser fill one column at a time; fields of the slot that are not touched keep their earlier
	/// or zero values.
	/// </summary>
	public void setPatternConditionType( int _nIndex, AIPatternDataInfo.eTYPE _eType )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_eType				= _eType;
	}

	public void setPatternConditionValue( int _nIndex, int _nValue )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_nValue			= _nValue;
	}

	public void setPatternConditionCount( int _nIndex, int _nCount )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_nCount			= _nCount;
	}

	public void setPatternConditionSkillUID( int _nIndex, int _nSkillUID )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_nSkillUID			= _nSkillUID;
	}

	public void setPatternConditionPriority( int _nIndex, int _nPriority )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_nPriority			= _nPriority;
	}

	public void setPatternConditionSkillLv( int _nIndex, int _nSkillLv )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return;

		if( m_sPatternDataList == null )
			m_sPatternDataList = new AIPatternDataInfo[NUM_OF_PATTERN_DATA];

		m_sPatternDataList[_nIndex].m_nSKillLv			= _nSkillLv;
	}

	// ----------------------------------------------------------------
	// get
	// ----------------------------------------------------------------

	public bool getPatternCondition( int _nIndex, ref AIPatternDataInfo _sPatternDataInfo )
	{
		// Returns true for any in-range index once the array exists, even if that slot was never
		// set; the caller then receives UNKNOWN and zeros.
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN_DATA )
			return false;

		if( m_sPatternDataList == null )
			return false;

		_sPatternDataInfo.m_eType			= m_sPatternDataList[_nIndex].m_eType;
		_sPatternDataInfo.m_nCount			= m_sPatternDataList[_nIndex].m_nCount;
		_sPatternDataInfo.m_nSkillUID		= m_sPatternDataList[_nIndex].m_nSkillUID;
		_sPatternDataInfo.m_nSKillLv		= m_sPatternDataList[_nIndex].m_nSKillLv;
		_sPatternDataInfo.m_nValue			= m_sPatternDataList[_nIndex].m_nValue;
		_sPatternDataInfo.m_nPriority		= m_sPatternDataList[_nIndex].m_nPriority;

		return true;
	}

}
