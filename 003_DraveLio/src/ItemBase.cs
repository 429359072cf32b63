/*
 * Holds one item table row as public fields, plus helpers used to read and show it. Fixed options
 * are kept in a list that drops zero values and type 0, and getFixedOptionCount tells a list that
 * was never created (-1) from an empty one (0). Skill group UIDs are stored one TorraLorInt
 * wrapper each and are read back through get(). The buff text, gain info and element counter value
 * are fetched from singleton managers reached through getInstance().
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

#region ItemBase class
/// <summary>
/// Item table row. The special buff skill UID and max skill level live in TorraLorInt wrappers, and
/// each wrapper is created on the first write.
/// </summary>
public class ItemBase : ObjectStats
{
	public int m_nGainArea;				// 등장 지역

	public COMMONTYPE.eGRADE m_eGrade;	// 아이템 등급

	public int m_nEnchantGrade;			// 아이템 강화단계

	public int m_nInvenTabIdx;			// 보관 인벤

	public ITEMTYPE.eBASE m_eBaseType;	// 아이템 타입.
	public eELEMENTTYPE m_eAttr;		// 아이템 속성.
	public short m_shCatalogueType; // 아이템 진열장 표시타입
	public int m_nSetItemUID; //세트아이템 UID
	public int m_nLimitLevel; // 아이템 착용조건 - 레벨
	public bool m_bEnableEnchant; // 강화가능여부
	public bool m_bEnableDecompose; // 분해가능여부
	public bool m_bEnableTrade; // 거래가능여부
	public bool m_bEnableSell; // 판매가능여부
	public int m_nBuyGold; // 구입가격
	public int m_nBuyCash; // 구입가격
	public int m_nBuyHonor; // 구입가격
	public int m_nBuyFriendShipPoint; // 구입가격
	public int m_nSellPrice; // 판매가격
	public float m_fEnchantBonus;	// 강화확률 보너스
	public int m_nItemScore; // 미션점수 등을 위한 분류
	public COMMONTYPE.eCLASS m_eLimitClass; // 착용클래스제한
	protected TORRALOR.TorraLorInt m_svSpecialBuffSkillUID; // 스킬UID
	/// <summary>
	/// Reads as 0 until the first write. After the constructor has run, the wrapper already exists,
	/// because the constructor writes 0 through this setter.
	/// </summary>
	public int m_nSpecialBuffSkillUID	// 스킬UID
	{
		get
		{
			if( m_svSpecialBuffSkillUID == null )
				return 0;
			return m_svSpecialBuffSkillUID.get();
		}
		set
		{
			if( m_svSpecialBuffSkillUID == null )
				m_svSpecialBuffSkillUID = new TORRALOR.TorraLorInt();
			m_svSpecialBuffSkillUID.set( value );
		}
	}
	protected List<ItemOptionInfo> m_cOptionList; // 옵션 리스트
	public int m_nEnchantCost; // 강화비용
	public int m_nUpgradeCost; // 승급비용
	public int m_nNeedExp;	// 승급경험치 요구량
	public int m_nGainExp;	// 획득경험치

	public int m_nGainItemUID;	// 획득경험치를 획득할 수 있는 아이템uid

	public int m_nUpgradeProperty; // 승급속성
	public bool m_bUpgradeCashEnable; // 승급시 캐쉬아이템 대체 가능여부
	public int m_nUpgradeCashCost; // 승급비용으로 캐쉬 지출
	public int m_nUpgradeMaterialUID; // 승급재화이므UID
	public int m_nMaterialAmount; // 승급재화 수량
	public int m_nGainInfoUID; // 아이템의 입수경로 정보 UID
	protected TORRALOR.TorraLorInt m_svSkillMaxLevel; // 스킬 최대 레벨
	/// <summary>
	/// Works like m_nSpecialBuffSkillUID, but the constructor does not write it, so the wrapper
	/// stays null and the getter returns 0 until something sets a value.
	/// </summary>
	public int	m_nSkillMaxLevel	// 스킬 최대 레벨
	{
		get
		{
			if( m_svSkillMaxLevel == null )
				return 0;
			return m_svSkillMaxLevel.get();
		}
		set
		{
			if( m_svSkillMaxLevel == null )
				m_svSkillMaxLevel = new TORRALOR.TorraLorInt();
			m_svSkillMaxLevel.set( value );
		}
	}

	/// <summary>
	/// Stays null until the first AddSkillGroupUID call, and each UID gets its own wrapper.
	/// getSkillGroupUIDs copies the values out as plain ints.
	/// </summary>
	public List<TORRALOR.TorraLorInt> m_svSkillGroupUIDList; // 부여할 스킬그룹UID 리스트


#region constructure, destructure

	public ItemBase()
	{
		this.m_nGainArea = 0;
		this.m_nEnchantGrade = 0;
		this.m_eGrade = COMMONTYPE.eGRADE.UNKNOWN;
		this.m_nEnchantGrade = 0;
		this.m_eBaseType = ITEMTYPE.eBASE.UNKNOWN;
		this.m_eAttr  = eELEMENTTYPE.Normal;
		this.m_shCatalogueType = 0;
		this.m_nSetItemUID = 0;
		this.m_nLimitLevel = 0;
		this.m_bEnableEnchant = false;
		this.m_bEnableDecompose = false;
		this.m_bEnableTrade = false;
		this.m_bEnableSell = false;
		this.m_nBuyGold = 0;
		this.m_nBuyCash = 0;
		this.m_nBuyHonor = 0;
		this.m_nBuyFriendShipPoint = 0;
		this.m_nSellPrice = 0;
		this.m_fEnchantBonus = 0.0f;
		this.m_nItemScore = 0;
		this.m_eLimitClass = COMMONTYPE.eCLASS.UNKNOWN;
		// Going through the property allocates m_svSpecialBuffSkillUID here, so the getter's null
		// branch is not reached for a newly built item.
		this.m_nSpecialBuffSkillUID = 0;
		this.m_nEnchantCost = 0;
		this.m_nUpgradeCost = 0;
		this.m_nNeedExp = 0;
		this.m_nGainExp = 0;
		this.m_nGainItemUID = 0;
		this.m_nGainInfoUID = 0;
		this.m_nUpgradeProperty = 0;
		this.m_bUpgradeCashEnable = false;
		this.m_nUpgradeCashCost = 0;
		this.m_nUpgradeMaterialUID = 0;
		this.m_nMaterialAmount = 0;

		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER_MAX );
	}

	~ItemBase()
	{
		m_svSpecialBuffSkillUID = null;
		m_svSkillMaxLevel = null;
	}

	/// <summary>
	/// A raw job value of 0 means no class restriction and maps to ALL. Any other value is cast
	/// straight to eCLASS.
	/// </summary>
	public void setLimitClass (short _nJob)
	{
		if(_nJob == 0)
			m_eLimitClass = COMMONTYPE.eCLASS.ALL;
		else
			m_eLimitClass = (COMMONTYPE.eCLASS)_nJob;
	}

	/// <summary>
	/// Returns true when the item is restricted away from the given class. For example, a limit of
	/// ALL gives false for every class, while a limit of X checked against class Y gives true.
	/// </summary>
	public bool isLimitClass(COMMONTYPE.eCLASS _eClass)
	{
		if( m_eLimitClass == COMMONTYPE.eCLASS.ALL)
			return false;

		return m_eLimitClass != _eClass;
	}



	public void AddFixedOptionInfo( ITEMTYPE.eOPTION _type, float _fValue )
	{
		ItemOptionInfo kInfo = new ItemOptionInfo();
		kInfo.m_eType = _type;
		kInfo.m_fValue = _fValue;
		AddFixedOptionInfo( kInfo );
	}

	/// <summary>
	/// The list is created before the filter runs. A rejected option (value 0.0f or type 0) still
	/// leaves an empty list, so getFixedOptionCount then returns 0 rather than -1.
	/// </summary>
	public void AddFixedOptionInfo( ItemOptionInfo _cItemOptionInfo )
	{
		if( null == this.m_cOptionList )
			this.m_cOptionList = new List<ItemOptionInfo>();

		//값이 없거나 옵션타입이 잘못된건 등록하지 않는다.
		if( 0.0f == _cItemOptionInfo.m_fValue ||
			0 == _cItemOptionInfo.m_eType ) {
			return;
		}

		this.m_cOptionList.Add( _cItemOptionInfo );
	}

	/// <summary>
	/// Stores the caller's list reference without copying and without the zero-value filter. Later
	/// changes to that list are seen here.
	/// </summary>
	public void setFixedOptionInfoList( List<ItemOptionInfo> _cItemOptionInfoList )
	{
		m_cOptionList = _cItemOptionInfoList;
	}

	public List<ItemOptionInfo> getFixedOptionInfoList()
	{
		return m_cOptionList;
	}

	/// <summary>
	/// Returns -1 when no list has been created or set. Otherwise it counts only entries whose type
	/// is above 0, so entries that came in through setFixedOptionInfoList with a type of 0 or below
	/// are skipped.
	/// </summary>
	public int getFixedOptionCount()
	{
		if( null == this.m_cOptionList )
			return -1;

		int _return = 0;
		foreach( ItemOptionInfo stItemOptionInfo in this.m_cOptionList ) {
			if( 0 < stItemOptionInfo.m_eType ) {
				++_return;
			}
		}

		return _return;
	}

	public void AddSkillGroupUID( int _nSkillGruipUID )
	{
		if( this.m_svSkillGroupUIDList == null ) this.m_svSkillGroupUIDList = new List<TORRALOR.TorraLorInt>();

		TORRALOR.TorraLorInt p = new TORRALOR.TorraLorInt();
		p.set(_nSkillGruipUID);
		this.m_svSkillGroupUIDList.Add( p );
		p = null;
	}

	/// <summary>
	/// Returns 0 when there is no list, or when the slot at the index holds no wrapper.
	/// </summary>
	public int getSkillGroupUID( int _nIndex )
	{
		int _return = 0;
		if(m_svSkillGroupUIDList != null)
		{
			if( m_svSkillGroupUIDList[_nIndex] != null )
				_return = m_svSkillGroupUIDList[_nIndex].get();
		}
		return _return;
	}

	/// <summary>
	/// Always hands back a new list, which is empty when no skill group was added. Values keep the
	/// order in which they were added.
	/// </summary>
	public void getSkillGroupUIDs( out List<int> listUIDs )
	{
		listUIDs = new List<int>();
		listUIDs.Clear();

		if( m_svSkillGroupUIDList == null )
			return;

		for( int i=0; i<m_svSkillGroupUIDList.Count; ++i )
		{
			listUIDs.Add( m_svSkillGroupUIDList[i].get() );
		}
	}


	public void setSpecialBuffSkillUID ( int _nSpecialBuffSkillUID )
	{
		m_nSpecialBuffSkillUID = _nSpecialBuffSkillUID;
	}

	public int getSpecialBuffSkillUID ()
	{
		return m_nSpecialBuffSkillUID;
	}

	public string getSpecialBuffSkillText()
	{
		//- getSpcialBuffSkillUID가 0이아닌 경우만 호출해야된다.
		SkillInfo kSkillInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, m_nSpecialBuffSkillUID);
		// If the skill is not found in SkillManager, a fixed string table entry is returned in
		// place of the formatted text.
		if( kSkillInfo == null )
			return StringTable.GetString(2284);

		string buffName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_MSG_APPLY_SPECIAL_BUFF");
		// The skill name fills placeholder {0}, and the literal 1 fills {1}.
		buffName = string.Format( buffName, kSkillInfo.m_strName, 1 );

		return buffName;
	}

	//!< 아이템 입수 정보를 가져온다.
	public ItemGainInfo getGainInfo()
	{
		// Returns null when the UID is 0 or negative, or when the manager instance is missing.
		// Otherwise it returns whatever the manager's lookup yields for the UID.
		if( this.m_nGainInfoUID <= 0 )
			return null;

		ItemGainInfoManager pItemGainInfoManager = ManagerBase<ItemGainInfoManager>.getInstance();
		if( pItemGainInfoManager == null )
			return null;

		return pItemGainInfoManager.getItem<ItemGainInfo>(m_nGainInfoUID);
	}

	//!< 착용할 수 있는 타입인지 확인한다.
	public bool IsEquipmentType()
	{
		// Only these five base types count as equipment, and every other type returns false.
		switch( this.m_eBaseType )
		{
		case ITEMTYPE.eBASE.EQUIPMENT:
		case ITEMTYPE.eBASE.AVATAR:
		case ITEMTYPE.eBASE.MEDAL:
		case ITEMTYPE.eBASE.EPIC_SWORD:
		case ITEMTYPE.eBASE.COSTUME:
			return true;
		}
		return false;
	}


	//!< 겹침 가능한 타입인지 확인
	public bool IsStackableType()
	{
		// Only these five base types stack. None of them is among the IsEquipmentType cases.
		switch( m_eBaseType )
		{
		case ITEMTYPE.eBASE.MATERIAL:
		case ITEMTYPE.eBASE.GOODS:
		case ITEMTYPE.eBASE.JEWELRY:
		case ITEMTYPE.eBASE.SOUL:
		case ITEMTYPE.eBASE.GEMSTONE:
			return true;
		}
		return false;
	}



	//!< 인벤토리에서 아이템 정렬시 사용된다.
	public int compare(ItemBase _cItemBase)
	{
		// A null argument returns -1, which places this item first.
		if( null == _cItemBase )	return -1;

		// A lower grade returns 1, so in an ascending sort higher grades come first. For example,
		// comparing grade 2 with grade 5 gives 1, and 5 with 2 gives -1. Equal grades give 0.
		if( m_eGrade < _cItemBase.m_eGrade )
			return 1;
		else if( m_eGrade == _cItemBase.m_eGrade )
			return 0;
		else
			return -1;
	}

	public void SetEquipItem(int _nUID)
	{

	}

	public float GetElementCounterPercent()
	{
		// Looks up the manager's value for this item's grade and enchant step, and divides it by
		// 10.
		return ManagerBase<ElementValueTableManager>.getInstance().GetElementCounterValue( m_eGrade, m_nEnchantGrade ) / 10;
	}
#endregion	// constructure, destructure
}
#endregion		// ItemBase
