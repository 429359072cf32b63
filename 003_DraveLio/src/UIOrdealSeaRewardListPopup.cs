/*
 * Popup listing the ordeal sea rewards, one slot per entry of the reward table. On the first
 * successful open, OpenPopup fills the first slot in m_cSlotList and clones it under the grid for
 * each remaining entry. It then lays out the grid and marks the list as built. Later opens only
 * play the sound and reset the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOrdealSeaRewardListPopup : UIPopupBase
{
    public UIScrollView m_cScrollView = null;
    public UIGrid m_cGrid = null;
    /// <summary>
    /// The first element must be the template slot set up in the scene, because OpenPopup reads
    /// index 0 before it adds any clones.
    /// </summary>
    public List<UIOrdealSeaRewardSlot> m_cSlotList = new List<UIOrdealSeaRewardSlot>();

    private bool m_bSetRewardInfo = false;
    
    public override void Awake()
    {
        base.Awake();
    }

    public override void OpenPopup()
    {
        AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay("popup_open", true);

        base.OpenPopup();

        if (m_bSetRewardInfo == false)
        {
            var ordealRewardDictionary = ManagerBase<OrdealSeaTableManager>.getInstance().getItemsAll<int, OrdealRewardInfo>(4);

            // When the table is missing, the flag stays false, so the next open tries again. The
            // scroll position is not reset in that case.
            if (ordealRewardDictionary == null)
            {
                return;
            }

            int nIdx = 0;
            GameObject gCopyRewardSlot = null;
            UIOrdealSeaRewardSlot cCopyRewardSlot = null;
            foreach (var _ordealRewardVal in ordealRewardDictionary)
            {
                if (nIdx == 0)
                {
                    m_cSlotList[0].SetRewardSlotInfo(_ordealRewardVal.Value);
                }
                else
                {
                    // Clones are copied from the first slot, named "ordeal_reward_slot" plus their
                    // index (for example "ordeal_reward_slot2"), and added to the list.
                    gCopyRewardSlot = NGUITools.AddChild(m_cGrid.gameObject, m_cSlotList[0].gameObject);
                    gCopyRewardSlot.name = string.Format("ordeal_reward_slot{0}", nIdx);
                    cCopyRewardSlot = gCopyRewardSlot.GetComponent<UIOrdealSeaRewardSlot>();
                    cCopyRewardSlot.SetRewardSlotInfo(_ordealRewardVal.Value);
                    m_cSlotList.Add(cCopyRewardSlot);
                }

                ++nIdx;
            }
            
            // The grid is laid out once, after every slot has been added.
            m_cGrid.Reposition();
            m_bSetRewardInfo = true;
        }

        m_cScrollView.ResetPosition();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    public override void OnDestroy()
    {
        Common.Util.Del<UIScrollView>(ref m_cScrollView);
        Common.Util.Del<UIGrid>(ref m_cGrid);
        Common.Util.Del<UIOrdealSeaRewardSlot>(ref m_cSlotList);
        base.OnDestroy();
    }
}
