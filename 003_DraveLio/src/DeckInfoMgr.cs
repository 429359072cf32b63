using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved teams (DeckInfo, by team index) and which items they use: an item belongs to
/// a team when a hero of that team wears it. An item's deck index is a bit mask, bit n for team n.
/// </summary>
public class DeckInfoMgr : SingletonTemplate<DeckInfoMgr>
{
	public Dictionary<int, DeckInfo> m_dicDeckInfo = new Dictionary<int, DeckInfo>();

	/// <summary>
	/// Items taken out of the teams (sold or destroyed) until the teams are saved again.
	/// </summary>
	private readonly HashSet<long> m_setDeletedItem = new HashSet<long>();

	/// <summary>
	/// The teams (bit n for team n) whose heroes wear the item.
	/// </summary>
	public int getItemDeckIdx(long _lItemSeq)
	{
		if (m_setDeletedItem.Contains(_lItemSeq))
			return 0;

		int nMask = 0;
		InvenHeroManager cHeroManager = InvenHeroManager.getInstance();
		foreach (KeyValuePair<int, DeckInfo> deck in m_dicDeckInfo)
		{
			if (deck.Value == null)
				continue;
			foreach (KeyValuePair<int, HeroEquipInfo> slot in deck.Value.m_dicDeckInfo)
			{
				InvenHeroInfo cHero = (slot.Value != null) ? cHeroManager.getValueWithKey(slot.Value.m_lHeroIdx) : null;
				if (cHero == null)
					continue;
				foreach (InvenItemInfo cItem in cHero.m_cEquipItem)
				{
					if (cItem != null && cItem.m_lSequence == _lItemSeq)
					{
						nMask |= 1 << deck.Key;
						break;
					}
				}
			}
		}
		return nMask;
	}

	public bool IsDeckItem(long _lItemSeq)
	{
		return getItemDeckIdx(_lItemSeq) != 0;
	}

	/// <summary>
	/// Whether the deck index (bit mask) holds team _nTeam.
	/// </summary>
	public bool IsDeckItemByIdx(int _nDeckIdx, int _nTeam)
	{
		return _nTeam >= 0 && _nTeam < 31 && (_nDeckIdx & (1 << _nTeam)) != 0;
	}

	/// <summary>
	/// The item leaves every team.
	/// </summary>
	public void deleteDeckItem(long _lItemSeq)
	{
		m_setDeletedItem.Add(_lItemSeq);
	}
}
