// The host: does the Unity engine's part for 003_DraveLio on this machine. It sets the engine stand-in's folders,
// builds each scene the game loads from the game's own components (scenes are not part of the code), starts the
// CDN, game API and chat stand-ins, points Settings at them, loads IntroScene and steps frames, pressing the buttons a
// player would press (terms, title touch, download, start, channel) once each through the game's own handlers.
// Each argument names a tour that goes on from the lobby as a player would (a method Tour<Name> in host/Tour.*.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Servers;
using UnityEngine;

public static partial class Program
{
    const int MaxFrames = 30 * 180;
    static readonly HashSet<string> s_pressed = new HashSet<string>();
    /// <summary>The chat stand-in the game signs in to from the lobby.</summary>
    public static ChatServer Chat;

    static int Main(string[] args)
    {
        string repo = FindRepo();
        SetUp(Path.Combine(repo, "003_DraveLio", "data"), Path.Combine(Path.GetTempPath(), "dravelio-host"));
        try
        {
            return Drive() && args.All(RunTour) ? 0 : 1;
        }
        finally
        {
            StopServers();
        }
    }

    /// <summary>
    /// The device and its servers: a fresh data folder (run) with the app's streaming assets installed, Resources
    /// from the shipped data, the CDN serving the game database built from game.sql, the game API, Settings
    /// pointing at both, and the scenes and prefabs registered.
    /// </summary>
    public static void SetUp(string data, string run)
    {
        if (Directory.Exists(run)) Directory.Delete(run, true);
        s_pressed.Clear();

        EngineLoop.DataFolder = run;
        EngineLoop.ResourcesFolder = Path.Combine(data, "Resources");
        CopyFolder(Path.Combine(data, "StreamingAssets"), Application.streamingAssetsPath);
        // The CDN's folder: the game database built from game.sql, downloaded by the game's patch check.
        string cdn = Path.Combine(run, "cdn");
        MakeDatabase(Path.Combine(data, "game.sql"), Path.Combine(cdn, "BugRaid.sqlite"));

        JavaSide.Platform.RegisterAll();
        GameApiServer.Start();
        CdnServer.GameServerUrl = GameApiServer.Url;
        CdnServer.Start(cdn);
        Settings.CDN_URL = CdnServer.Url;
        Settings.GAME_SERVER_URL = GameApiServer.Url;
        Settings.FENRETO_API_URL = GameApiServer.Url;
        Chat = new ChatServer();
        Chat.Start();
        ChatNetworkInstance.CHAT_SERVER_ADDRESS = "127.0.0.1";
        ChatNetworkInstance.PORT = Chat.Port;

        RegisterScenes();
    }

    public static void StopServers()
    {
        CdnServer.Stop();
        GameApiServer.Stop();
        if (Chat != null) Chat.Stop();
    }

    /// <summary>Loads IntroScene and steps frames until the lobby has run a while; presses each player button once.</summary>
    public static bool Drive()
    {
        Application.LoadLevel("IntroScene");
        string scene = null;
        int lobbyFrames = 0, notified = -1;
        // The lobby runs 90 frames, and on until the chat's notification is shown (150 frames at most).
        for (int frame = 0; frame < MaxFrames && (lobbyFrames < 90 || (notified >= 0 && frame - notified < 150 && ChatManager.Instance.m_listContent.Count == 0)); frame++)
        {
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                Console.WriteLine("[host] frame {0}: scene {1}", frame, scene);
            }
            if (scene == "2_MainGame" || scene == DefineBase.EXLOAD_MAIN) lobbyFrames++;
            if (!s_pressed.Contains("chat") && Chat.User(GlobalVariables.g_strAccountID) != null)
            {
                s_pressed.Add("chat");
                notified = frame;
                Console.WriteLine("[host] frame {0}: signed in to the chat as {1}; the chat stand-in sends a notification", frame, GlobalVariables.g_strAccountID);
                Chat.Notify("Welcome to the chat stand-in");
            }

            PressButtons();
            EngineLoop.Step();
        }

