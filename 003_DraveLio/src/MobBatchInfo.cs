/*
 * Holds a UID and four mob batch slots, each stored in a TorraLorInt wrapper. Both constructors
 * write all four slots, which allocates the array and every wrapper. setMobBatch and getMobBatch
 * guard the index range 0 to 3, while the indexer itself does no range check.
 */
using UnityEngine;

using TORRALOR;

/// <summary>
/// 아군유닛 배치 Data
/// </summary>


public class MobBatchInfo
{
	public static readonly int		NUM_OF_BATCH_MOB = 4;

	public TorraLorInt	m_svUID;
	public int			m_nUID
	{
		get
		{
			if( m_svUID == null )	return 0;
			return m_svUID.get();
		}
		set
		{
			if( m_svUID == null )	m_svUID = new TORRALOR.TorraLorInt();
			bool	b = m_svUID.set( value );
		}
	}
	private TorraLorInt[]	m_nMobBatchList;


	public MobBatchInfo()
	{
		m_nUID = 0;
		m_nMobBatchList = null;
		setMobBatch(0, 0);
		setMobBatch(1, 0);
		setMobBatch(2, 0);
		setMobBatch(3, 0);
	}

	public MobBatchInfo(int _nUID, int _nMobBatch1,int _nMobBatch2, int _nMobBatch3, int _nMobBatch4)
	{
		m_nUID = _nUID;
		m_nMobBatchList = null;
		setMobBatch(0, _nMobBatch1);
		setMobBatch(1, _nMobBatch2);
		setMobBatch(2, _nMobBatch3);
		setMobBatch(3, _nMobBatch4);
	}

	~MobBatchInfo()
	{
		m_svUID				= null;
		m_nMobBatchList		= null;
	}

	//!< 친구유닛 배치 설정
	public void setMobBatch(int _nIndex, int _nUID)
	{
		if(0 > _nIndex || NUM_OF_BATCH_MOB <= _nIndex)
			return;

		this[_nIndex]	= _nUID;
	}

	//!< 친구 유닛 배치 획득
	public int getMobBatch(int _nIndex)
	{
		// Returns -1 both for an index outside 0 to 3 and when the array was never allocated. A
		// stored UID is returned as is, including 0.
		if(0 > _nIndex || NUM_OF_BATCH_MOB <= _nIndex)
			return -1;

		if( m_nMobBatchList == null )
			return -1;

		return this[_nIndex];
	}

	//!< 배열을 인덱스로 접근
	public int this[int i]
	{
		get
		{
			if( m_nMobBatchList == null )
				return 0;
			return m_nMobBatchList[i].get();
		}
		// Allocates the array and the slot's wrapper on the first write. Reading a slot before any
		// write returns 0 only while the whole array is still null.
		set
		{
			if( m_nMobBatchList == null )
				m_nMobBatchList = new TorraLorInt[NUM_OF_BATCH_MOB];
			if( m_nMobBatchList[i] == null )
				m_nMobBatchList[i] = new TorraLorInt();
			bool	b = m_nMobBatchList[i].set( value );
		}
	}
}
