/*
 * Drives a chapter's star-gain achievement button: it shows hard and normal star progress through
 * two UIStarGainAchievementBtnInfo children and animates newly gained stars flying in one at a
 * time. SetBtn resets state, clones the hard info into a normal one on first use, and fills both
 * with the gain subtracted, so the counts start low. ShowEffect launches one star;
 * MoveDirectionFinish counts it, raises the shown count by one and relaunches until all gains are
 * spent, then EffectFinish floats the gained number. OnStartStarEffect waits for scene loading and
 * any open gacha result popup before starting the children's completion effects.
 */
using UnityEngine;
using System.Collections;

public class UIStarGainAchievementBtn : MonoBehaviour
{
    public GameObject m_objMaxFrame;
    public GameObject m_objRewardIcon;
    private int m_nChapterIdx;

    public GameObject m_objStarEffect;
    public TweenPosition m_twDirectionPos;

    public TweenAlpha m_twFinishEffect;
    public ParticleEmitter m_peStarTrail;
    public ParticleEmitter m_peLight;
    public ParticleEmitter m_peStarTail;

    public UISprite m_sprFinishEffect;
    public UILabel m_lblValue;
    public TweenAlpha m_twLabelAlpha;
    public TweenPosition m_twLabelPos;

    private Vector3 m_vPos;
    /// <summary>
    /// m_nCount is how many stars have landed so far out of m_nGainStar; both return to zero in
    /// Init and in EffectFinish.
    /// </summary>
    private int m_nCount;
    private int m_nGainStar;

    /// <summary>
    /// The normal info is not set in the inspector; SetBtn clones it from this one.
    /// </summary>
    public UIStarGainAchievementBtnInfo m_cHardBtnInfo;
    private UIStarGainAchievementBtnInfo m_cNormalBtnInfo;

    [HideInInspector]
    public COMMONTYPE.eDifficultyOfStage m_eCurrentDifficult;
    /// <summary>
    /// Shared sub audio source, configured lazily in ShowEffect and dropped in OnDisable.
    /// </summary>
    private AudioSource m_cAudioSourceGetStar;


    void Init()
    {
        // Init re-enables the object and stops every tween and emitter, so a reused button starts
        // from a still state.
        gameObject.SetActive(true);

        m_nGainStar = 0;
        m_nCount = 0;
        m_nChapterIdx = 0;

        m_twDirectionPos.enabled = false;
        m_twFinishEffect.enabled = false;
        m_twLabelAlpha.enabled = false;
        m_twLabelPos.enabled = false;
        m_sprFinishEffect.alpha = 0;

        m_peStarTrail.emit = false;
        m_peLight.emit = false;
        m_peStarTail.emit = false;

        m_objMaxFrame.SetActive(false);
    }

    public void SetBtn(int _nChapter, int _nGainCount = 0)
    {
        Init();

        m_nGainStar = _nGainCount;
        m_nChapterIdx = _nChapter;

        if (m_cNormalBtnInfo == null)
        {
            // Created once per button from the hard info and placed below it at local y -26.6;
            // later calls reuse it.
            GameObject objOrigin = Common.Util.LoadGameObject(gameObject, m_cHardBtnInfo.gameObject, Vector3.one, m_cHardBtnInfo.tag);

            objOrigin.name = "UI_GACHA_StarGainAchievementBtn_Info_Normal";
            objOrigin.transform.localPosition = new Vector3(0f, -26.6f, 0f);
            m_cNormalBtnInfo = objOrigin.GetComponent<UIStarGainAchievementBtnInfo>();
        }

        // Gained stars count toward HARD after a boss stage and toward NORMAL otherwise; each info
        // subtracts them only for that difficulty.
        m_eCurrentDifficult = (GlobalVariables.g_bCurrentStageIsBoss) ? COMMONTYPE.eDifficultyOfStage.HARD : COMMONTYPE.eDifficultyOfStage.NORMAL;
        SetBtnInfo(COMMONTYPE.eDifficultyOfStage.HARD, m_nGainStar);
        SetBtnInfo(COMMONTYPE.eDifficultyOfStage.NORMAL, m_nGainStar);

        StartCoroutine(OnStartStarEffect());
    }

