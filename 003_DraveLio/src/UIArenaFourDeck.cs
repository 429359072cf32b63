using UnityEngine;

/// <summary>
/// The four-slot deck of the free arena, filled from the account's arena formation.
/// </summary>
public class UIArenaFourDeck : UIDeck
{
	public override void SetSlotList()
	{
		int[] arrFormation = UserInfo.getInstance().m_cAccountInfo.formation;

		for (int i = 0; i < m_arrFormation_SlotList.Length; ++i)
		{
			SetSlot(i, i < arrFormation.Length ? arrFormation[i] : 0);
		}
	}
}
