/*
 * Drives scene changes and the shared loading screen. LoadLevelInGame sets the game mode and
 * starts the loading UI, then hands LoadingProcessEnd to the preloader, which later starts
 * LoadLevelAsync. LoadLevel loads "2_MainGame" through the same coroutine and loads other scenes
 * directly. Progress is counted in tasks: the scene load is one task and TaskCompleted counts the
 * rest. When the count reaches the total, LastTaskCompleted closes the loading UI after a delay,
 * calls the done callback and resets the counters. RestartGame tears down singletons and network
 * state and returns to "IntroScene".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : SingletonTemplate<SceneManager>
{
    /// <summary>
    /// These names start null. LoadLevelAsync compares against UI_MAIN_SCENE, and Equals(null) is
    /// false, so the half-bar case never applies until that name is assigned.
    /// </summary>
    public static string UI_INTRO_SCENE = null;
    public static string UI_CI_SCENE = null;
    public static string UI_LOGIN_SCENE = null;
    public static string UI_MAIN_SCENE = null;
    public static string UI_INGAME_MAIN_SCENE = null;
    public static string PREVIEW_PLAY_SCENE = null;
    public static string ENDING_SCENE_ACE = null;
    public static string ENDING_SCENE_NORMAL = null;
    public static string REQUEST_SCENE_RESET_DATAS = null;

    // 현재 씬 / 이전 씬
    private string m_strPrevSceneName = string.Empty;
    /// <summary>
    /// Each LoadLevel or LoadLevelInGame call copies the current name here before storing the new
    /// one.
    /// </summary>
    public string PREV_SCENE { get { return m_strPrevSceneName; } }

    private string m_strCurrentSceneName = string.Empty;
    public string CUR_SCENE { get { return m_strCurrentSceneName; } }

    public InGamePreLoadingProcess m_cInGamePreLoadingProcess = null;

    public static bool m_bDoFirstTime = false;

    //-------------------------------------------------------------------------------------------------
    //LevelLoad
    public bool IsDone { get; set; }
    /// <summary>
    /// Set true only at the end of LoadLevelAsync, after any remaining tasks have been waited for.
    /// </summary>
    public bool IsLevelLoadCompleted { get; set; }

    //-------------------------------------------------------------------------------------------------
    //게임 내 리소스 사전 로딩
    private int m_nTotalTaskCount = 0;
    /// <summary>
    /// Counts completed tasks toward m_nTotalTaskCount. Both loaders reset it to 0, and the total
    /// includes the scene load itself.
    /// </summary>
    private int m_nTaskCount = 0;

    /// <summary>
    /// Invoked by LastTaskCompleted. It is cleared there only when a load had set IsDone to false.
    /// </summary>
    public BaseDelegate.delegateFunc _delDoneFunc = null;
    void Awake()
    {
        // Starts true so that LastTaskCompleted's cleanup block runs only for a load that set
        // IsDone to false.
        IsDone = true;

        // The preloader is created at runtime when none was assigned beforehand.
        if (m_cInGamePreLoadingProcess == null)
            m_cInGamePreLoadingProcess = gameObject.AddComponent<InGamePreLoadingProcess>();
    }

    public int GetTotalTackCount()
    {
        return m_nTotalTaskCount;
    }
    public void TaskCompleted()
    {
        // With a total of zero, calls are ignored. That covers the time before any load and after
        // the reset in LastTaskCompleted.
        if (m_nTotalTaskCount <= 0)
            return;

        ++m_nTaskCount;

        // Equality means the finishing coroutine starts once. For example, with a total of 3 the
        // third call starts it, and calls beyond that change nothing more.
        if (m_nTaskCount == m_nTotalTaskCount)
        {
            StartCoroutine(LastTaskCompleted());
        }
    }

    public IEnumerator LastTaskCompleted(float _fDelay = 1.2f)
    {
        // Forcing the count to the total lets LoadLevelAsync2's wait loop end even when this
        // coroutine is started directly.
        m_nTaskCount = m_nTotalTaskCount;
        yield return new WaitForSeconds(_fDelay);
        SingletonTemplate<LoadingInstance>.Instance.AllEndLoading();

        if (_delDoneFunc != null)
            _delDoneFunc();

        // LoadingDone시 BGM 재생
        if (m_strCurrentSceneName == "2_MainGame"
            && GlobalVariables.g_eOpenUIType != eUI_InstanceType.EUI_ADVENTURE_STAGE
            && GlobalVariables.g_eOpenUIType != eUI_InstanceType.EUI_HERO_MANAGE
            && GlobalVariables.g_eOpenUIType != eUI_InstanceType.EUI_PRODUCE)
        {
            sAudioManager.getInstance().BGMPlay("A03_Bat_Battle4", true, true);
        }

        // Waits one frame before the one-time cleanup.
        yield return null;
        // IsDone guards the reset, unloading and collection so they run once per load.
        if (IsDone == false)
        {
            IsDone = true;
            _delDoneFunc = null;
            m_nTaskCount =
            m_nTotalTaskCount = 0;

            AsyncOperation aysignc = Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    // Preload End
    #region _____Preload End_____

    public void LoadLevelInGame(eGAMEMODE _eMode, int _nTaskCount = 1)
    {
        HiddenHUDFrameRate();
        sAudioManager.getInstance().BGMPause();

        GlobalVariables.g_eGameMode = _eMode;

        // Only these four modes set the flag true; every other mode sets it false.
        GlobalVariables.g_bOtherStringInven = (_eMode == eGAMEMODE.BATTLE_STORY ||
                                                _eMode == eGAMEMODE.NORMAL ||
                                                _eMode == eGAMEMODE.PVP ||
                                                _eMode == eGAMEMODE.WORLD_BOSS)
                    ? true
                    : false;

        m_strPrevSceneName = m_strCurrentSceneName;
        m_strCurrentSceneName = StringEnum.GetStringValue(_eMode);

        // The default of 1 means the scene load alone completes the loading.
        m_nTotalTaskCount = _nTaskCount;
        m_nTaskCount = 0;
        IsDone = false;
        IsLevelLoadCompleted = false;

        SingletonTemplate<GlobalGameObject>.Instance.SetInGameElements();

        // The scene load does not start here. It starts only when the preloader calls
        // LoadingProcessEnd.
        m_cInGamePreLoadingProcess.SetLoading(LoadingProcessEnd);

        // nPopCount is computed once, so all but the bottom entry are popped. For example, a count
        // of 4 gives 3 pops; an empty stack gives -1, so nothing is popped.
        for (int i = 0, nPopCount = GlobalVariables.g_FullUIOpenList.Count - 1; i < nPopCount; ++i)
        {
            GlobalVariables.g_FullUIOpenList.Pop();
        }

        // PVP gets its own BGM and the character loading screen. Every other mode uses the
        // progress bar with an image cut.
        if (_eMode == eGAMEMODE.PVP)
        {
            sAudioManager.getInstance().BGMPlay(AudioKey.pvp_normal, true, true);
            SingletonTemplate<LoadingInstance>.Instance.StartLoading(eLoadingType.LT_3D_CHARACTER);
        }
        else
        {
            SingletonTemplate<LoadingInstance>.Instance.StartLoading(eLoadingType.LT_PROGRESS_ASYNC, eLoadingType.LT_IMAGE_CUT);
        }

        // Only these five modes log an analytics screen; other modes log nothing.
        switch (_eMode)
        {

            case eGAMEMODE.NORMAL:
                {
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Battle/NormalMode");
                    break;
                }
            case eGAMEMODE.WEEK_RAID:
                {
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Battle/WeekRaid");
                    break;
                }
            case eGAMEMODE.INFINITY_TOWER:
                {
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Battle/InfinityTower");
                    break;
                }
            case eGAMEMODE.DEFENCE:
                {
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Battle/Defence");
                    break;
                }
            case eGAMEMODE.PVP:
                {
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen(
                        GlobalVariables.g_eArenaMode == UIArena.eMode.FREE ? "Battle/Arena(Free)" : "Battle/Arena(Rank)");
                    break;
                }
        }
    }

    public void LoadLevel(string _strScene, int _nTaskCount = 1)
    {
        HiddenHUDFrameRate();

        // The BGM is paused only when the lobby camera FOV setting is nonzero.
        if (Settings.LOBBY_WORLD_CARMERA_FOV != 0.0f)
        {
            sAudioManager.getInstance().BGMPause();
        }

        m_strPrevSceneName = m_strCurrentSceneName;
        m_strCurrentSceneName = _strScene;

        m_nTotalTaskCount = _nTaskCount;
        m_nTaskCount = 0;
        IsDone = false;
        IsLevelLoadCompleted = false;

        // Any running loading screen is closed first, and the game mode is cleared because this
        // path is not an in-game mode.
        SingletonTemplate<LoadingInstance>.Instance.AllEndLoading(); // 강제로 로딩끝내기
        GlobalVariables.g_eGameMode = eGAMEMODE.GAMEMODE_UNKNOWN;

        // Only "2_MainGame" shows a progress bar and goes through LoadLevelAsync. Other scenes
        // load without calling TaskCompleted from here.
        switch (_strScene)
        {
            case "2_MainGame":
                {
                    SingletonTemplate<LoadingInstance>.Instance.StartLoading(eLoadingType.LT_PROGRESS_ASYNC, eLoadingType.LT_IMAGE_CUT);
                    StartCoroutine(LoadLevelAsync());
                }
                break;

            default:
                {
                    Application.LoadLevel(m_strCurrentSceneName);

                    if (SingletonTemplate<LoadingInstance>.Instance != null)
                        SingletonTemplate<LoadingInstance>.Instance.ApplyPosition();
                }
                break;
        }
    }

    private void LoadingProcessEnd(params object[] _list)
    {
        StartCoroutine(LoadLevelAsync());
    }

    public IEnumerator LoadLevelAsync()
    {
        // The loading screen is repositioned right after the async load starts.
        AsyncOperation ao = Application.LoadLevelAsync(m_strCurrentSceneName);

        // 씬 로딩 시 로딩 Scene 위치 조정.
        if ( SingletonTemplate<LoadingInstance>.Instance != null )
            SingletonTemplate<LoadingInstance>.Instance.ApplyPosition();

        // For the main UI scene, the scene load fills only the first half of the bar.
        bool bMatch = m_strCurrentSceneName.Equals(SceneManager.UI_MAIN_SCENE);

        while (ao.isDone == false)
        {
            if (m_nTotalTaskCount > 0)
            {
                // The scene's progress is scaled to its share of all tasks. For example, 0.9 with
                // 3 tasks gives 0.3, shown as 30%, or 15% for the main UI scene.
                float fProgress = ao.progress / m_nTotalTaskCount;

                if (bMatch)
                    fProgress = fProgress * 0.5f;

                int nPercentage = Mathf.RoundToInt(fProgress * 100);
                SingletonTemplate<LoadingInstance>.Instance.SetProgress(nPercentage);
            }

            // Yields once per frame until Unity reports the scene as loaded.
            yield return true;
        }

        // The finished scene load counts as one task. With a total of 1, this call alone starts
        // LastTaskCompleted.
        TaskCompleted();

        sAudioManager.getInstance().Init();

        // With more than one task, it waits here until the other tasks are reported through
        // TaskCompleted.
        if (m_nTotalTaskCount != 1)
        {
            yield return StartCoroutine( LoadLevelAsync2() );
        }

        IsLevelLoadCompleted = true;

        // The main UI scene stops at 50 because its bar is halved; every other scene finishes at
        // 100.
        if (bMatch)
        {
            SingletonTemplate<LoadingInstance>.Instance.SetProgress(50);
        }
        else
        {
            SingletonTemplate<LoadingInstance>.Instance.SetProgress(100);
        }

        yield break;
    }

    public IEnumerator LoadLevelAsync2()
    {
        while (m_nTotalTaskCount != m_nTaskCount)
        {
            // The percentage is the completed fraction. For example, 2 of 4 gives 0.5, shown as
            // 50%. It is clamped so the bar never passes 100.
            float progress = m_nTaskCount * 100f / (m_nTotalTaskCount * 100f);
            if (progress > 1.0f)
                progress = 1.0f;

            var percentage = Mathf.Min(Mathf.RoundToInt(progress * 100), 100);

            SingletonTemplate<LoadingInstance>.Instance.SetProgress(percentage);
            yield return null;
        }
    }

    #endregion

    // NextScene
    #region _____NextScene_____

    //서버 리셋용.. 
    public void RestartGame()
    {
        SingletonTemplate<LoginInstance>.Instance.m_bReLoginPacket = false;

        bool bRest = NetManager.Instance.reset();

        // Persistent objects are terminated first, before the individual singletons below are
        // destroyed or reset.
        SingletonTemplate<DontDestroyInstance>.Instance.Terminate();

        if (SingletonTemplate<ChatNetworkInstance>.Instance != null)
            SingletonTemplate<ChatNetworkInstance>.Instance.ForRestart();

        if (null != TutorialManager.Instance)
            Destroy(TutorialManager.Instance.gameObject);

        if (null != GameTooltip.mInstance)
            Destroy(GameTooltip.mInstance.gameObject);

        if (null != UI_Manager.Instance)
            UI_Manager.Instance.DestroyAtlasList();

        if (null != SingletonTemplate<GlobalGameObject>.Instance)
            SingletonTemplate<GlobalGameObject>.Instance.RestartGameObject();

        // Clearing the static instance makes the collection book singleton get rebuilt after the
        // restart.
        if (null != CollectionBookManager.getInstance())
            CollectionBookManager.m_pInstance = null;

        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();

        // SDK 초기화 여부
        SDKManager.m_bRestart = true;

        RemoteFile.reset();

        // SQLite Reset
        SQLiteManager.getInstance.Close();

        AssetBundleManager.Instance.m_bFromIntroScene = false;

        // Live builds drop the cached "Sprite_Table" atlas entry, if present, so it is loaded
        // again.
        if (Settings.BUILD_VER_TYPE == AssetBundleManager.eBUILD_VER_TYPE.EB_VER_LIVE)
        {
            if (UI_Manager.m_dicAtlasObjList.ContainsKey("Sprite_Table"))
            {
                bool bSuccess = UI_Manager.m_dicAtlasObjList.Remove("Sprite_Table");
            }
        }
        GlobalVariables.g_eOpenUIType = eUI_InstanceType.EUI_NONE;

        // Scene loading happens in a coroutine so the lobby world can be destroyed a frame later.
        StartCoroutine(CoLoadLevelCI());
    }

    private IEnumerator CoLoadLevelCI()
    {
        // The lobby world is captured before the scene change so it can be destroyed at the end of
        // the frame.
        UIMainLobbyWorld instance = UIMainLobbyWorld.getInstance();
        Application.LoadLevel("IntroScene");

        yield return new WaitForEndOfFrame();

        if (instance)
            Destroy(instance.gameObject);
    }

    #endregion


    //
    #region _____ETC_____

    private void HiddenHUDFrameRate()
    {
        Settings.ENABLE_DP_FPS = false;
    }
    public bool IsForceMoveUI()
    {
        // Returns true if any auto-open flag is set, and false for an all-false or empty array.
        for (int i = 0; i < InGameLoader.AUTO_OPEN_UI.Length; ++i)
        {
            if (InGameLoader.AUTO_OPEN_UI[i])
                return true;
        }
        return false;
    }
    #endregion
}