        Console.WriteLine("[host] CDN requests: " + string.Join(", ", CdnServer.Log));
        Console.WriteLine("[host] game API requests: " + string.Join(", ", GameApiServer.Log));
        Console.WriteLine("[host] chat requests (user: message id): " + string.Join(", ", Chat.LogSnapshot()));
        foreach (string message in ChatManager.Instance.m_listContent)
            Console.WriteLine("[host] chat message: " + message);
        AccountBase account = LoginInstance.GetRecentAccount();
        if (account != null)
            Console.WriteLine("[host] signed in: {0} (user {1}), level {2}, gold {3}, cash {4}", account.nickName, account.userSeq, account.level, account.gold, account.cash);
        Console.WriteLine(lobbyFrames > 0 ? "[host] reached the lobby" : "[host] stopped in scene " + scene);
        return lobbyFrames > 0;
    }

    /// <summary>Runs the tour a command-line argument names (Tour + its name, first letter raised), after the lobby.</summary>
    public static bool RunTour(string name)
    {
        MethodInfo tour = typeof(Program).GetMethod("Tour" + char.ToUpperInvariant(name[0]) + name.Substring(1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (tour == null) { Console.WriteLine("[host] no tour " + name); return false; }
        Console.WriteLine("[host] tour " + name);
        bool done = (bool)tour.Invoke(null, null);
        Console.WriteLine("[host] tour {0}: {1}", name, done ? "done" : "FAILED");
        return done;
    }

    /// <summary>What a player presses on the way to the lobby, each once it is shown (call once a frame).</summary>
    public static void PressButtons()
    {
        Press("BtnAgree", "terms: agree");
        Touch("TitleUI", "title: touch the screen");
        Press("BtnDownloadConfirm", "patch: download the files");
        Press("BtnStart", "account: start");
        Press("BtnChannel", "channel: sign in with the platform account");
    }

    /// <summary>Clicks a button once it is shown (the NGUI click runs its onClick list), once per run.</summary>
    static void Press(string button, string what)
    {
        GameObject go = GameObject.Find(button);
        if (go == null || s_pressed.Contains(button)) return;
        s_pressed.Add(button);
        Console.WriteLine("[host] press: " + what);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A touch of the screen for one frame once the object is shown.</summary>
    static void Touch(string shown, string what)
    {
        if (s_pressed.Contains(shown)) { Input.SetKey(KeyCode.Mouse0, false); return; }
        if (GameObject.Find(shown) == null) return;
        s_pressed.Add(shown);
        Console.WriteLine("[host] " + what);
        Input.SetKey(KeyCode.Mouse0, true);
    }

    // ---- scenes: the root objects each scene holds, with the game's own components ------------------------------
    static void RegisterScenes()
    {
        EngineLoop.RegisterScene(0, "IntroScene", BuildIntro);
        EngineLoop.RegisterScene(1, "SceneInit", BuildLogin);
        EngineLoop.RegisterScene(2, "Scene_Intro_2016", BuildCdnDownload);
        EngineLoop.RegisterScene(3, "03_Login", BuildLoginWithTutorial);
        EngineLoop.RegisterScene(4, "2_MainGame", BuildLobby);
        if (DefineBase.EXLOAD_MAIN != "2_MainGame") EngineLoop.RegisterScene(5, DefineBase.EXLOAD_MAIN, BuildLobby);
        EngineLoop.RegisterScene(6, Common.Define.INGAME_SCENE_NAME, BuildInGame);
        EngineLoop.RegisterResourceRule(BuildComponentPrefab);
        EngineLoop.RegisterResource("Prefabs/UI/title/PF_UIClauseInfo", BuildClausePrefab);
        EngineLoop.RegisterResource("UIMainLobby", BuildLobbyPrefab);
        RegisterLobbyPrefabs();
        RegisterShopPrefabs();
        RegisterHeroPrefabs();
        RegisterModePrefabs();
        RegisterBattlePrefabs();
        EngineLoop.RegisterResource("Prefabs/Audio/AudioManager", BuildAudioPrefab);
        EngineLoop.RegisterResource("UIPopup_Local", BuildPopupLocalPrefab);
        foreach (string hero in new[] { "Knight", "Rogue", "Archer", "Wizard", "Priest" })
            EngineLoop.RegisterResource("Global_data/CHARACTER/Hero_" + hero, () => BuildHeroModelPrefab("Hero_" + hero));
    }

    static void BuildIntro()
    {
        AddLoadingUI();
        GameObject uiRoot = new GameObject(Define.UI_ROOT);
        GameObject cam = Child(uiRoot, "FMCamera");
        cam.AddComponent<Camera>();
        GameObject title = Child(uiRoot, "TitleUI");
        title.SetActive(false);
        GameObject intro = Inactive("IntroMovie");
        PlayFenretoIntroMovie movie = intro.AddComponent<PlayFenretoIntroMovie>();
        movie.m_gObjPlane = Child(intro, "Plane");
        movie.m_gObjCam = cam;
        movie.m_gObjTitleUI = title;
        movie.m_lblVersion = Child(title, "Version").AddComponent<UILabel>();
        intro.SetActive(true);
    }

    static UnityEngine.Object BuildClausePrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("PF_UIClauseInfo");
        UIClauseInfo clause = prefab.AddComponent<UIClauseInfo>();
        Button(AssetChild(prefab, "BtnAgree"), clause, "OnAgree");
        return prefab;
    }

    /// <summary>The audio manager prefab: its BGM source and the holder of the effect sources.</summary>
    static UnityEngine.Object BuildAudioPrefab()
    {
        GameObject prefab = Prefab<sAudioManager>("AudioManager");
        AssetChild(prefab, "BGM").AddComponent<AudioSource>();
        AssetChild(prefab, "Effect");
        return prefab;
    }

    /// <summary>UI_Manager's local popups (EUI_POPUP_LOCAL): the default and emergency popups with their labels and buttons.</summary>
    static UnityEngine.Object BuildPopupLocalPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIPopup_Local");
        Wire(prefab.AddComponent<UIPopup_Local>(), 3, true);
        return prefab;
    }

    /// <summary>A hero's model (the hero table's resource_char): its pick-up collider and its Animation with the idle and attack clips the lobby plays.</summary>
    static UnityEngine.Object BuildHeroModelPrefab(string name)
    {
        GameObject prefab = EngineLoop.MakeAsset(name);
        prefab.AddComponent<SphereCollider>();
        AssetChild(prefab, "Rotation_root");   // the battle's health bar node
        Animation animation = prefab.AddComponent<Animation>();
        foreach (eANIMATIONCLIP clip in new[] { eANIMATIONCLIP.Idle_001, eANIMATIONCLIP.Attack_001 })
        {
            AnimationClip idle = new AnimationClip();
            idle.name = clip.ToString();
            animation.AddClip(idle, idle.name);
        }
        return prefab;
    }

    /// <summary>SceneInit and 03_Login: LoginScript with the login UI it and LoginInstance look up by name.</summary>
    static void BuildLogin()
    {
        AddLoadingUI();
        GameObject root = Inactive("Login");
        LoginScript login = root.AddComponent<LoginScript>();
        login.m_lblLoadDataName = Child(root, "LoadDataName").AddComponent<UILabel>();
        login.m_lblVersion = Child(root, "Version").AddComponent<UILabel>();
        login.m_gObjCopyRignt = Child(root, "CopyRight");
        login.m_gObjTouchTheScreen = Child(root, "TouchTheScreen");
        login.m_texTitleBI = Child(root, "TitleBI").AddComponent<UITexture>();

        GameObject loginUI = Inactive("LoginUI");
        LoginInstance instance = loginUI.AddComponent<LoginInstance>();
        GameObject ctrl = Child(loginUI, "CTRL");
        UIAccountInfo account = ctrl.AddComponent<UIAccountInfo>();
        account.m_lblAccountID = Child(ctrl, "AccountID").AddComponent<UILabel>();
        account.m_gObjStart = Button(Child(ctrl, "BtnStart"), instance, "OpenLoginUI");
        account.m_gObjStart.SetActive(false);
        GameObject channel = Child(Child(loginUI, "POPUP"), "SelectChannel");
        channel.SetActive(false);
        UISelectChannel select = channel.AddComponent<UISelectChannel>();
        select.m_gObjChannelList = Child(channel, "ChannelList");
        Button(Child(select.m_gObjChannelList, "BtnChannel"), instance, "OnSessionStart");
        select.m_cLoginPopup = AddDownloadPopup();

        root.SetActive(true);
        loginUI.SetActive(true);
    }

    /// <summary>03_Login: the login scene, with the tutorial manager the game keeps from here on (DontDestroyOnLoad).</summary>
    static void BuildLoginWithTutorial()
    {
        BuildLogin();
        GameObject root = Inactive("TutorialManager");
        TutorialManager manager = root.AddComponent<TutorialManager>();
        Wire(manager, 4);
        // A touch step's indicator sorts its own panel.
        manager.m_cTutorial.m_cOutGameTutorial.m_cIndicator.gameObject.AddComponent<UIPanel>();
        root.SetActive(true);
    }

    /// <summary>Scene_Intro_2016: the CDN download driver with its progress bar and download prompt.</summary>
    static void BuildCdnDownload()
    {
        AddLoadingUI();
        AddDownloadPopup();
        GameObject root = Inactive("CDNDownload");
        root.AddComponent<CDNDownloadScript>();
        root.SetActive(true);
    }

    /// <summary>The scene's loading screen: LoadingInstance with its UILoading and each loading kind's widgets.</summary>
    static void AddLoadingUI()
    {
        GameObject root = Inactive("Loading");
        root.AddComponent<LoadingInstance>().m_cLoading = Wired<UILoading>(Child(root, "UILoading"), 3);
        root.SetActive(true);
    }

    /// <summary>"AttachPanel" with the download prompt (LoginPopup) and the CDN progress bar, as the patch check looks them up.</summary>
    static LoginPopup AddDownloadPopup()
    {
        GameObject panel = Inactive("AttachPanel");
        GameObject holder = Child(panel, "LoginPopup");
        LoginPopup popup = holder.AddComponent<LoginPopup>();
        popup.m_gObjUI = Child(holder, "DownloadPopup");
        popup.m_gObjUI.SetActive(false);
        popup.m_lblText = Child(popup.m_gObjUI, "Text").AddComponent<UILabel>();
        popup.m_lblConfirm = Child(popup.m_gObjUI, "ConfirmLabel").AddComponent<UILabel>();
        popup.m_lblCancel = Child(popup.m_gObjUI, "CancelLabel").AddComponent<UILabel>();
        popup.m_gObjWifi = Child(popup.m_gObjUI, "Wifi");
        Button(Child(popup.m_gObjUI, "BtnDownloadConfirm"), popup, "OnClickConfirm");
        popup.m_gObjCancelBtn = Button(Child(popup.m_gObjUI, "BtnDownloadCancel"), popup, "OnClickCancel");
        CDN_Progress progress = Child(panel, "CDN_Progress").AddComponent<CDN_Progress>();
        progress.m_sprGauge = Child(progress.gameObject, "Gauge").AddComponent<UISprite>();
        progress.m_lblFileName = Child(progress.gameObject, "FileName").AddComponent<UILabel>();
        progress.m_lblCount = Child(progress.gameObject, "Count").AddComponent<UILabel>();
        panel.SetActive(true);
        return popup;
    }

    /// <summary>The lobby: the UI manager under the UI root; it opens the main lobby screen (UIMainLobby, from its
    /// prefab), which instantiates the lobby world (Contents_Main_Lobby) itself.</summary>
    static void BuildLobby()
    {
        AddLoadingUI();
        GameObject uiRoot = new GameObject(Define.UI_ROOT);
        GameObject manager = Inactive("UI_Manager");
        manager.transform.parent = uiRoot.transform;
        Wire(manager.AddComponent<UI_Manager>(), 2);
        manager.SetActive(true);
    }

    /// <summary>UI_Manager's main lobby screen (EUI_MAIN_LOBBY): UIMainLobby with its widgets and the hero icon template.</summary>
    static UnityEngine.Object BuildLobbyPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIMainLobby");
        UIMainLobby lobby = prefab.AddComponent<UIMainLobby>();
        lobby.m_gObjHeroIcon = AssetChild(prefab, "HeroIcon");
        AssetChild(lobby.m_gObjHeroIcon, "Sprite_HeroIcon").AddComponent<UISprite>();
        AssetChild(lobby.m_gObjHeroIcon, "Texture_SelectCheck").AddComponent<UISprite>();
        Wire(lobby, 2, true);
        AssetChild(lobby.m_cAttendanceUI.gameObject, "texBlock").AddComponent<UITexture>();
        BuildAttendanceParts(lobby.m_cAttendanceUI);
        // The event shop's three menu buttons, each with its icon and label.
        lobby.m_cEventShopMenus.m_cEventMenuBtnList.Clear();
        for (int i = 0; i < 3; i++)
        {
            GameObject button = AssetChild(lobby.m_cEventShopMenus.gameObject, "EventMenuBtn" + i);
            AssetChild(AssetChild(button, "Icon_Panel"), "Sp_Icon").AddComponent<UISprite>();
            AssetChild(button, "Label_BG").AddComponent<UILabel>();
            lobby.m_cEventShopMenus.m_cEventMenuBtnList.Add(button.AddComponent<UIOneButtonInstance>());
        }
        return prefab;
    }

    static UnityEngine.Object BuildLobbyWorldPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("Contents_Main_Lobby");
        UIMainLobbyWorld world = prefab.AddComponent<UIMainLobbyWorld>();
        world.m_cCharMove = AssetChild(prefab, "CharMove").AddComponent<UICharcterMove_InLobby>();
        world.m_Camera = AssetChild(prefab, "Camera").AddComponent<Camera>();
        world.m_tmGrid = AssetChild(prefab, "Grid").transform;
        world.m_cCharMove.m_cGrid = world.m_tmGrid.gameObject.AddComponent<Grid>();
        // The lobby's walk points (the grid's children, 1 apart so neighbours link).
        for (int i = 0; i < 8; i++)
            AssetChild(world.m_tmGrid.gameObject, "WALK#" + i).transform.localPosition = new Vector3(i - 4, 0, 0);
        Wire(world.m_cCharMove, 1, true);
        world.m_transScrollview = AssetChild(prefab, "ScrollView").transform;
        world.m_transScrollview.gameObject.AddComponent<UIPanel>();
        world.m_transScrollview.gameObject.AddComponent<UIScrollView>();
        world.m_TransBuilding = AssetChild(prefab, "Building").transform;
        world.m_objBuildingName = AssetChild(prefab, "BuildingName");
        world.m_ScarecrowArrow = AssetChild(prefab, "ScarecrowArrow");
        world.m_gObjMisteryCircleArrow = AssetChild(prefab, "MisteryCircleArrow");
        return prefab;
    }

    /// <summary>InGameMainScene: InGameStarter with a layout per mode, and the mode's InGameMain under Define.InGameMain.</summary>
    static void BuildInGame()
    {
        AddLoadingUI();
        GameObject main = Inactive(Define.InGameMain);
        switch (GlobalVariables.g_eGameMode)
        {
            case eGAMEMODE.WEEK_RAID: main.AddComponent<InGameMainWeekRaid>(); break;
            case eGAMEMODE.ORDEAL_SEA: main.AddComponent<InGameMainOrdealSea>(); break;
            case eGAMEMODE.WORLD_BOSS: main.AddComponent<InGameMainWorldBoss>(); break;
            case eGAMEMODE.INFINITY_TOWER: main.AddComponent<InGameMainInfinityTower>(); break;
            case eGAMEMODE.BATTLE_STORY: main.AddComponent<BattleStory>(); break;
            case eGAMEMODE.DEFENCE: main.AddComponent<InGameMainDefense>(); break;
            default: main.AddComponent<InGameMain>(); break;
        }
        GameObject root = Inactive("InGameStarter");
        InGameStarter starter = root.AddComponent<InGameStarter>();
        starter.m_gObjGameTypes = Enumerable.Range(0, 7).Select(i => Child(root, "GameType" + i)).ToArray();
        AddInGameObjects(main.GetComponent<InGameMainBase>());
        main.SetActive(true);
        root.SetActive(true);
    }

    // ---- helpers -----------------------------------------------------------------------------------------------
    /// <summary>
    /// The rule for the prefabs the game names after one of its components (a screen prefab is named after its
    /// script): an asset holding that component, its inspector fields filled as the prefab's serialized data would
    /// fill them. Any other name: null (the engine's blank placeholder).
    /// </summary>
    static UnityEngine.Object BuildComponentPrefab(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        Type type = name.Length == 0 ? null : typeof(UIBaseInstance).Assembly.GetType(name);
        if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type) || type.IsAbstract) return null;
        GameObject prefab = EngineLoop.MakeAsset(name);
        Wire(prefab.AddComponent(type), COMPONENT_PREFAB_DEPTH, true, true);
        return prefab;
    }

    /// <summary>How deep the component rule fills a prefab's fields (past it, the leaves).</summary>
    public const int COMPONENT_PREFAB_DEPTH = 6;

    /// <summary>A prefab holding one of the game's components (the project's Resources prefabs the code loads).</summary>
    static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject prefab = EngineLoop.MakeAsset(name);
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>A scene root built inactive, so its fields are set before Awake (as a scene's are).</summary>
    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject AssetChild(GameObject parent, string name)
    {
        GameObject go = EngineLoop.MakeAsset(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A component with its inspector fields filled as a prefab's are: each unset public (or [SerializeField])
    /// GameObject, Transform, GameObject[] or component field gets a child object of its name (with that component,
    /// its own fields filled in turn, to the depth). Build under an inactive root, so Awake sees the filled fields.
    /// </summary>
    static T Wired<T>(GameObject go, int depth) where T : Component
    {
        T c = go.AddComponent<T>();
        Wire(c, depth);
        return c;
    }

    /// <summary>Elements a wired array or list of components or objects gets (a prefab's lists hold a few).</summary>
    public const int WIRED_ELEMENTS = 3;

    /// <summary>
    /// Fills the component's (or a record's, its objects under holder) unset inspector fields to the depth (at depth 0
    /// the leaves: objects and the engine's and NGUI's components): GameObject, Transform, component and record fields,
    /// and (arrays or lists of those) WIRED_ELEMENTS children each; [HideInInspector] fields too when hidden is set.
    /// </summary>
    static void Wire(object c, int depth, bool asset = false, bool hidden = false, GameObject holder = null)
    {
        if (depth < 0) return;
        holder = holder ?? ((Component)c).gameObject;
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || (!hidden && f.IsDefined(typeof(HideInInspector))) || f.IsInitOnly) continue;
                object value = f.GetValue(c);
                if (value is UnityEngine.Object ? (UnityEngine.Object)value : value != null && !(value is System.Collections.ICollection)) continue;
                Type ft = f.FieldType;
                Type element = ft.IsArray ? ft.GetElementType()
                    : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                if (element != null)
                {
                    if (value != null && ((System.Collections.ICollection)value).Count > 0) continue;
                    object[] items = Enumerable.Range(0, WIRED_ELEMENTS).Select(i => Filled(holder, element, f.Name + i, depth, asset, hidden)).ToArray();
                    if (items[0] == null) continue;
                    System.Collections.IList list = ft.IsArray ? Array.CreateInstance(element, items.Length) : (System.Collections.IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < items.Length; i++)
                        if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
                    f.SetValue(c, list);
                }
                else
                {
                    object filled = Filled(holder, ft, f.Name, depth, asset, hidden);
                    if (filled != null) f.SetValue(c, filled);
                }
            }
    }

    /// <summary>The component a game component finds on its own object (GetComponent as it wakes): a wired object holding the one holds the other.</summary>
    static readonly Dictionary<Type, Type> s_companions = new Dictionary<Type, Type> { { typeof(UIDynamicWidget), typeof(UILabel) }, { typeof(UIItemSlot), typeof(BoxCollider) } };

    /// <summary>A child of the holder named after the field, as the field's type asks, or the enclosing object of that type (null: not a type Wire fills).</summary>
    static object Filled(GameObject holder, Type type, string name, int depth, bool asset, bool hidden)
    {
        // A [Serializable] class of the game holding objects (a prefab's nested record): an instance, its objects under a child.
        bool record = type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
            && type.GetFields().Any(f => f.FieldType == typeof(GameObject) || f.FieldType == typeof(GameObject[]));
        if (type != typeof(GameObject) && !record && !(typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)) return null;
        // Past the depth only the leaves (objects, the engine's and NGUI's components); a field of the game's type an
        // enclosing object holds points back to it (a prefab's back-reference to its owner).
        bool game = type.Assembly == typeof(UIBaseInstance).Assembly;
        if (depth == 0 && game) return null;
        for (Transform t = holder.transform.parent; t != null && game && !record; t = t.parent)
            if (t.gameObject.GetComponent(type) != null) return t.gameObject.GetComponent(type);
        GameObject go = asset ? AssetChild(holder, name) : Child(holder, name);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        if (record)
        {
            object instance = Activator.CreateInstance(type);
            Wire(instance, depth - 1, asset, hidden, go);
            return instance;
        }
        Component sub = go.AddComponent(type);
        Type companion;
        if (s_companions.TryGetValue(type, out companion)) go.AddComponent(companion);
        Wire(sub, depth - 1, asset, hidden);
        return sub;
    }

    /// <summary>An NGUI button whose click calls the handler on the target.</summary>
    static GameObject Button(GameObject go, MonoBehaviour target, string handler)
    {
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, handler));
        return go;
    }

    static string FindRepo()
    {
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
        throw new DirectoryNotFoundException("Game.csproj not found above " + AppContext.BaseDirectory);
    }

    static void CopyFolder(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    static void MakeDatabase(string sqlFile, string dbFile)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(dbFile));
        using (SqliteConnection c = new SqliteConnection("Data Source=" + dbFile))
        {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            cmd.CommandText = File.ReadAllText(sqlFile);
            cmd.ExecuteNonQuery();
        }
        SqliteConnection.ClearAllPools();
    }
}
