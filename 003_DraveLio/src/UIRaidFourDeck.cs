/*
 * Fills each deck slot from the player's stage formation and sums the slots' battle power; a
 * formation entry with no hero in the inventory leaves its slot cleared.
 */
using UnityEngine;

/// <summary>
/// 극한 공격대 4개 Deck
/// UIDeck 상속
/// </summary>
public class UIRaidFourDeck : UIDeck
{
	public UIRaidFourDeck() {}
	public override void SetSlotList()
	{
		AccountFormation pStageFormation = UserInfo.getInstance().m_cStageFormation;
		for(int i = 0; i < pStageFormation.lFormations.Length; ++i)
		{	
			InvenHeroInfo pHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(pStageFormation.lFormations[i]);

			if (pHeroInfo == null)
			{
				m_arrFormation_SlotList[i].Init();
			}
			else
			{
			// With no battle power passed, the slot computes it from the player's inventory hero.
			m_arrFormation_SlotList[i].SetFormationInfo(pHeroInfo.code, true, pHeroInfo.level);
			}
		}
	}

	public override int GetTotalBattlePower()
	{
		int iTotalBattlePower = 0;
		for(int i=0; i<m_arrFormation_SlotList.Length; ++i)
		{
			// Cleared slots hold 0, so only placed heroes add to the total.
			iTotalBattlePower += m_arrFormation_SlotList[i].m_nBattlePower;
		}
		return iTotalBattlePower;
	}
}