    void SetBtnInfo(COMMONTYPE.eDifficultyOfStage _eDifficult, int _nGainCount)
    {
        UIStarGainAchievementBtnInfo cBtnInfo = (_eDifficult == COMMONTYPE.eDifficultyOfStage.HARD) ? m_cHardBtnInfo : m_cNormalBtnInfo;

        cBtnInfo.SetBtnInfo(m_nChapterIdx, _eDifficult, _nGainCount);
        // The reward icon shows once both difficulties' rewards are received.
        m_objRewardIcon.SetActive(bCheckReceiveReward());

        StartCoroutine(OnStartStarEffect());
    }



    public IEnumerator ShowEffect(Vector3 _vecPosFrom)
    {
        while (!SingletonTemplate<SceneManager>.Instance.IsDone)
            yield return null;

        yield return new WaitForSeconds(0.2f);

        // During achievement tutorial linking or any tutorial, the flight is skipped and the info
        // is filled with zero gain, so the full count shows at once.
        if (ManagerBase<AchievementManager>.getInstance().m_bAchieveTutorialLinking || TutorialManager.Instance.ON_TUTORIAL)
        {
            SetBtnInfo(m_eCurrentDifficult, 0);
            yield break;
        }

        // The unmodified start point is kept for relaunching; only the copy used for placement has
        // z zeroed.
        m_vPos = _vecPosFrom;
        _vecPosFrom.z = 0f;

        Common.Util.setLayerRecursively(m_objStarEffect, m_objStarEffect.layer, true);
        m_objStarEffect.transform.position = _vecPosFrom;
        m_twDirectionPos.enabled = true;
        // The tween starts at the local position that the world-space assignment above produced.
        m_twDirectionPos.from = m_objStarEffect.transform.localPosition;

        m_peStarTrail.emit = true;
        m_peLight.emit = true;
        m_peStarTail.emit = true;

        m_twDirectionPos.ResetToBeginning();
        m_twDirectionPos.Play(true);

        // Set up only on the first flight after the object is enabled, so the looping sound keeps
        // playing across the chain of flights.
        if (m_cAudioSourceGetStar == null)
        {
            m_cAudioSourceGetStar = sAudioManager.getInstance().audioSourceSub;
            m_cAudioSourceGetStar.loop = true;
            m_cAudioSourceGetStar.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Common, "StarGainAchievement01");
            m_cAudioSourceGetStar.volume = sAudioManager.getInstance().effectSoundVolume;
            m_cAudioSourceGetStar.Play();
        }
    }

    void MoveDirectionFinish()
    {
        m_peStarTrail.emit = false;
        m_peLight.emit = false;
        m_peStarTail.emit = false;
        m_twFinishEffect.enabled = true;
        m_twFinishEffect.ResetToBeginning();
        m_twFinishEffect.Play(true);
        // Example: with 3 gained stars, the first landing passes 3 - 1 = 2, so the info shows the
        // total minus 2, which is one more than before.
        m_nCount++;
        int nTempValue = m_nGainStar - m_nCount;
        SetBtnInfo(m_eCurrentDifficult, nTempValue);

        AudioSource source = sAudioManager.getInstance().EffectSoundPlay("StarGainAchievement02", true);

        // Relaunches from the saved start until every gained star has landed; the last landing
        // stops the looping sound.
        if (m_nCount < m_nGainStar)
        {
            StartCoroutine(ShowEffect(m_vPos));
        }
        else
        {
            sAudioManager.getInstance().Stop(m_cAudioSourceGetStar);
        }
    }

    void OnDisable()
    {
        // Dropping the reference makes the next ShowEffect fetch and configure the source again.
        sAudioManager.getInstance().Stop(m_cAudioSourceGetStar);
        m_cAudioSourceGetStar = null;
    }

    void EffectFinish()
    {
        // Acts only after the last star, when the count equals the gain; earlier calls do nothing.
        if (m_nCount == m_nGainStar)
        {
            m_lblValue.text = m_nGainStar.ToString();
            m_nCount = 0;
            m_nGainStar = 0;
            if (GlobalVariables.g_bCurrentStageIsBoss)
            {
                // The label rises from y 5 to y 30, at x 182 after a boss stage and at x 28
                // otherwise.
                m_twLabelPos.from = new Vector3(182f, 05f, 0f);
                m_twLabelPos.to = new Vector3(182f, 30f, 0f);
            }
            else
            {
                m_twLabelPos.from = new Vector3(28f, 05f, 0f);
                m_twLabelPos.to = new Vector3(28f, 30f, 0f);
            }
            m_twLabelAlpha.enabled = true;
            m_twLabelPos.enabled = true;
            m_twLabelAlpha.ResetToBeginning();
            m_twLabelAlpha.Play(true);
            m_twLabelPos.ResetToBeginning();
            m_twLabelPos.Play(true);

            StartCoroutine(OnStartStarEffect());
        }
    }

    IEnumerator OnStartStarEffect()
    {
        while (!SingletonTemplate<SceneManager>.Instance.IsDone)
        {
            yield return null;
        }

        // Read before waiting, so it records whether the gacha result popup was open when the
        // coroutine reached this point.
        bool bPopupActive = false;
        UIPopup_Common cPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
        if (cPopupCommon != null)
        {
            UIPopup_Gacha_Result cPopupGachaResult = (UIPopup_Gacha_Result)cPopupCommon.GetPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
            if (cPopupGachaResult != null)
            {
                bPopupActive = cPopupGachaResult.gameObject.activeSelf;
                // Blocks until the popup closes, so the completion effects play after it.
                while (cPopupGachaResult.gameObject.activeSelf)
                {
                    yield return null;
                }
            }
        }

        if (bPopupActive)
        {
            if (m_cHardBtnInfo)
                m_cHardBtnInfo.OnStartGachaDirectionAffterEffect();

            if (m_cNormalBtnInfo)
                m_cNormalBtnInfo.OnStartGachaDirectionAffterEffect();
        }
        else
        {
            if (m_cHardBtnInfo)
                m_cHardBtnInfo.OnStartStarScaleEffect();

            if (m_cNormalBtnInfo)
                m_cNormalBtnInfo.OnStartStarScaleEffect();
        }
    }

    void OnClickBtn(GameObject _gObjsender)
    {
        // Once both rewards are received, the button ignores clicks.
        if (bCheckReceiveReward())
            return;

        UIDungeon_WorldMap DungeonScript = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
        if (DungeonScript != null)
            DungeonScript.ShowStarGainAchievementPopup(m_nChapterIdx);
    }

    private bool bCheckReceiveReward()
    {
        // Dereferences both infos, so SetBtn must have created the normal clone first.
        return (m_cHardBtnInfo.m_bReceiveReward && m_cNormalBtnInfo.m_bReceiveReward);
    }

    public void OnDestroy()
    {
        Common.Util.Del<GameObject>(ref m_objMaxFrame);
        Common.Util.Del<GameObject>(ref m_objRewardIcon);
        Common.Util.Del<GameObject>(ref m_objStarEffect);
        Common.Util.Del<TweenPosition>(ref m_twDirectionPos);
        Common.Util.Del<TweenAlpha>(ref m_twFinishEffect);
        Common.Util.Del<ParticleEmitter>(ref m_peStarTrail);
        Common.Util.Del<ParticleEmitter>(ref m_peLight);
        Common.Util.Del<ParticleEmitter>(ref m_peStarTail);
        Common.Util.Del<UISprite>(ref m_sprFinishEffect);
        Common.Util.Del<UILabel>(ref m_lblValue);
        Common.Util.Del<TweenAlpha>(ref m_twLabelAlpha);
        Common.Util.Del<TweenPosition>(ref m_twLabelPos);

        Common.Util.Del<UIStarGainAchievementBtnInfo>(ref m_cHardBtnInfo);
        Common.Util.Del<UIStarGainAchievementBtnInfo>(ref m_cNormalBtnInfo);
    }
}
