/*
 * Fills one row of the reward list with a title string and two reward icon and value pairs from an
 * OrdealRewardInfo. SetRewardSlotInfo sends each pair to SetRewardInfo, which picks the value text
 * and the gacha data for the icon. A null info leaves the slot unchanged.
 */
using UnityEngine;

public class UIOrdealSeaRewardSlot : MonoBehaviour
{
    public UILabel m_lblRewardTitle = null;
    public UISprite m_sprRewardImg_1 = null;
    public UILabel m_sprRewardValue_1 = null;
    public UISprite m_sprRewardImg_2 = null;
    public UILabel m_sprRewardValue_2 = null;

    public void SetRewardSlotInfo(OrdealRewardInfo _cOrdealRewardInfo)
    {
        if (_cOrdealRewardInfo == null)
        {
            return;
        }

        m_lblRewardTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cOrdealRewardInfo.m_str);

        SetRewardInfo(1, _cOrdealRewardInfo.m_eRewardType_1, _cOrdealRewardInfo.m_nRewardCode_1, _cOrdealRewardInfo.m_nRewardCount_1);
        SetRewardInfo(2, _cOrdealRewardInfo.m_eRewardType_2, _cOrdealRewardInfo.m_nRewardCode_2, _cOrdealRewardInfo.m_nRewardCount_2);
    }

    /// <summary>
    /// An index of 1 fills the first pair. Any other index fills the second.
    /// </summary>
    private void SetRewardInfo(int _nRewardIdx, COMMONTYPE.eREWARDTYPE _eType, int _nGachaCode, int _nCount)
    {
        GachaInfo rGachaInfo = null;
        string rewardCount = null;


        switch (_eType)
        {
            case COMMONTYPE.eREWARDTYPE.SUMMON_TICKET:
                {
                    // A summon ticket shows the gacha's name as its value. With a code of 0 or
                    // less, the value text is null and no gacha info is passed to the icon.
                    if (_nGachaCode > 0)
                    {
                        rGachaInfo = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(_nGachaCode);
                        rewardCount = rGachaInfo.m_strName;
                    }
                }
                break;
            default:
                {
                    // Every other reward type shows its count as text, so a count of 150 shows
                    // "150".
                    rewardCount = _nCount.ToString();
                }
                break;
        }
        
        if (_nRewardIdx == 1)
        {
            Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg_1, _eType, false, rGachaInfo);
            m_sprRewardValue_1.text = rewardCount;
        }
        else
        {
            Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg_2, _eType, false, rGachaInfo);
            m_sprRewardValue_2.text = rewardCount;
        }
    }
}
