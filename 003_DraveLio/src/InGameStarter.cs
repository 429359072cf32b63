/*
 * On Awake it registers itself with InGameLoader and keeps only the game-type root that matches
 * the current game mode, destroying the rest. Its handlers take button events, and most forward
 * them to InGameLoader.m_cInGameMain after mode or tutorial checks. It also runs the press and
 * release tweens of the attribute help and damage info panels, and the top and bottom block
 * tweens.
 */
using UnityEngine;
using App.StaticHolders;

/// <summary>
/// InGame내부에 위치하는 GameObject에 접근하기 위한 중계역할 클래스.
/// 버튼 같은 이벤트 처리가 필요한 오브젝트들에게 코드를 넘겨주기 위한 클래스로,
/// InGameLoader 처럼 DontDestroyOnLoad가 아님에 유의해야 한다.
/// </summary>
public class InGameStarter : MonoBehaviour
{
    public bool m_bTestMode = false;

    private bool m_bCameraSet = false;

    // 메인 GameObjects을 이곳에 동적으로 로딩시킨다
    public GameObject[] m_gObjGameTypes;

    private TweenScale m_cScaleAttrHelp;
    private TweenScale m_cScaleDmgInfo;

    public bool m_bViewDmgInfo = false;

    public TweenPosition m_tpTopBlock;
    public TweenPosition m_tpBottomBlock;

    public static bool m_bTest = false;

    /// <summary>
    /// Copied from Settings when the component is created, and editable per instance.
    /// </summary>
    public float KNOCK_BACK_TIME = Settings.TIME_KNOCK_BACK;

    void Awake()
    {
        InGameLoader.m_cInGameStarter = this;

        // Maps mode to root index: normal and battle story use 0, PvP 1, week raid 2, world boss
        // 3, ordeal sea 4, infinity tower 5 and defence 6. Any other mode leaves every root in
        // place.
        switch( GlobalVariables.g_eGameMode )
        {
            case eGAMEMODE.NORMAL:
            case eGAMEMODE.BATTLE_STORY:
                InitMainObj(0);
                break;
            case eGAMEMODE.PVP:
                InitMainObj(1);
                break;
            case eGAMEMODE.WEEK_RAID:
                InitMainObj(2);
                break;
            case eGAMEMODE.WORLD_BOSS:
                InitMainObj(3);
                break;
            case eGAMEMODE.ORDEAL_SEA:
                InitMainObj(4);
                break;
            case eGAMEMODE.INFINITY_TOWER:
                InitMainObj(5);
                break;
            case eGAMEMODE.DEFENCE:
                InitMainObj(6);
                break;
        }
    }

    private void InitMainObj(int _nIdx)
    {
        // Only index 0 keeps the top and bottom block objects.
        if (_nIdx != 0)
            BlockDestroy();

        for( int i = 0; i < m_gObjGameTypes.Length; ++i)
        {
            if (i == _nIdx)
                continue;

            // DestroyImmediate removes the other roots right away, so they are gone before the
            // chosen root is activated.
            DestroyImmediate(m_gObjGameTypes[i]);
        }

        m_gObjGameTypes[_nIdx].SetActive(true);
        // The chosen root gets one fixed name from the table, whatever the mode.
        m_gObjGameTypes[_nIdx].name = StringTable.Get(133411);
    }

    // ====================================
    private void OnAutoPlay(GameObject _gObjsender)
    {
        // 신규 유저가 오토스킬 버튼을 누르는걸 방지함
        if( GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL )
        {
            // In normal mode, a pending skill tutorial blocks auto play.
            InGameMain cMain = InGameLoader.m_cInGameMain as InGameMain;
            if (cMain != null && cMain.m_bMustSkillTutorial)
                return;
        }

        if (!InGameLoader.m_cInGameMain.m_bAutoSkillUIEnable)
            return;

        InGameLoader.m_cInGameMain.OnAutoPlay(_gObjsender);
    }

    private void TooltipHide()
    {
        GameTooltip.Hide();
        // Also cancels a pending invoke by name, so a scheduled call does not fire after the
        // tooltip is hidden.
        CancelInvoke(StringTable.Get(133428));
    }

    public void OnChat()
    {
        InGameLoader.m_cInGameMain.OnChat();
    }

