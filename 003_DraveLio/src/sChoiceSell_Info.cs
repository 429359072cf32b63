/*
 * Bundles an item's UID, sequence ID, base type, total count and total cost into one value record
 * set by a single constructor.
 */
using UnityEngine;
using Common;

public struct sChoiceSell_Info
{
	public int				m_nUID;
	public long				m_lSeqID;
	public ITEMTYPE.eBASE	m_eItemType;
	public int				m_nTotalCount;
	public int				m_nTotalCost;

	public sChoiceSell_Info( int _nUID, long _lSeqID, ITEMTYPE.eBASE _eType, int _nTotalCount, int _nTotalCost )
	{
		m_nUID = _nUID;
		m_lSeqID = _lSeqID;
		m_eItemType = _eType;
		m_nTotalCount = _nTotalCount;
		m_nTotalCost = _nTotalCost;
	}
}
