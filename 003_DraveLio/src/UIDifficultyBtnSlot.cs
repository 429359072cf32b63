/*
 * One difficulty button in the weekday raid list. SetBtnSlotInfo stores the WeekRaidInfo and fills
 * the description, difficulty text, colour background, day image and monster image, then calls
 * ApplyLockable. ApplyLockable compares the account level with the unlock level for that
 * difficulty. UIDetailDayInfo reads m_bIsLockable to switch its join buttons and sets
 * m_eDifficulty when it creates the buttons.
 */
using UnityEngine;

public class UIDifficultyBtnSlot : MonoBehaviour
{
    [HideInInspector]
    public WeekRaidInfo m_cWeekRaidInfo;   //nUID를 가진다.

    public UISprite m_sprMainImg = null;
    public UILabel m_lblDifficultyDesc = null;
    public UISprite m_sprDifficultyValueBG = null;
    public UILabel m_lblDifficultyValue = null;
    public UISprite m_sprMonsterImg = null;
    public UILabel m_lblLockLevel = null;
    public GameObject m_gObjLockGroup = null;
    /// <summary>
    /// Set by ApplyLockable. It is true when the account level is below the unlock level.
    /// </summary>
    public bool m_bIsLockable = false;

    [HideInInspector]
    public COMMONTYPE.eDifficultyOfRaid m_eDifficulty = COMMONTYPE.eDifficultyOfRaid.UNKNOWN;

    public void SetBtnSlotInfo(WeekRaidInfo _cWeekRaidInfo)
    {
        m_cWeekRaidInfo = _cWeekRaidInfo;
        m_lblDifficultyDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_cWeekRaidInfo.m_strDifficultyDescKey);
        m_lblDifficultyValue.text = m_cWeekRaidInfo.GetDifficultyText();
        m_sprDifficultyValueBG.spriteName = GetDifficultyValueBG(m_cWeekRaidInfo.GetDifficulty());
        // The last digit of the UID gives the day of week. Example: UID 203 gives 3.
        ManagerBase<WeekRaidManager>.getInstance().SetWeekRaidDfficultyImg(ref m_sprMainImg, (COMMONTYPE.eDayOfWeek)(_cWeekRaidInfo.m_nUID % 10));
        Common.Util.SetAtlasImg(ref m_sprMonsterImg, m_cWeekRaidInfo.m_strAtlasPath, m_cWeekRaidInfo.m_strSpriteName, false);
        ApplyLockable(_cWeekRaidInfo);
    }

    private string GetDifficultyValueBG(COMMONTYPE.eDifficultyOfRaid _eType)
    {
        switch(_eType)
        {
            case COMMONTYPE.eDifficultyOfRaid.EASY: return "W_RaidListButton_DifficultyColor10";
            case COMMONTYPE.eDifficultyOfRaid.NORMAL: return "W_RaidListButton_DifficultyColor20";
            case COMMONTYPE.eDifficultyOfRaid.HARD: return "W_RaidListButton_DifficultyColor40";
            case COMMONTYPE.eDifficultyOfRaid.VERY_HARD: return "W_RaidListButton_DifficultyColor100";
            // Any difficulty other than the four listed gives an empty sprite name.
            default: return string.Empty;
        }
    }

    private void ApplyLockable(WeekRaidInfo _cInfo)
    {
        if(_cInfo == null)
        {
            Debug.LogError("UIDifficultyBtnSlot:ApplyLockable - invalid WeekRaidInfo");
            return; 
        }

        int p_nSystemLockUID = -1;
        // Each difficulty maps to unlock record UID 9, 10, 11 or 12. Any other difficulty logs an
        // error and leaves the previous lock state unchanged.
        switch(_cInfo.GetDifficulty())
        {
            default:
                {
                    Debug.LogError("UIDifficultyBtnSlot:ApplyLockable - 난이도의 체계가 잘못되었습니다.");
                }
                return;
            case COMMONTYPE.eDifficultyOfRaid.EASY: p_nSystemLockUID = 9;break;
            case COMMONTYPE.eDifficultyOfRaid.NORMAL: p_nSystemLockUID = 10; break;
            case COMMONTYPE.eDifficultyOfRaid.HARD: p_nSystemLockUID = 11; break;
            case COMMONTYPE.eDifficultyOfRaid.VERY_HARD: p_nSystemLockUID = 12; break;
        }

        // A missing unlock record also returns before the lock state is changed.
        MainRobbyUnlockInfo p_cInfo = ManagerBase<MainRobbyUnlockManager>.getInstance().getItem<MainRobbyUnlockInfo>(p_nSystemLockUID);
        if(p_cInfo == null)
        {
            Debug.LogError("UIDifficultyBtnSlot:ApplyLockable - chart table의 UID가 잘못됬습니다.");
            return;
        }

        m_lblLockLevel.text = string.Format("Lv.{0}",p_cInfo.m_nNeedLevel);
        // Example: if the unlock level is 30 and the account is level 25, the button is locked and
        // the lock group is shown.
        m_bIsLockable = UserInfo.getInstance().m_cAccountInfo.level < p_cInfo.m_nNeedLevel;
        m_gObjLockGroup.SetActive(m_bIsLockable);

        UIOneButtonInstance p_cOBI = base.gameObject.GetComponent<UIOneButtonInstance>();
        // Locked buttons turn off the audio instance and use the deny sound key. Unlocked buttons
        // turn the audio instance back on with an empty key.
        if(m_bIsLockable)
        {
            p_cOBI.m_bUseAudioInstance = false;
            p_cOBI.m_strButtonSoundKey = "Aud_Ui_Deny";
        }
        else
        {
            p_cOBI.m_bUseAudioInstance = true;
            p_cOBI.m_strButtonSoundKey = string.Empty;
        }
    }

    /// <summary>
    /// Releases the held references. The value background sprite is not included.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del(ref m_cWeekRaidInfo);
        Common.Util.Del(ref m_sprMainImg);
        Common.Util.Del(ref m_lblDifficultyDesc);
        Common.Util.Del(ref m_lblDifficultyValue);
        Common.Util.Del(ref m_sprMonsterImg);
        Common.Util.Del(ref m_lblLockLevel);
        Common.Util.Del(ref m_gObjLockGroup);
    }
}
