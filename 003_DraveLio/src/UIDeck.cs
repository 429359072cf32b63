using UnityEngine;
using Common;

/// <summary>
/// A team deck of the team manage screen: a row of formation slots filled from one of the
/// player's formations.
/// </summary>
public abstract class UIDeck : MonoBehaviour
{
	public UIFormation_Slot[] m_arrFormation_SlotList = null;

	public abstract void SetSlotList();

	/// <summary>
	/// The battle power of the heroes in the slots; empty slots count 0.
	/// </summary>
	public virtual int GetTotalBattlePower()
	{
		int nTotalBattlePower = 0;
		for (int i = 0; i < m_arrFormation_SlotList.Length; ++i)
		{
			nTotalBattlePower += m_arrFormation_SlotList[i].m_nBattlePower;
		}
		return nTotalBattlePower;
	}

	/// <summary>
	/// Puts the hero of the given UID in the slot, or empties it when the player has no such hero.
	/// </summary>
	protected void SetSlot(int _nSlotIdx, long _lCharUID)
	{
		InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_lCharUID);

		if (cHeroInfo == null)
			m_arrFormation_SlotList[_nSlotIdx].Init();
		else
			m_arrFormation_SlotList[_nSlotIdx].SetFormationInfo(cHeroInfo.code, true, cHeroInfo.level);
	}

	public virtual void OnDestroy()
	{
		Util.Del<UIFormation_Slot>(ref m_arrFormation_SlotList);
	}
}
