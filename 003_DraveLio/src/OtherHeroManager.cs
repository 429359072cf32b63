/*
 * Holds another player's heroes keyed by code, plus that player's profile, an arena opponent and
 * two tables of borrowed heroes in play: other users' heroes and stage NPC helpers. Rosters come
 * from server character lists or arena matching info. Each hero built there has its HeroInfo, when
 * present, flagged with m_bIsAnotherHero. Heroes in play are keyed by a comma-separated string.
 * The lookup and removal methods split that key and read its nickname (field 0), hero code (field
 * 1) or slot (field 3).
 */
using UnityEngine;
using System.Collections.Generic;
using packet;

public class OtherHeroManager : BaseListManager<OtherHeroManager, InvenHeroInfo, long>
{
	public string m_strNickName;
	public int m_nRank;
	public long m_lExp;
	public int m_nOtherUserRepresentUID;

	public Dictionary<string, InvenHeroInfo> m_dicPlayOtherHeroList;

	private ArenaMatchingInfo m_cArenaMatchingInfo;
	public ArenaMatchingInfo MachingInfo
	{
		get { return m_cArenaMatchingInfo; }
	}

	//스테이지 NPC 버디
	public Dictionary<string, InvenHeroInfo> m_dicPlayNPCHeroList;
	public HelperMemberUIInfo m_cHerlperInfo;

	[HideInInspector]
	public string m_strOtherGuildName;
	public int m_nOtherGuildMarkUID;

	public OtherHeroManager()
	{
		m_strNickName = string.Empty;
		m_nRank = 0;
		m_lExp = 0;
		m_nOtherUserRepresentUID = 0;
		m_dicPlayOtherHeroList = new Dictionary<string, InvenHeroInfo>();

		m_strOtherGuildName = string.Empty;
		m_nOtherGuildMarkUID = 0;

		m_cArenaMatchingInfo = null;

		m_dicPlayNPCHeroList = new Dictionary<string, InvenHeroInfo>();

		m_cHerlperInfo = null;
	}

	public void    Clear()
	{
		foreach (KeyValuePair<long, InvenHeroInfo> cHero in m_dicList)
		{
			cHero.Value.Clear();
		}
		m_dicList.Clear();
	}

	public void    SetEquipItem(ref InvenItemInfo _Item, bool _bApplyAbillity = true)
	{
		// Only items whose table info is an EquipmentInfo are applied, and only to the roster hero
		// matching the item's characterCode. In any other case nothing happens.
		EquipmentInfo   cEquipment = _Item.getItemInfo( (ITEMTYPE.eBASE)_Item.cItem.type, false ) as EquipmentInfo;
		if( null != cEquipment )
		{
			InvenHeroInfo   cInvenHero = null;
			getValueWithKeyClass( _Item.cItem.characterCode, ref cInvenHero );
			if( null != cInvenHero )
			{
				cInvenHero.setAnotherHeroEquipItem(cEquipment.m_eEquipType, ref _Item, _bApplyAbillity);
			}
		}
	}

	public void    setCharacterList_FromServer( ref List<Character> _CharList, string _strNickName, bool _bClear = true )
	{
		// Clearing happens before the null and empty checks, so such input empties the roster.
		Clear();

		if( null == _CharList )
			return  ;

		if( _CharList.Count <= 0 )
			return  ;

		InvenHeroInfo   cNewChar = null;
		HeroInfo        cHero = null;
		for( int i = 0; i < _CharList.Count; ++i )
		{
			Character   cCharInfo = _CharList[i];
			if( null == cCharInfo )
				continue;

			cNewChar = new InvenHeroInfo();
			cNewChar.SetCharacter(cCharInfo);
			// The nickname is stored on every hero so it can be used in the play-key lookups.
			cNewChar.m_strUserNickName = _strNickName;
			cHero = cNewChar.getHeroInfo();
			if( null != cHero )
			{
				cHero.m_bIsAnotherHero = true;
			}
			setValue(cNewChar.code, cNewChar);

			cNewChar.SetJewelInfo(cCharInfo.jewel);
		}

		// Pass false to keep the caller's list intact.
		if( _bClear )
			_CharList.Clear();
	}

