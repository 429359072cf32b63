/*
 * A weighted table of up to ten AI patterns: each slot pairs a pattern UID (m_Data) with a
 * selection weight (m_nProperty), and the manager's parser fills the slots through the index
 * setters. getPatternUID draws one UID by weight. getPatternData resolves a UID to its
 * AIPatternData through the manager, and getPatternUID_List gathers the distinct UIDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPatternInfo
{
	// ----------------------------------------------------------------
	// Static
	// ----------------------------------------------------------------

	static	int	NUM_OF_PATTERN							= 10;

	// ----------------------------------------------------------------
	// Fields
	// ----------------------------------------------------------------

	public	int				m_nUID;

	PropertyInfo<int>		[] m_sPatternList;

	// ================================================================
	// public
	// ================================================================

    //! 생성자
	public AIPatternInfo()
	{
		m_nUID					= 0;
		m_sPatternList			= null;
    }


	// ----------------------------------------------------------------
	// set
	// ----------------------------------------------------------------

	public void setPatternInfo( int _nIndex, PropertyInfo<int> _info )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN )
			return;

		if( m_sPatternList == null )
			m_sPatternList = new PropertyInfo<int>[NUM_OF_PATTERN];

		m_sPatternList[_nIndex].m_Data			= _info.m_Data;
		m_sPatternList[_nIndex].m_nProperty		= _info.m_nProperty;
	}

	public void setPatternInfoUID( int _nIndex, int _nUID )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN )
			return;

		if( m_sPatternList == null )
			m_sPatternList = new PropertyInfo<int>[NUM_OF_PATTERN];

		m_sPatternList[_nIndex].m_Data			= _nUID;
	}

	public void setPatternInfoProperty( int _nIndex, int _nProperty )
	{
		if( _nIndex < 0 || _nIndex >= NUM_OF_PATTERN )
			return;

		if( m_sPatternList == null )
			m_sPatternList = new PropertyInfo<int>[NUM_OF_PATTERN];

		m_sPatternList[_nIndex].m_nProperty		= _nProperty;
	}
	// ----------------------------------------------------------------
	// get
	// ----------------------------------------------------------------

	public int getPatternUID()
	{
		if( m_sPatternList == null )
			return -1;

		// The roll is 1..1000 because Unity's integer Random.Range excludes its upper bound, so
		// weights act as parts per thousand. Each slot owns the range just above the running sum.
		// With weights 300 and 700, a roll of 250 gives slot 0; a roll of 301 passes 300, then
		// meets 301 <= 1000 for slot 1. A weight of 0 never wins, and if the weights total less
		// than 1000 a high roll falls through to -1.
		int		nResult		= Random.Range( 1, 1001 );
		int		nSumOfRatio	= 0;

		foreach( PropertyInfo<int> info in m_sPatternList )
		{
			if( nResult <= info.m_nProperty + nSumOfRatio )
				return info.m_Data;

			nSumOfRatio += info.m_nProperty;
		}

		return -1;
	}

	public AIPatternData getPatternData( int _nUID )
	{
		// A UID of zero or less, as left in unused slots, returns null without a lookup.
		if( _nUID <= 0 )
			return null;

		return AIPatternManager.getInstance().getItem<AIPatternData>( AIPatternManager.TYPE_AIPATTERN_DATA, _nUID );
	}

	public void getPatternUID_List( ref List<int> _PatternDataUidList )
	{
		// Creates the list when it is null; otherwise it appends to the caller's list, skipping
		// UIDs already present and any slot whose UID is not positive.
		if( _PatternDataUidList == null )
			_PatternDataUidList = new List<int>();

		foreach( PropertyInfo<int> info in m_sPatternList )
		{
			if( info.m_Data > 0 )
			{
				if( !_PatternDataUidList.Contains( info.m_Data ) )
				{
					_PatternDataUidList.Add( info.m_Data );
                }
			}
		}
	}
}
