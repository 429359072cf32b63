using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Keeps a group UID and a list of item UIDs. The list holds no duplicates, and addItemUID silently
/// skips 0, negative and already present UIDs. Items are resolved to EquipmentInfo through
/// ItemManager.
/// </summary>
public class ItemGroupInfo
{
	public int m_nUID;
	private List<int>	m_nItemUIDList;

#region constructure, destructure
	public ItemGroupInfo()
	{
		m_nUID = 0;
		m_nItemUIDList = new List<int>();
	}
	~ItemGroupInfo()
	{
		m_nItemUIDList	= null;
	}
#endregion	// constructure, destructure


	public void addItemUID( int _nUID)
	{
		if( _nUID <= 0 )
			return;
		
		if( m_nItemUIDList.Contains( _nUID ) )
			return;

		m_nItemUIDList.Add( _nUID );
	}

	/// <summary>
	/// Returns -1 for an index below 0 or at or past the count, and otherwise returns the stored
	/// UID.
	/// </summary>
	public int getItemUID(int _nIdx)
	{
		if( _nIdx < 0 )
			return -1;

		if( _nIdx >= m_nItemUIDList.Count)
			return -1;		

		if( null == m_nItemUIDList )
			return -1;

		return m_nItemUIDList[_nIdx];
		
	}

	public EquipmentInfo getItemInfo( int _nIdx)
	{
		if( null == m_nItemUIDList )	return null;
		// Returns null for a stored UID of 0 or less. Because addItemUID never stores such UIDs,
		// this only applies if the list was filled some other way.
		if( m_nItemUIDList[_nIdx] <= 0)	return null;

		EquipmentInfo item = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(m_nItemUIDList[_nIdx]);
		return item;
	}

	public int getItemGroupCount()
	{
		return m_nItemUIDList.Count;
	}

}
