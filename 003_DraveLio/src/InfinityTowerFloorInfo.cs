/*
 * Works out how one tower floor stands against the stage number held in InfinityTowerManager's
 * m_cInfinityData. SetInfinityTowerStageInfo stores the stage data and then derives m_eFloorState
 * from its m_nUID. Entries with no stage info keep whatever state the caller set.
 */
using UnityEngine;

public class InfinityTowerFloorInfo
{
    public enum eFloorState
    {
        eTopDM,
        eLockFloor,
        eCurrentFloor,
        eCompleteFloor,
        eBottomDM
    }

    public InfinityTowerStageInfo m_cInfinityTowerStageInfo = null;
    public eFloorState m_eFloorState = eFloorState.eCurrentFloor;

    /// <summary>
    /// Read only by UIFloorSlot for eBottomDM entries: 0 picks one floor sprite and any other value
    /// picks another.
    /// </summary>
    public int m_nTmpIdx = -1;

    public void SetInfinityTowerStageInfo(InfinityTowerStageInfo _cInfinityTowerStageInfo)
    {
        // Null input returns at once, so the earlier stage info and state stay in place.
        if (_cInfinityTowerStageInfo == null)
            return;

        m_cInfinityTowerStageInfo = _cInfinityTowerStageInfo;

        SetFloorState(m_cInfinityTowerStageInfo.m_nUID);
    }

    /// <summary>
    /// Example: with the stored stage at 7, floor 7 becomes eCurrentFloor, floor 3 becomes
    /// eCompleteFloor and floor 9 becomes eLockFloor.
    /// </summary>
    void SetFloorState(int _nFloorNum)
    {
        if (ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage == _nFloorNum)
        {
            m_eFloorState = eFloorState.eCurrentFloor;
        }
        else if (ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage > _nFloorNum)
        {
            m_eFloorState = eFloorState.eCompleteFloor;
        }
        else if (ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage < _nFloorNum)
        {
            m_eFloorState = eFloorState.eLockFloor;
        }
    }
}
