using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An arena opponent: the account, its heroes and items (as the server sends them), its arena
/// record and score, and its battle power once computed.
/// </summary>
public class ArenaMatchingInfo
{
	public Account m_cAccount = null;
	public List<Character> m_cCharList = new List<Character>();
	public List<Item> m_cItemList = new List<Item>();
	public ArenaInfo m_ArenaInfo = null;
	public int nScore = 0;
	public int m_nBattlePower = 0;

	/// <summary>
	/// A real player (not a computer-made opponent).
	/// </summary>
	public bool IsArenaUser = false;

	public long userSeq
	{
		get { return m_cAccount != null ? m_cAccount.userSeq : 0; }
	}

	public void SetAccount(Account _cAccount)
	{
		m_cAccount = _cAccount;
	}

	public void SetCharacterList(List<Character> _listChar)
	{
		m_cCharList = (_listChar != null) ? _listChar : new List<Character>();
	}

	public void SetItemList(List<Item> _listItem)
	{
		m_cItemList = (_listItem != null) ? _listItem : new List<Item>();
	}

	public void SetArenaInfo(ArenaInfo _cInfo)
	{
		m_ArenaInfo = _cInfo;
	}
}