    public void OnHomeBtn(GameObject _gObjsender)
    {
        // The home button is ignored both when the wave direction has ended and when the game is
        // over.
        if (InGameLoader.m_cInGameMain.IsWaveDirectionEnd())
            return;

        // 연출중이라면, 탈퇴버튼 무시
        if (InGameLoader.m_cInGameMain.IsGameOver())
            return;

        // A main that is not an InGameMain gets the event at once; an InGameMain gets it only when
        // no skill tutorial is pending.
        if (InGameLoader.m_cInGameMain as InGameMain == null)
            InGameLoader.m_cInGameMain.OnHomeBtn(_gObjsender);
        else
        {
            InGameMain cMain = InGameLoader.m_cInGameMain as InGameMain;
            if (cMain.m_bMustSkillTutorial)
                return;
            else
                InGameLoader.m_cInGameMain.OnHomeBtn(_gObjsender);
        }
    }

    public void OnCameraSet(GameObject _gObjsender)
    {        
        if (InGameLoader.m_cInGameMain != null)
        {
            if (InGameLoader.m_cInGameMain.IS_FORCE_CAMERA)
                return;
        }

        // The first call only sets up the zoom camera UI; each later call also switches the main's
        // camera index first. Forced camera mode ignores the call.
        if (m_bCameraSet == true)
            InGameLoader.m_cInGameMain.OnCameraSetIndex();

        InGameLoader.SetZoomCamUI();

        m_bCameraSet = true;
    }

    public void SetAttrTweenScale(TweenScale _ts)
    {
        m_cScaleAttrHelp = _ts;
        // Assigning a tween runs one press and release: it plays forward from factor 0, then
        // Toggle reverses its direction.
        PressAttrHelp();
        OnReleaseAttrHelp();
    }

    private void PressAttrHelp()
    {
        if (m_cScaleAttrHelp)
        {
            m_cScaleAttrHelp.tweenFactor = 0;
            m_cScaleAttrHelp.PlayForward();
        }
    }

    public void OnPressAttrHelp()
    {
        PressAttrHelp();

        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen(StringTable.Get(133451));
    }

    public void OnReleaseAttrHelp()
    {
        // Toggle reverses the tween's direction, playing it back toward where it started.
        if (m_cScaleAttrHelp)
            m_cScaleAttrHelp.Toggle();
    }

    public void SetDmgTweenScale(TweenScale _ts)
    {
        m_cScaleDmgInfo = _ts;
        PressDmgInfo();
        OnReleaseDmgInfo();
    }

    public void PressDmgInfo()
    {
        if (m_cScaleDmgInfo)
        {
            m_cScaleDmgInfo.tweenFactor = 0;
            m_cScaleDmgInfo.PlayForward();
            // m_bViewDmgInfo records that the panel was pressed open, so OnReleaseDmgInfo toggles
            // only once per press.
            m_bViewDmgInfo = true;
        }
    }

    public void OnPressDmgInfo()
    {
        PressDmgInfo();

        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen(StringTable.Get(133488));
    }

    public void OnReleaseDmgInfo()
    {
        if(m_cScaleDmgInfo)
            if (m_bViewDmgInfo)
            {
                m_cScaleDmgInfo.Toggle();
                m_bViewDmgInfo = false;
            }
    }

    public void BlockClose()
    {
        // Nothing happens unless both block tweens are assigned.
        if( m_tpTopBlock != null )
        if( m_tpBottomBlock != null )
        {
            // Block Invoke
            m_tpTopBlock.ResetToBeginning();
            // Both tweens restart from their beginning, and a method named by the table string is
            // invoked three seconds later.
            m_tpTopBlock.PlayForward();
            m_tpBottomBlock.ResetToBeginning();
            m_tpBottomBlock.PlayForward();
            Invoke(StringTable.Get(133513), 3f);
        }
    }
    
    public void BlockAutoDestroy()
    {
        BlockDestroy();
    }

    public void BlockDestroy()
    {
        // Each block is destroyed only if it is assigned; DestroyObject removes it at the end of
        // the frame.
        if (m_tpTopBlock != null)
            DestroyObject(m_tpTopBlock.gameObject);
        if (m_tpBottomBlock != null)
            DestroyObject(m_tpBottomBlock.gameObject);
    }

    public virtual void OnDestroy()
    {

    }



}
