/*
 * Popup that shows the first-clear achievement reward for a given key and lets the player claim
 * it. ShowRewardInfo opens and clears the popup, looks up the achievement, and fills the icon and
 * the name or count by reward type. It keeps the achievement UID for the claim handler.
 * OpenRewardPopup shows the result afterwards in the shared common popup, as either a gacha result
 * or a plain reward.
 */
using UnityEngine;


public class UIOrdealSeaFirstClearRewardInfoPopup : UIPopupBase
{
    //...show info popup ...//
    public UISprite m_sprRewardImg;
    public UILabel m_lblRewardName_Gacha;
    public UILabel m_lblRewardCount_Cost;
    public UIOneButtonInstance m_cOneBtnInstRecvReward;

    /// <summary>
    /// -1 means no achievement is loaded. Init restores it every time the popup is shown.
    /// </summary>
    private int m_nRewardUID = -1;

    public override void Init()
    {
        m_sprRewardImg.spriteName = string.Empty;
        m_lblRewardName_Gacha.enabled = false;
        m_lblRewardCount_Cost.enabled = false;
        m_cOneBtnInstRecvReward.EventActive = false;
        m_nRewardUID = -1;
    }

    public void ShowRewardInfo(string _strAchieveKey)
    {
        OpenPopup(); //base func
        // Init runs after OpenPopup, so a reopened popup never keeps the previous reward's
        // contents.
        Init();

        // A null key or an unknown achievement leaves the popup open but empty, with the claim
        // button inactive.
        if( _strAchieveKey == null)
        {
            return;
        }

        AchievementData cAchievementData = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(_strAchieveKey);

        if (cAchievementData == null)
        {
            return;
        }

        m_nRewardUID = cAchievementData.m_nUID;

        // Summon tickets show the gacha's name and icon from its own atlas. Every other type shows
        // a reward-type icon and the reward count.
        if (cAchievementData.m_eRewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            GachaInfo cGachaInfo = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(cAchievementData.m_nRewardCode);

            if (cGachaInfo != null)
            {
                m_lblRewardName_Gacha.enabled = true;
                m_lblRewardName_Gacha.text = cGachaInfo.m_strName;
                Common.Util.SetAtlasImg(ref m_sprRewardImg, cGachaInfo.m_strAtlasPath, cGachaInfo.m_strIconName, false);
            }
        }
        else
        {
            m_sprRewardImg.spriteName = ManagerBase<AchievementManager>.getInstance().GetRewardIconName(cAchievementData.m_eRewardType);
            m_lblRewardCount_Cost.enabled = true;
            m_lblRewardCount_Cost.text = string.Format("{0}", cAchievementData.m_nRewardCount);
        }

        // The claim button is only active when the achievement says its reward can be received.
        m_cOneBtnInstRecvReward.EventActive = cAchievementData.m_bIsRewardEnable;
    }

    //...reward popup...//
    public void OpenRewardPopup(AchievementData _cAchievementData, int _type, int _code, int _count)
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);

        UIPopup_Common cPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

        if (cPopup_Common == null)
        {
            return;
        }

        // _type is compared as an int. _cAchievementData is only read in the non-gacha branch.
        if (_type == (int)COMMONTYPE.eREWARDTYPE.SUMMON_TICKET) //...gacha result...//
        {
            UIPopup_Gacha_Result cPopup_Gacha_Result;
            cPopup_Gacha_Result = (UIPopup_Gacha_Result)cPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
            if (cPopup_Gacha_Result != null)
                cPopup_Gacha_Result.SetGachaResult(_code, false, string.Empty);
        }
        else //...buy product reward result...//
        {
            UIPopup_Reward cPopup_Reward;
            cPopup_Reward = (UIPopup_Reward)cPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_REWARD);
            if (cPopup_Reward != null)
                cPopup_Reward.SetRewardInfo(_cAchievementData.m_strName, _cAchievementData.m_strContents, (COMMONTYPE.eREWARDTYPE)_type, _count, false);
        }
    }

    private void OnRecvReward(GameObject _gObjsender)
    {
        // Sends the claim request for the stored UID and closes the popup right away, without
        // waiting for a reply.
        ManagerBase<AchievementManager>.getInstance().RequestAchieveReward(m_nRewardUID, null);
        ClosePopup();
    }

    private void OnClose(GameObject _gObjsender)
    {
        ClosePopup();
    }
}
