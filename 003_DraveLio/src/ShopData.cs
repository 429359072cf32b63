/*
 * Holds product records for several shop categories layered on ShopDataBase, with guild, raid,
 * arena, summon and limited-event entries each adding a target UID. Only the summon entry changes
 * pricing: it overrides getCost so the base cost grows with the player's opened chapter.
 */
using UnityEngine;

#region
public class ShopGuildData : ShopDataBase{
	public int m_nTargetUID;								//타겟 UID
	public int m_nLimitGuildLV;								//길드레벨 제한
	public ShopGuildData(){
		m_nTargetUID = 0;
		m_nLimitGuildLV = 0;
	}
}
#endregion

#region
public class ShopRaidData : ShopDataBase{
	public UIInventoryItemList.eItemListType 	m_eItemInvenType;
	public int 	m_nTargetUID;								//타겟 UID

	public ShopRaidData(){
		m_nTargetUID = 0;
	}
}
#endregion

#region
public class ShopArenaData : ShopDataBase{
	public UIInventoryItemList.eItemListType 	m_eItemInvenType;
	public int 	m_nTargetUID;								//타겟 UID

	public ShopArenaData(){
		m_nTargetUID = 0;
	}
}
#endregion

#region
public class ShopSummonData : ShopDataBase{
	public UIInventoryItemList.eItemListType 	m_eItemInvenType;
	public int 	m_nTargetUID;								//타겟 UID

	//스페셜 뽑기
	public long	m_lMaxFreeCoolTime;							//다음 무료 사용 시간
	public float	m_fLeftCoolTime;								//쿨타임

	public ShopSummonData(){
		m_eItemInvenType = UIInventoryItemList.eItemListType.ILT_NONE;
		m_nTargetUID = 0;
		m_lMaxFreeCoolTime = 0;
		m_fLeftCoolTime = 0;
	}

	/// <summary>
	/// Multiplies the base cost by UserInfo's open chapter ID only for summon-category products
	/// whose item is not soul armor, and only when that ID is positive. For example, a cost of 100
	/// at chapter 3 returns 300, while chapter 0 or a soul-armor item returns 100 unchanged.
	/// </summary>
	public override float getCost() {
		if(m_eProductType == UIShop.eShopCategoryType.ESCT_SUMMON){
			if( m_eItemInvenType != UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR ){
				if(UserInfo.getInstance().m_nOpenChapterID > 0){
					return (m_fCost * UserInfo.getInstance().m_nOpenChapterID);
				}
			}
		}
		
		return m_fCost;
	}
}
#endregion

#region
public class ShopEventLimitData : ShopDataBase{
	public int 	m_nSequence;										//해당 
	public int 	m_nTargetUID;										//타겟 UID
	public UIInventoryItemList.eItemListType 	m_eInvenType;		//해당 아이템 인벤
	public bool m_bIsBuyComplete;									//구매 했는지

	public ShopEventLimitData(){
		m_nSequence = 0;
		m_nTargetUID = 0;
		m_eInvenType = UIInventoryItemList.eItemListType.ILT_NONE;
		m_bIsBuyComplete = false;
	}
}
#endregion
