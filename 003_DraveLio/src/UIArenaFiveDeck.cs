using UnityEngine;

/// <summary>
/// The five-slot deck of the ranking arena: the four heroes of the account's arena formation and,
/// in the last slot, the representative hero.
/// </summary>
public class UIArenaFiveDeck : UIDeck
{
	public override void SetSlotList()
	{
		AccountDetail cAccountInfo = UserInfo.getInstance().m_cAccountInfo;
		int[] arrFormation = cAccountInfo.formation;

		for (int i = 0; i < m_arrFormation_SlotList.Length; ++i)
		{
			if (i < arrFormation.Length)
				SetSlot(i, arrFormation[i]);
			else
				SetSlot(i, cAccountInfo.representChar);
		}
	}
}
