/*
 * Shows one difficulty's star progress toward a chapter's star-gain achievement and plays its
 * completion effects. SetBtnInfo reads the achievement and the chapter's star total, subtracts
 * gains not yet animated, and shows either a count over a target or a max icon with a claimable or
 * received reward state. The two star sounds are static, so all instances share them, and Init,
 * OnDisable or OnDestroy on any instance stops them.
 */
using UnityEngine;

public class UIStarGainAchievementBtnInfo : MonoBehaviour
{
    public UIStarGainAchievementBtn m_cParent;
    public UILabel m_lblStarCount;
    public UILabel m_lblStarMaxCount;
    public UISprite m_sprStar;
    public GameObject m_objMaxIcon;
    public TweenScale m_twScale;
    public GameObject m_gObjStarParticle;

    /// <summary>
    /// Set when the max is reached and the achievement is completed; the parent shows its reward
    /// icon and ignores clicks when both infos have it set.
    /// </summary>
    public bool m_bReceiveReward;
    /// <summary>
    /// Set when the max is reached but the achievement is not yet completed; it gates both scale
    /// effects.
    /// </summary>
    private bool m_bRewardAvailable;

    private COMMONTYPE.eDifficultyOfStage m_eDifficult;

    private static AudioSource source;
    private static AudioSource sourceFirework;

    void Awake()
    {
        m_twScale.enabled = false;
    }

    void Init()
    {
        m_bReceiveReward = false;
        m_bRewardAvailable = false;
        m_lblStarCount.text = string.Empty;
        m_lblStarMaxCount.text = string.Empty;

        m_twScale.ResetToBeginning();
        m_twScale.enabled = false;

        m_gObjStarParticle.SetActive(false);

        // The sources are static, so resetting one info also stops sound started by the other.
        if (source)
            source.Stop();

        if (sourceFirework)
            sourceFirework.Stop();
    }

    public void SetBtnInfo(int _nChapter, COMMONTYPE.eDifficultyOfStage _eDifficult, int _nGainCount)
    {
        Init();

        m_eDifficult = _eDifficult;
        eAchieveKeyType eKeyType = (_eDifficult == COMMONTYPE.eDifficultyOfStage.NORMAL) ? eAchieveKeyType.YELLOW_STAR_COUNT : eAchieveKeyType.RAINBOW_STAR_COUNT;
        AchievementData cData = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eKeyType, _nChapter);
        // With no achievement data, the info keeps Init's blank labels and cleared flags.
        if (cData == null)
            return;

        int nTotalStarCount = UserInfo.getInstance().getChapterStarCount(_nChapter, (int)_eDifficult);
        // Example: with 12 stars stored and 3 just gained on this difficulty, it shows 9, and the
        // parent's flights count it back up. When g_bContinueNormalModePlay is set, the
        // subtraction is skipped.
        if (_nGainCount > 0 && GlobalVariables.g_bContinueNormalModePlay == false && _eDifficult == m_cParent.m_eCurrentDifficult)
            nTotalStarCount -= _nGainCount;

        if (nTotalStarCount < 0)
            nTotalStarCount = 0;

        // At the max, the count labels are hidden and the max icon shows instead.
        bool bIsMaxStar = ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(eKeyType, _nChapter, nTotalStarCount);
        m_objMaxIcon.SetActive(bIsMaxStar);
        m_lblStarCount.enabled = !bIsMaxStar;
        m_lblStarMaxCount.enabled = !bIsMaxStar;
        m_sprStar.spriteName = (_eDifficult == COMMONTYPE.eDifficultyOfStage.NORMAL) ? "Icon_star_gray" : "Icon_star_blue32";

        if (bIsMaxStar)
        {
            if (cData.m_bIsCompleted == false)
            {
                m_bRewardAvailable = true;
                // Either info can light the parent's shared max frame, which the parent's Init
                // turns off again.
                m_cParent.m_objMaxFrame.SetActive(true);
                m_gObjStarParticle.SetActive(true);
            }
            else
                m_bReceiveReward = true;
        }
        else
        {
            m_lblStarCount.text = nTotalStarCount.ToString();
            // Example: 9 stars toward a 15-star condition shows "9" and "/15".
            m_lblStarMaxCount.text = string.Format("/{0}", cData.m_nConditionCount);
        }
    }

    void OnDisable()
    {
        if (source)
            source.Stop();

        if (sourceFirework)
            sourceFirework.Stop();
    }

    public void PlayCompleteStarSound()
    {
        // Fetched and set to loop only once, while the volume is refreshed on every call.
        if (source == null)
        {
            source = sAudioManager.getInstance().audioSourceSub;
            source.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Common, "sfx_ui_StarGain_button");
            source.loop = true;
        }
        source.volume = sAudioManager.getInstance().effectSoundVolume;
        source.Play();
    }

    public void OnStartStarScaleEffect()
    {
        if (m_bRewardAvailable)
        {
            // HARD waits 0.35 s here, while in the gacha path NORMAL waits, so the two stars pulse
            // in a different order.
            if (m_eDifficult == COMMONTYPE.eDifficultyOfStage.HARD)
                m_twScale.delay = 0.35f;

            m_twScale.enabled = true;
            m_twScale.ResetToBeginning();
            m_twScale.Play(true);

            if (sourceFirework == null)
            {
                sourceFirework = sAudioManager.getInstance().audioSourceSub;
                sourceFirework.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Common, "sfx_ui_StarGain_finish");
            }

            // The firework clip is not restarted while it is already playing, so two infos firing
            // together play it once.
            if (sourceFirework.isPlaying == false)
            {
                sourceFirework.volume = sAudioManager.getInstance().effectSoundVolume;
                sourceFirework.Play();
            }

            PlayCompleteStarSound();
        }
    }

    public void OnStartGachaDirectionAffterEffect()
    {
        if (m_bRewardAvailable)
        {
            if (m_eDifficult == COMMONTYPE.eDifficultyOfStage.NORMAL)
                m_twScale.delay = 0.35f;

            m_twScale.enabled = true;
            m_twScale.ResetToBeginning();
            m_twScale.Play(true);
            PlayCompleteStarSound();
        }
    }

    public void OnDestroy()
    {
        // Clearing the statics here affects every instance, and each one fetches its sources again
        // on next use.
        sAudioManager.getInstance().Stop(source);
        sAudioManager.getInstance().Stop(sourceFirework);
        source = null;
        sourceFirework = null;

        Common.Util.Del<UIStarGainAchievementBtn>(ref m_cParent);
        Common.Util.Del<UILabel>(ref m_lblStarCount);
        Common.Util.Del<UILabel>(ref m_lblStarMaxCount);
        Common.Util.Del<UISprite>(ref m_sprStar);
        Common.Util.Del<GameObject>(ref m_objMaxIcon);
        Common.Util.Del<TweenScale>(ref m_twScale);
    }
}
