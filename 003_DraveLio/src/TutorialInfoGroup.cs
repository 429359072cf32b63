/*
 * Groups the tutorial steps added for one tutorial index and walks them in insertion order, using
 * each step's m_bDone flag as the cursor. Pop marks the first unfinished step done and returns it.
 * GetPriorGroup keeps popping until it has taken a TERMINATE step or none remain, so one call
 * consumes one run of steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialInfoGroup{
	public TutorialInfo.eIndex m_eIndex;
	private List<TutorialInfo> m_lItems = new List<TutorialInfo>();

	public TutorialInfoGroup()
	{
		
	}
	~TutorialInfoGroup(){
		if( null != m_lItems )	m_lItems.Clear();
		m_lItems = null;
	}

	public List<TutorialInfo> GetList(){
		return m_lItems;
	}

	/// <summary>
	/// The group's index follows the most recently added item.
	/// </summary>
	public void AddItem( TutorialInfo _cItem ){
		m_eIndex = _cItem.m_eIndex;
		m_lItems.Add( _cItem );
	}

	public bool IsDone(){
		for( int i=0; i<m_lItems.Count; i++ ){
			if( !m_lItems[i].m_bDone ){
				return	false;
			}
		}
		return	true;
	}
	/// <summary>
	/// Returns the first unfinished step. _nIdx does not change which step is returned; it only
	/// requires more than _nIdx items counting from that step. For example, with 3 items and the
	/// first one undone, _nIdx 2 returns item 0, while 3 logs an error and returns null.
	/// </summary>
	private TutorialInfo GetPriorInfo( int _nIdx = 0 ){
		for( int i=0; i<m_lItems.Count; i++ ){
			if( !m_lItems[i].m_bDone ){
				if( m_lItems.Count > i+_nIdx )											return	m_lItems[i];
				else{
					Debug.LogError( "\t ~~~" );
					return null;
				}
			}
		}
		return	null;
	}
	public TutorialInfo Pop(){
		TutorialInfo cInfo = GetPriorInfo();
		if( null == cInfo )	return	null;

		cInfo.m_bDone = true;
		return	cInfo;
	}
	public TutorialInfo Peek( int _nIdx = 0 ){
		return GetPriorInfo( _nIdx );
	}
	
	public List<TutorialInfo> GetPriorGroup(){
		List<TutorialInfo> lTemp = new List<TutorialInfo>();

		while(true){
			TutorialInfo cInfo = Pop();
			if( null != cInfo ){
				lTemp.Add( cInfo );
				if( ( null != cInfo ) && ( cInfo.m_eKind == TutorialInfo.eKind.TERMINATE ) )	break;
			}else			break;
		}

		// An empty run is returned as null rather than as an empty list.
		if( lTemp.Count <= 0 )		lTemp = null;
		return lTemp;
	}
	public TutorialInfo At( int _nIndex ){
		if( m_lItems.Count > _nIndex ){		return	m_lItems[_nIndex];	}
		return	null;
	}
	public TutorialInfo AtWithOrder( int _nOrder ){
		for( int i=0; i<m_lItems.Count; i++ ){
			if( m_lItems[i].m_nOrder == _nOrder ){		return	m_lItems[i];	}
		}
		return	null;
	}
	/// <summary>
	/// The first step counts as having a finished predecessor, and an order that is not found
	/// returns false.
	/// </summary>
	public bool IsDonePrevInfo( int _nCurrentOrder ){
		for( int i=0; i<m_lItems.Count; i++ ){
			if( m_lItems[i].m_nOrder == _nCurrentOrder ){
				if( 0 == i ){
					Debug.Log( "[ FIRST ] " + m_eIndex + " _ " + _nCurrentOrder + " IS NOT DONE !!" );
					return	true;
				}else	return	m_lItems[i-1].m_bDone;
			}
		}
		return	false;
	}

	public bool ContainsIndex( TutorialInfo.eIndex _eKey ){
		for( int i=0; i<m_lItems.Count; i++ ){
			if( m_lItems[i].m_eIndex == _eKey )		return	true;
		}
		return	false;
	}

	public void RemoveAll(){
		m_lItems.Clear();
		m_lItems = null;
	}


}