	public void SetPlayOtherHero(string _strKey, InvenHeroInfo _inven)
	{
		//Key = 닉네임 + "," + 영웅ID + "," + 참여 유무(0,1) + "," + 영웅슬롯
		if (string.IsNullOrEmpty(_strKey))
			return;

		// Adds the entry or replaces an existing one; an empty key is ignored.
		if (m_dicPlayOtherHeroList.ContainsKey(_strKey))
		{
			m_dicPlayOtherHeroList[_strKey] = _inven;
		}
		else
		{
			m_dicPlayOtherHeroList.Add(_strKey, _inven);
		}
	}

	public InvenHeroInfo GetPlayOtherHero(string _strUserNickName, int _nUID)
	{
		// The key prefix comes from string table format 10309, filled with the nickname and UID.
		// The first key containing it as a substring wins. The search reads the singleton's table.
		string strKey = string.Format(StringTable.GetString(10309), _strUserNickName, _nUID);
		foreach (KeyValuePair<string, InvenHeroInfo> cHero in OtherHeroManager.getInstance().m_dicPlayOtherHeroList)
		{
			if (cHero.Key.ToString().Contains(strKey))
				return OtherHeroManager.getInstance().m_dicPlayOtherHeroList[cHero.Key];
		}

		return null;
	}

	public void OutPlayOtherHero(int _nSlot)
	{
		if (_nSlot < 0)
			return;

		foreach (KeyValuePair<string, InvenHeroInfo> cHero in m_dicPlayOtherHeroList)
		{
			string[] strContents = cHero.Key.ToString().Split(',');

			// Removes only the first entry in that slot. The break matters because the dictionary
			// has just changed, and continuing the foreach would throw.
			if (int.Parse(strContents[3].ToString()) == _nSlot)
			{
				m_dicPlayOtherHeroList.Remove(cHero.Key);
				break;
			}
		}
	}

	public InvenHeroInfo GetOtherHero(int _nCode)
	{
		foreach (KeyValuePair<string, InvenHeroInfo> cHero in m_dicPlayOtherHeroList)
		{
			string[] strContents = cHero.Key.ToString().Split(',');

			// Returns the first entry whose hero code matches.
			int nHeroCode = int.Parse(strContents[1].ToString());

			if(nHeroCode == _nCode)
			{
				return cHero.Value;
			}
		}

		return null;
	}

	public void RemoveOtherHero(string _strNickName)
	{
		// Keys are gathered first and removed afterwards, because removing during the foreach
		// would throw.
		List<string> lstRemove = new List<string>();

		foreach (KeyValuePair<string, InvenHeroInfo> cHero in m_dicPlayOtherHeroList)
		{
			string[] strContents = cHero.Key.ToString().Split(',');

			if (strContents[0].ToString().Equals(_strNickName))
			{
				lstRemove.Add(cHero.Key);
			}
		}

		for (int i = 0; i < lstRemove.Count; i++)
		{
			m_dicPlayOtherHeroList.Remove(lstRemove[i]);
		}
	}

	public void SetMatchingInfo(ArenaMatchingInfo _cArenaMatchingInfo)
	{
		// Heroes are added to the roster without clearing it first. Passing null drops only the
		// stored match info.
		if (_cArenaMatchingInfo != null)
		{
			m_cArenaMatchingInfo = _cArenaMatchingInfo;
			InvenHeroInfo cNewChar = null;
			HeroInfo cHero = null;

			foreach (Character cCharInfo in _cArenaMatchingInfo.m_cCharList)
			{
				if (cCharInfo == null)
					continue;

				cNewChar = new InvenHeroInfo();
				cNewChar.SetCharacter(cCharInfo);
				cNewChar.m_strUserNickName = m_cArenaMatchingInfo.m_cAccount.nickName;

				cHero = cNewChar.getHeroInfo();
				if (cHero != null)
				{
					cHero.m_bIsAnotherHero = true;
				}

				setValue(cNewChar.code, cNewChar);
			}
		}
		else
		{
			m_cArenaMatchingInfo = null;
		}
	}

	public ArenaMatchingInfo GetMatchingInfo()
	{
		return m_cArenaMatchingInfo;
	}

	public void SetPlayNPCHero(string _strKey, InvenHeroInfo _inven)
	{
		if (string.IsNullOrEmpty(_strKey))
			return;

		// Adds the entry or replaces an existing one; an empty key is ignored.
		if (m_dicPlayNPCHeroList.ContainsKey(_strKey))
		{
			m_dicPlayNPCHeroList[_strKey] = _inven;
		}
		else
		{
			m_dicPlayNPCHeroList.Add(_strKey, _inven);
		}
	}
}
