using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The signed-in player's account and progress (UserInfoBase), as one instance for the session,
/// with the shop, arena and combo-skill data the screens share.
/// </summary>
public class UserInfo : UserInfoBase
{
	/// <summary>
	/// Stars by difficulty: RAINBOW_FIRST is difficulty 1, RAINBOW difficulty 2.
	/// </summary>
	public enum eSTARTYPE
	{
		NONE = 0,
		RAINBOW_FIRST = 1,
		RAINBOW = 2,
	}

	public enum eSTARCONDICTION
	{
		/// <summary>Stars already earned.</summary>
		HAVESTAR,
	}

	/// <summary>
	/// Reply key of the arena points in the user table.
	/// </summary>
	public const string USERTABLE_POINT_ARENA = "USERTABLE_POINT_ARENA";

	private static UserInfo s_instance;

	public static UserInfo getInstance()
	{
		if (s_instance == null)
			s_instance = new UserInfo();
		return s_instance;
	}

	public List<SkillInfo> m_ComboSkillList = new List<SkillInfo>();
	public List<ElementTypeCheck> m_eHeroElementList = new List<ElementTypeCheck>();
	public List<ArenaRankInfo> m_HallOfFameList = new List<ArenaRankInfo>();
	public List<ShopSummon> m_cShopSummonList = new List<ShopSummon>();
	public ShopSoul m_cShopSoul = null;
	public RecentlyData recentlyData = null;
	public int m_nActiveWeekDay = 0;

	/// <summary>
	/// Takes the account values from a server account (every field and property the account types
	/// share), keeping the detail-only values.
	/// </summary>
	public void setAccountInfo(AccountBase _cAccount)
	{
		if (_cAccount == null)
			return;

		if (m_cAccountInfo == null)
			m_cAccountInfo = new AccountDetail();

		if (_cAccount is AccountDetail)
		{
			m_cAccountInfo = (AccountDetail)_cAccount;
			return;
		}

		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = typeof(AccountBase); t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo fi in t.GetFields(flags))
				fi.SetValue(m_cAccountInfo, fi.GetValue(_cAccount));
		}
	}

	public long userSequnce()
	{
		return m_cAccountInfo != null ? m_cAccountInfo.userSeq : 0;
	}

	/// <summary>
	/// Clears the "used" marks of the heroes' element entries before a combo check.
	/// </summary>
	public void ElementCheckListInit()
	{
		for (int i = 0; i < m_eHeroElementList.Count; ++i)
			m_eHeroElementList[i].m_IsDone = false;
	}

	/// <summary>
	/// Whether the bag of the list type can still be expanded (fewer slots than the pages hold).
	/// </summary>
	public bool IsPossibleExpandBag(UIInventoryItemList.eItemListType _eType)
	{
		if (m_cAccountInfo == null)
			return false;

		int nMaxSlot = Settings.MAX_INVEN_PAGE_COUNT * INVEN_SLOT_PER_PAGE;
		switch (_eType)
		{
			case UIInventoryItemList.eItemListType.ILT_EQUIPMENT:	return m_cAccountInfo.invenSlot < nMaxSlot;
			case UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR:	return m_cAccountInfo.soulSlot < nMaxSlot;
		}
		return false;
	}

	/// <summary>
	/// Slots on one inventory page.
	/// </summary>
	public const int INVEN_SLOT_PER_PAGE = 15;

	/// <summary>
	/// Stars of the type over every chapter.
	/// </summary>
	public int getChapterStarCount(eSTARTYPE _eType, eSTARCONDICTION _eCondition)
	{
		int nCount = 0;
		if (m_TryStageList == null)
			return 0;
		for (int i = 0; i < m_TryStageList.Count; ++i)
		{
			if (m_TryStageList[i].difficulty == (int)_eType)
				nCount += m_TryStageList[i].rank;
		}
		return nCount;
	}

	public int getStageStarCount(int _nChapter, int _nStageCount, eSTARTYPE _eType)
	{
		return getStageStarCount(_nChapter, _nStageCount, (int)_eType);
	}
}
