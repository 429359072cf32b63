/*
 * Shows a raid's default rewards: the gold amount as passed in, and raid points looked up from the
 * difficulty. OnDestroy releases the labels and base references before the base teardown.
 */
using UnityEngine;


public class UIDefaultRewardType : UIDetailCategoryBase
{
    public UILabel m_lblGold = null;
    public UILabel m_lblRaidPoint = null;
    public UILabel m_lblGold_Value = null;
    public UILabel m_lblRaidPoint_Value = null;

    public void SetSlot(int _nGameMoney, int _nAccExp, int _nCharExp, int _nDifficulty)
    {
        SetSlot();
        m_lblGold_Value.text = _nGameMoney.ToString();
        // Raid points come only from the difficulty. The int is cast straight to
        // eDifficultyOfRaid.
        m_lblRaidPoint_Value.text = UserInfoBase.GetRaidPoint((COMMONTYPE.eDifficultyOfRaid)(_nDifficulty)).ToString();
    }

    public override void OnDestroy()
    {
        Common.Util.Del(ref m_lblGold);
        Common.Util.Del(ref m_lblRaidPoint);
        Common.Util.Del(ref m_lblGold_Value);
        Common.Util.Del(ref m_lblRaidPoint_Value);
        Common.Util.Del(ref m_sprInfoArea);
        Common.Util.Del(ref m_colDragArea);

        base.OnDestroy();
    }
}
