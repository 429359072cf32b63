using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The collection book: the items the player has collected (from the server's book list and from
/// every item obtained since), the ones not yet seen in the collection screen ("new"), the reward
/// days received, and the catalogue tab shown.
/// </summary>
public class CollectionBookManager
{
	public static CollectionBookManager m_pInstance = null;

	public static CollectionBookManager getInstance()
	{
		if (m_pInstance == null)
			m_pInstance = new CollectionBookManager();
		return m_pInstance;
	}

	public CatalogueInfo.eTYPE Type;

	/// <summary>
	/// Collected items by code.
	/// </summary>
	public Dictionary<int, Book> m_dicBook = new Dictionary<int, Book>();

	/// <summary>
	/// Codes collected but not yet seen, with their item base type (ITEMTYPE.eBASE).
	/// </summary>
	public Dictionary<int, ITEMTYPE.eBASE> m_dicNewItem = new Dictionary<int, ITEMTYPE.eBASE>();

	public List<int> m_listRewardDay = new List<int>();

	public int m_nBookNewCount = 0;

	public void setBookList(List<Book> _listBook)
	{
		m_dicBook.Clear();
		if (_listBook == null)
			return;
		foreach (Book cBook in _listBook)
		{
			if (cBook != null)
				m_dicBook[cBook.code] = cBook;
		}
	}

	public void setBookRewardList(List<int> _listRewardDay)
	{
		m_listRewardDay = (_listRewardDay != null) ? new List<int>(_listRewardDay) : new List<int>();
	}

	/// <summary>
	/// Records an item obtained; one not collected before is marked new.
	/// </summary>
	public void AddBook(int _nCode, ITEMTYPE.eBASE _eBase)
	{
		if (m_dicBook.ContainsKey(_nCode))
			return;

		Book cBook = new Book();
		cBook.code = _nCode;
		cBook.category = (int)_eBase;
		m_dicBook.Add(_nCode, cBook);
		m_dicNewItem[_nCode] = _eBase;
		m_nBookNewCount = m_dicNewItem.Count;
	}

	public void AddBook(Item _cItem)
	{
		if (_cItem == null)
			return;
		AddBook(_cItem.code, (ITEMTYPE.eBASE)_cItem.type);
	}

	public void AddBookList(List<Item> _listItem)
	{
		if (_listItem == null)
			return;
		foreach (Item cItem in _listItem)
			AddBook(cItem);
	}

	/// <summary>
	/// Clears the "new" marks of a catalogue tab: weapons and armours are equipment, the rest
	/// their own base type.
	/// </summary>
	public void DeleteNewItemWithEquipmentType(EQUIPMENTTYPE.eBASE _eType)
	{
		ITEMTYPE.eBASE eBase = (_eType == EQUIPMENTTYPE.eBASE.AVATAR) ? ITEMTYPE.eBASE.AVATAR : ITEMTYPE.eBASE.EQUIPMENT;
		List<int> listRemove = new List<int>();
		foreach (KeyValuePair<int, ITEMTYPE.eBASE> pair in m_dicNewItem)
		{
			if (pair.Value == eBase)
				listRemove.Add(pair.Key);
		}
		foreach (int nCode in listRemove)
			m_dicNewItem.Remove(nCode);
		m_nBookNewCount = m_dicNewItem.Count;
	}

	/// <summary>
	/// Refreshes the count shown on the lobby building.
	/// </summary>
	public void CheckReward()
	{
		m_nBookNewCount = m_dicNewItem.Count;
	}
}
