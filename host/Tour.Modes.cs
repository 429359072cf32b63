// The host's tour "modes": guild, options, friends, arena, world boss, ordeal sea, infinity tower, week raid and
// defence screens opened from the lobby through the game's own handlers, and each one's action run once.
using System;
using System.Linq;
using Servers;
using UnityEngine;

public static partial class Program
{
    /// <summary>The mode screens' prefabs (registered at start: the lobby tour opens some of these screens too).</summary>
    static void RegisterModePrefabs()
    {
        EngineLoop.RegisterResource("UIGuild_Main", BuildGuildPrefab);
        EngineLoop.RegisterResource("UIOption_Pop", BuildOptionPrefab);
        EngineLoop.RegisterResource("UIArena", BuildArenaPrefab);
        EngineLoop.RegisterResource("UI_WORLD_BOSS_WORLDMAP", BuildWorldBossMapPrefab);
        // The world boss battle's damage ranking: a player's hero slot.
        EngineLoop.RegisterResource("Prefabs/InGame/WorldBossDamage/UIWorldBossDamageHeroSlot", () => ComponentPrefab<UIBasicHeroSlot>(s => { }));
        EngineLoop.RegisterResource("UITeamManage", BuildModesTeamPrefab);
        EngineLoop.RegisterResource("UI_DEFENCE_MODE", () => BuildComponentPrefab("UIDefenceMode"));
        EngineLoop.RegisterResource("UI_RAID", BuildRaidPrefab);
        // The ordeal sea's world (its map wired in): each map block shows its sea on its own renderer; the port template.
        EngineLoop.RegisterResource("UIOrdealSeaWorldUI", () =>
        {
            GameObject prefab = (GameObject)BuildComponentPrefab("UIOrdealSeaWorldUI");
            foreach (OrdealSeaMapBlock block in prefab.GetComponentsInChildren<OrdealSeaMapBlock>(true)) block.gameObject.AddComponent<MeshRenderer>();
            Template<UIOrdealSeaStageSlot>(prefab.GetComponent<UIOrdealSeaWorldUI>().m_cOrdealSeaWorldMap.m_gObjOriStageSlot);
            return prefab;
        });
        // The searching popup (matching, room search) reads its own panel in Awake.
        EngineLoop.RegisterResource("UIPopup_Searching", () => ComponentPrefab<UIPopup_Searching>(p => p.gameObject.AddComponent<UIPanel>()));
    }

    static bool TourModes()
    {
        // The arena's match runs last: the in-game scene it loads is not left again here.
        bool done = Job("guild", Guild) & Job("options", l => Options()) & Job("friends", l => Friends()) & Job("week raid", Raid);
        // The tower's floors come from a table whose name is a hidden string (none is decoded): its screen opens and
        // stops at the first floor row, a known stop (README) that does not fail the tour.
        Job("infinity tower", Tower);
        return done & Job("ordeal sea", Sea) & Job("world boss", WorldBoss) & Job("defence", Defence) & Job("arena", Arena);
    }

    /// <summary>
    /// Runs one job from the lobby (back from a battle as its end does: the lobby scene loaded again);
    /// true when it threw nothing and no frame swallowed an exception.
    /// </summary>
    static bool Job(string what, Func<UIMainLobby, bool> job)
    {
        ToLobby();
        EngineLoop.RunFrames(30);
        EngineLoop.LastException = null;
        bool done = job(UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY)) && EngineLoop.LastException == null;
        if (EngineLoop.LastException != null) Console.WriteLine("[host] modes {0}: {1}", what, EngineLoop.LastException);
        Console.WriteLine("[host] modes {0}: {1}", what, done ? "done" : "FAILED");
        return done;
    }

    /// <summary>The lobby (back from a battle as its end does: the lobby scene loaded again), its main view open.</summary>
    static void ToLobby()
    {
        if (Application.loadedLevelName != DefineBase.EXLOAD_MAIN)
        {
            SingletonTemplate<SceneManager>.Instance.LoadLevel(DefineBase.EXLOAD_MAIN);
            EngineLoop.RunUntil(() => Application.loadedLevelName == DefineBase.EXLOAD_MAIN && UI_Manager.Instance != null && UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_MAIN_LOBBY) != null, 600);
            EngineLoop.RunFrames(30);
            // The battle was left unfinished (the battles are not this tour's): its state ends with it.
            GlobalVariables.g_eInGameState = eINGAMESTATS.NONE;
        }
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
    }

    /// <summary>The default popup shown now, if any.</summary>
    static UIPopup_Default ShownPopup()
    {
        return UnityEngine.Object.FindObjectsOfType<UIPopup_Default>().FirstOrDefault(p => p.gameObject.activeInHierarchy);
    }

    /// <summary>The shown popup's title and message, as the popup's labels hold them.</summary>
    static string PopupShown()
    {
        UIPopup_Default popup = ShownPopup();
        return popup == null ? "no popup" : string.Format("popup \"{0}\" \"{1}\"", popup.m_lblTitle.text, popup.m_lblMessage.text);
    }

    // ---- guild ----------------------------------------------------------------------------------------------------
    /// <summary>The guild screen with the creation panel under the recommend lists (the view of an account without a guild).</summary>
    static UnityEngine.Object BuildGuildPrefab()
    {
        GameObject prefab = (GameObject)BuildComponentPrefab("UIGuild_Main");
        GameObject create = AssetChild(prefab.GetComponent<UIGuild_Main>().m_cGuild_Manage.m_cGuild_Recommend_Search.gameObject, "GuildCreate");
        create.SetActive(false);
        UIGuild_Create panel = create.AddComponent<UIGuild_Create>();
        panel.m_gObjOriMarkSlot = AssetChild(create, "MarkSlot");
        Wire(panel.m_gObjOriMarkSlot.AddComponent<UIGuild_Mark_Slot>(), 1, true);
        panel.m_gObjOriMarkSlot.SetActive(false);
        Wire(panel, 2, true);
        return prefab;
    }

    static bool Guild(UIMainLobby lobby)
    {
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.GUILD);
        UIGuild_Create create = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN).GetComponentsInChildren<UIGuild_Create>(true).Single();
        create.gameObject.SetActive(true);
        create.Init();
        AccountDetail account = UserInfo.getInstance().m_cAccountInfo;
        int gold = account.gold;

        create.SendMessage("OnCreateGuild", create.gameObject);
        Console.WriteLine("[host] guild: create with no name -> " + PopupShown());
        UI_Manager.Instance.ClosePopup();

        // A poorer player: the account as the client holds it with 10 gold.
        account.gold = 10;
        create.SendMessage("OnCreateGuild", create.gameObject);
        Console.WriteLine("[host] guild: create with 10 gold -> " + PopupShown());
        UI_Manager.Instance.ClosePopup();
        account.gold = gold;

        create.m_cInput_GuildName.value = "TourGuild";
        create.SendMessage("OnSelectGuildMark", create.gameObject);
        create.GetComponentsInChildren<UIGuild_Mark_Slot>().First().SendMessage("OnClick");
        create.SendMessage("OnMarkSelect", create.gameObject);
        create.SendMessage("OnCreateGuild", create.gameObject);
        EngineLoop.RunUntil(() => account.gold != gold, 60);
        EngineLoop.RunFrames(2);
        GameApiServer.Account server = GameApiServer.Find(GlobalVariables.g_strAccountID);
        Console.WriteLine("[host] guild: created \"{0}\" -> {1}; gold {2} -> {3}, the account's guild {4}", GameApiServer.Families(server).GuildName, PopupShown(), gold, account.gold, server.GuildSeq);
        UI_Manager.Instance.ClosePopup();
        return account.gold == gold - GameApiServer.GuildCost && server.GuildSeq != 0;
    }

    // ---- options --------------------------------------------------------------------------------------------------
    /// <summary>The option popup: one toggle button a setting (eButtonEvent 1..4), each with its "Icon_TOGGLE" sprite, the icon the popup shows.</summary>
    static UnityEngine.Object BuildOptionPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIOption_Pop");
        UIOption_Pop option = prefab.AddComponent<UIOption_Pop>();
        option.m_sprNotiIcon = new UISprite[(int)UIOption_Pop.eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE];
        foreach (UIOption_Pop.eButtonEvent e in Enum.GetValues(typeof(UIOption_Pop.eButtonEvent)))
        {
            UIOneButtonInstance button = AssetChild(prefab, "Btn_" + e).AddComponent<UIOneButtonInstance>();
            button.m_nBtnIndex = (int)e;
            button.m_gObjEventTarget = prefab;
            button.m_strEvent = "OnOff";
            option.m_sprNotiIcon[(int)e - 1] = AssetChild(button.gameObject, "Icon_TOGGLE").AddComponent<UISprite>();
        }
        Wire(option, 2, true);
        return prefab;
    }

    static bool Options()
    {
        bool before = GlobalVariables.INGAME_SKILL_COOL_BAR;
        UI_Manager.Instance.OpenConfig(false);
        UIOption_Pop option = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cUIPopup_Option;
        GameObject button = option.transform.Find("Btn_" + UIOption_Pop.eButtonEvent.INGAME_SKILL_COOL_BAR).gameObject;
        button.SendMessage("OnClick");
        UI_Manager.Instance.ClosePopup();
        UI_Manager.Instance.OpenConfig(false);
        string icon = option.m_sprNotiIcon[(int)UIOption_Pop.eButtonEvent.INGAME_SKILL_COOL_BAR - 1].spriteName;
        Console.WriteLine("[host] options: skill cool bar {0} -> {1}, saved {2}, the reopened popup shows {3}", before, GlobalVariables.INGAME_SKILL_COOL_BAR,
            PlayerPrefs.GetInt(UIOption_Pop.eButtonEvent.INGAME_SKILL_COOL_BAR.ToString(), -1), icon);
        UI_Manager.Instance.ClosePopup();
        return GlobalVariables.INGAME_SKILL_COOL_BAR != before && icon == (before ? "Option_BTN_01" : "Option_BTN_02");
    }

    /// <summary>A list's template object with the component its users GetComponent, inspector fields filled; kept hidden as a template is.</summary>
    static T Template<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        Wire(c, 2, true, true);
        go.SetActive(false);
        return c;
    }

    /// <summary>The team screen (the heroes' builder) with the four formation slots the modes other than the raid fill (named with their number, their effect's tween beside it), the cost and join count labels in their groups.</summary>
    static GameObject BuildModesTeamPrefab()
    {
        GameObject prefab = BuildTeamManagePrefab();
        UITeamManage team = prefab.GetComponent<UITeamManage>();
        // The cost and join count labels each sit in their own group, which the modes show or hide.
        team.m_clblCostValue.transform.parent = AssetChild(prefab, "CostGroup").transform;
        team.m_lblJoinCount.transform.parent = AssetChild(prefab, "JoinCountGroup").transform;
        team.m_cFormationSlotList = Enumerable.Range(0, team.m_cFormationSlotList.Length).Select(i =>
        {
            UIFormation_Slot slot = AssetChild(team.m_gObjFormationSlotRoot, "Formation_Slot_" + i).AddComponent<UIFormation_Slot>();
            Wire(slot, 3, true, true);
            slot.m_sprEffect.gameObject.AddComponent<TweenScale>();
            return slot;
        }).ToArray();
        return prefab;
    }

    /// <summary>The team screen's battle button; true when the in-game scene loads in the mode asked.</summary>
    static bool Start(UITeamManage team, eGAMEMODE mode, string what)
    {
        team.OnBattle(team.gameObject);
        // A team smaller than the classes owned asks first: go on.
        UIPopup_Default ask = ShownPopup();
        if (ask != null) ask.OnClickButton(1);
        return Loads(mode, what);
    }

    /// <summary>
    /// True when the screen's start asks for the in-game scene in the mode and it loads. What the lobby's
    /// teardown and the battle then throw is theirs: this job's exceptions are those before the request.
    /// </summary>
    static bool Loads(eGAMEMODE mode, string what)
    {
        EngineLoop.RunUntil(() => GlobalVariables.g_eGameMode == mode, 600);
        Exception mine = EngineLoop.LastException;
        bool loaded = EngineLoop.RunUntil(() => Application.loadedLevelName == Common.Define.INGAME_SCENE_NAME, 600);
        // The battle's start steps run (the battle itself is the battle tour's).
        EngineLoop.RunUntil(() => GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY, 300);
        Console.WriteLine("[host] {0}: battle -> scene {1}, mode {2}, state {3}", what, Application.loadedLevelName, GlobalVariables.g_eGameMode, GlobalVariables.g_eInGameState);
        EngineLoop.LastException = mine;
        return loaded && GlobalVariables.g_eGameMode == mode;
    }

    // ---- friends --------------------------------------------------------------------------------------------------
    static bool Friends()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_FRIENDS);
        Console.WriteLine("[host] friends: the screen is " + UI_Manager.Instance.UI_CurInstanceType);
        return UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_FRIENDS;
    }

    // ---- arena ----------------------------------------------------------------------------------------------------
    /// <summary>The arena: the ranking rows wrapped in the scroll view's panel, the ranking slot, my hero slot and opponent slot templates with their components.</summary>
    static UnityEngine.Object BuildArenaPrefab()
    {
        GameObject prefab = (GameObject)BuildComponentPrefab("UIArena");
        UIArena arena = prefab.GetComponent<UIArena>();
        Template<ArenaRankingSlot>(arena.m_gObjrankSlotDummty);
        // The ranking rows wrap under the scrolled panel.
        arena.m_cUIScrollView.gameObject.AddComponent<UIPanel>();
        arena.m_cUIWrapContent.transform.parent = arena.m_cUIScrollView.transform;
        Template<ArenaHeroSlot>(arena.m_cUIArenaBattleReady.m_gObjMyHeroSlot);
        Template<ArenaOtherHeroSlot>(arena.m_cUIArenaBattleReady.m_gObjOtherHeroSlot);
        return prefab;
    }

    static bool Arena(UIMainLobby lobby)
    {
        GameApiServer.SignUp("arena-rival");
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.ARENA_FREE);
        lobby.modeSelect.OpenUIArenaRankingMatch();
        EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_ARENA, 60);
        UIArena arena = UI_Manager.Instance.GetUI_Script<UIArena>(eUI_InstanceType.EUI_ARENA);
        EngineLoop.RunFrames(30);
        Console.WriteLine("[host] arena: the screen is {0}; the ranking lists {1}", UI_Manager.Instance.UI_CurInstanceType,
            string.Join(", ", arena.GetComponentsInChildren<ArenaRankingSlot>(true).Where(x => x.m_lblName.text.Length > 0).Select(x => x.m_lblRank.text + " " + x.m_lblName.text + " " + x.m_lblScore.text).Distinct()));
        arena.SendMessage("OnBattleReady");
        EngineLoop.RunFrames(30);
        ArenaOtherHeroSlot rival = arena.GetComponentsInChildren<ArenaOtherHeroSlot>(true).First(x => x.m_lbUserName.text.Length > 0);
        Console.WriteLine("[host] arena: battle ready, opponent " + rival.m_lbUserName.text);
        rival.SendMessage("Challenge");
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] arena: challenge -> the screen is " + UI_Manager.Instance.UI_CurInstanceType);
        return Start(UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE), eGAMEMODE.PVP, "arena");
    }

    /// <summary>The lobby's challenge popup (its DEFENCE_MODE building) with one button per challenge content.</summary>
    static UIPopup_Challenge Challenge(UIMainLobby lobby)
    {
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.DEFENCE_MODE);
        return UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cPopup_ChallengeMode;
    }

    // ---- world boss -----------------------------------------------------------------------------------------------
    /// <summary>The world boss room server stand-in the game's TCPInstance is pointed at (started once).</summary>
    public static RoomServer WorldBossRoom;
    static int s_port;

    /// <summary>The world boss map: its boss slot template with the name label.</summary>
    static UnityEngine.Object BuildWorldBossMapPrefab()
    {
        GameObject prefab = (GameObject)BuildComponentPrefab("UIWorldBossWorldMap");
        UIWorldBossWorldMap map = prefab.GetComponent<UIWorldBossWorldMap>();
        AssetChild(map.m_gObjOriBossSlot, "Name").AddComponent<UILabel>();
        map.m_gObjOriBossSlot.SetActive(false);
        return prefab;
    }

    /// <summary>A request of a plain client of the room server, in the room's frame.</summary>
    static void RoomSend(System.Net.Sockets.TcpClient client, uint protocol, WireWriter body)
    {
        byte[] frame = RoomServer.Frame(protocol, body);
        client.GetStream().Write(frame, 0, frame.Length);
    }

    /// <summary>The next ack a plain client received (null when none is waiting): its protocol and body.</summary>
    static Tuple<uint, WireReader> RoomReceive(System.Net.Sockets.TcpClient client)
    {
        if (client.Available == 0) return null;
        Func<int, byte[]> read = n => { byte[] b = new byte[n]; for (int got = 0; got < n; ) got += client.GetStream().Read(b, got, n - got); return b; };
        byte[] header = read(9);
        return Tuple.Create(BitConverter.ToUInt32(header, 4), new WireReader(read((int)BitConverter.ToUInt32(header, 0))));
    }

    /// <summary>A second player, a plain client of the room server: joins the room and readies.</summary>
    static System.Net.Sockets.TcpClient JoinAndReady(long sequence, int roomNo)
    {
        System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", TCPInstance.USHORT_TCP_PORT);
        RoomSend(client, RoomServer.REQ_ROOM_JOIN, new WireWriter().Int(1, sequence).Int(2, 1).Int(3, 8).Int(4, roomNo));
        RoomSend(client, RoomServer.REQ_ROOM_READY, new WireWriter().Int(1, 1));
        return client;
    }

    static bool WorldBoss(UIMainLobby lobby)
    {
        if (WorldBossRoom == null)
        {
            WorldBossRoom = new RoomServer();
            s_port = WorldBossRoom.Start();
        }
        TCPInstance.STR_TCP_IP = "127.0.0.1";
        TCPInstance.USHORT_TCP_PORT = (ushort)s_port;
        Challenge(lobby).SendMessage("OnWorldBoss");
        UIWorldBossWorldMap map = UI_Manager.Instance.GetUI_Script<UIWorldBossWorldMap>(eUI_InstanceType.EUI_WORLD_BOSS_WORLDMAP);
        GameObject[] bosses = map.GetComponentsInChildren<UILabel>().Select(l => l.transform.parent.gameObject).ToArray();
        Console.WriteLine("[host] world boss: the map ({0}) shows {1}", UI_Manager.Instance.UI_CurInstanceType, string.Join(", ", bosses.Select(b => b.name + " " + b.GetComponentInChildren<UILabel>().text)));
        map.SendMessage("OnSelectBoss", bosses[0]);
        UIWorldBossJoinInfo join = UI_Manager.Instance.GetUI_Script<UIWorldBossJoinInfo>(eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO);
        Console.WriteLine("[host] world boss: picked {0} (element {1}) -> {2}", GlobalVariables.g_cWorldBossInfo.m_strName, GlobalVariables.g_cWorldBossInfo.m_eAttr, UI_Manager.Instance.UI_CurInstanceType);

        join.OnEnterRoom(join.gameObject);
        EngineLoop.RunUntil(() => ShownPopup() != null && ShownPopup().m_lblTitle.text.Length > 0, 300);
        Console.WriteLine("[host] world boss: enter a room when none is open -> " + PopupShown());
        UI_Manager.Instance.ClosePopup();

        // The room server knows the account (its heroes and what they wear, as the game API keeps them) and the picked boss's health.
        GameApiServer.Account me = GameApiServer.Find(GlobalVariables.g_strAccountID);
        WorldBossRoom.Players[me.UserSeq] = new RoomServer.RoomPlayer { Nickname = me.NickName, Level = me.Level, RepresentChar = me.RepresentChar,
            Chars = me.Heroes.Select(h => new System.Collections.Generic.KeyValuePair<int, int>(Convert.ToInt32(h["code"]), Convert.ToInt32(h["level"]))).ToList(),
            Items = me.Items.Where(i => Convert.ToInt32(i["characterCode"]) != 0).Select(i => new RoomServer.RoomItem { Sequence = Convert.ToInt64(i["sequence"]), Code = Convert.ToInt64(i["code"]), Type = Convert.ToInt32(i["type"]), CharacterCode = Convert.ToInt32(i["characterCode"]) }).ToList() };
        WorldBossRoom.BossHp = (long)GlobalVariables.g_cWorldBossInfo.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
        join.OnCreateRoom(join.gameObject);
        EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_WORLD_BOSS_ROOM, 300);
        TCPInstance tcp = TCPInstance.Instance;
        Console.WriteLine("[host] world boss: create -> {0}, room {1}, owner {2}", UI_Manager.Instance.UI_CurInstanceType, tcp.m_cRoomState.m_nRoomNo, tcp.m_cRoomState.m_bIsRoomOwner);

        const long Second = 900001;
        // A second player: a knight in the first sword and helm.
        WorldBossRoom.Players[Second] = new RoomServer.RoomPlayer { Nickname = "Second", RepresentChar = 1, Chars = { new System.Collections.Generic.KeyValuePair<int, int>(1, 1) },
            Items = WorldBossRoom.Players[me.UserSeq].Items.Select(i => new RoomServer.RoomItem { Sequence = i.Sequence, Code = i.Code, Type = i.Type, CharacterCode = 1 }).ToList() };
        using (System.Net.Sockets.TcpClient second = JoinAndReady(Second, tcp.m_cRoomState.m_nRoomNo))
        {
            EngineLoop.RunUntil(() => tcp.m_dicUserReady.ContainsKey(Second) && tcp.m_dicUserReady[Second], 300);
            Console.WriteLine("[host] world boss: a second player joins and readies -> members {0}, ready {1}", WorldBossRoom.RoomOf(Second).Members.Count, tcp.m_dicUserReady.ContainsKey(Second) && tcp.m_dicUserReady[Second]);
            UIWorldBossRoom room = UI_Manager.Instance.GetUI_Script<UIWorldBossRoom>(eUI_InstanceType.EUI_WORLD_BOSS_ROOM);
            room.OnStart(room.gameObject);
            return Loads(eGAMEMODE.WORLD_BOSS, "world boss") & PlayWorldBoss(second, Second);
        }
    }

    /// <summary>
    /// The world boss battle to its end: the second player's client loads (a strong player: its power), moves once and
    /// attacks the boss every second; prints the boss's hits with its health as the room reports it, the end and what
    /// the room received from each player. True when the battle ended.
    /// </summary>
    static bool PlayWorldBoss(System.Net.Sockets.TcpClient second, long sequence)
    {
        InGameMainWorldBoss main = (InGameMainWorldBoss)InGameLoader.m_cInGameMain;
        ObjectActor boss = main.NowEnemyList[0];
        Console.WriteLine("[host] world boss: allies {0}; boss {1} hp {2}/{3}", string.Join(", ", main.NowAllyList.Select(a => a.name + " hp " + a.healthPoint)), boss.m_cCharInfo.m_strName, boss.healthPoint, boss.fullHealthPoint);
        RoomSend(second, RoomServer.REQ_LOAD_FINISH, new WireWriter().Int(24, 50000).Int(25, 50000));
        RoomSend(second, RoomServer.REQ_MOVE, new WireWriter().Int(1, 1100).Int(2, 1).Int(4, (int)packet.header.Status.move).Int(5, 200));
        float hp = boss.healthPoint;
        long reported = WorldBossRoom.BossHp;
        int hits = 0;
        for (int frame = 0; frame < 3000 && !main.m_bIsGameOver; frame++)
        {
            if (frame % 30 == 29 && reported > 0)
                RoomSend(second, RoomServer.REQ_MOVE, new WireWriter().Int(1, 1100).Int(2, 1).Int(4, RoomServer.STATE_ATTACK).Int(5, (int)sequence).Int(7, -1));
            EngineLoop.Step();
            for (Tuple<uint, WireReader> ack; (ack = RoomReceive(second)) != null; )
                if (ack.Item1 == RoomServer.ACK_ATTACK) reported = ack.Item2.Message(6).Long(9);
                else if (ack.Item1 == RoomServer.ACK_GAME_END) Console.WriteLine("[host] frame {0}: the room ends the game", frame);
            if (boss.healthPoint < hp)
                Console.WriteLine("[host] frame {0}: boss hit {1}: hp {2} -> {3} (the room reports {4})", frame, ++hits, hp, boss.healthPoint, reported);
            hp = boss.healthPoint;
        }
        BattleEnds.Add(string.Format("world boss: {0} after {1} hits", main.m_bIsGameOver ? (main.m_bIsWin ? "won" : "lost") : "no end", hits));
        Console.WriteLine("[host] " + BattleEnds.Last());
        // The win pose and the result state's finish.
        EngineLoop.RunUntil(() => GlobalVariables.g_eInGameState == eINGAMESTATS.NONE, 1500);
        Func<long, string> received = player =>
        {
            string[] log;
            lock (WorldBossRoom.Log) log = WorldBossRoom.Log.Where(l => l.StartsWith(player + ": ")).ToArray();
            return string.Format("load finish {0}, moves {1}, attacks {2}", log.Count(l => l.EndsWith(": " + RoomServer.REQ_LOAD_FINISH)),
                log.Count(l => l.Contains(": " + RoomServer.REQ_MOVE + " ") && !l.EndsWith(" " + RoomServer.STATE_ATTACK)), log.Count(l => l.EndsWith(": " + RoomServer.REQ_MOVE + " " + RoomServer.STATE_ATTACK)));
        };
        Console.WriteLine("[host] world boss: in-game state {0}; the room received from the game {1}; from the second player {2}", GlobalVariables.g_eInGameState,
            received(UserInfo.getInstance().m_cAccountInfo.userSeq), received(sequence));
        return main.m_bIsGameOver;
    }

    // ---- defence, infinity tower, ordeal sea, week raid ------------------------------------------------------------
    static bool Defence(UIMainLobby lobby)
    {
        int joins = GameApiServer.Families(GameApiServer.Find(GlobalVariables.g_strAccountID)).DefenceJoins;
        Challenge(lobby).SendMessage("OnDefenceMode");
        UIDefenceMode defence = UI_Manager.Instance.GetUI_Script<UIDefenceMode>(eUI_InstanceType.EUI_DEFENCE_MODE);
        Console.WriteLine("[host] defence: the screen is " + UI_Manager.Instance.UI_CurInstanceType);
        defence.SendMessage("OnJoin", defence.gameObject);
        EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_TEAM_MANAGE, 60);
        UITeamManage team = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
        Console.WriteLine("[host] defence: join -> {0} ({1}), joins left {2} -> {3}", UI_Manager.Instance.UI_CurInstanceType, team.m_eTeamManageType,
            joins, GameApiServer.Families(GameApiServer.Find(GlobalVariables.g_strAccountID)).DefenceJoins);
        return Start(team, eGAMEMODE.DEFENCE, "defence");
    }

    static bool Tower(UIMainLobby lobby)
    {
        Challenge(lobby).SendMessage("OnInfinityTower");
        EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_INFINITY_TOWER, 60);
        EngineLoop.RunFrames(10);
        Console.WriteLine("[host] infinity tower: the screen is {0}, the player on floor {1}; floors {2} (the stage table's name is a hidden string)", UI_Manager.Instance.UI_CurInstanceType,
            ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage, ManagerBase<InfinityTowerManager>.getInstance().getItemsAll<int, InfinityTowerStageInfo>(0).Count);
        return UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_INFINITY_TOWER;
    }

    static bool Sea(UIMainLobby lobby)
    {
        Challenge(lobby).SendMessage("OnOrdealSea");
        Console.WriteLine("[host] ordeal sea: the screen is " + UI_Manager.Instance.UI_CurInstanceType);
        UIOrdealSea sea = UI_Manager.Instance.GetUI_Script<UIOrdealSea>(eUI_InstanceType.EUI_ORDEAL_SEA);
        sea.SendMessage("OnSail", sea.gameObject);
        EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_ORDEAL_SEA_WORLD, 60);
        EngineLoop.RunFrames(60);
        UIOrdealSeaStageSlot[] stages = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD).GetComponentsInChildren<UIOrdealSeaStageSlot>();
        Console.WriteLine("[host] ordeal sea: sail -> {0}, ship {1}, stage {2}, ports {3}", UI_Manager.Instance.UI_CurInstanceType, UserInfo.getInstance().m_cOrdealShip.m_nShipId,
            UserInfo.getInstance().m_cCurrentOrdealStage.stage, string.Join(", ", stages.Select(x => x.name + " " + x.StageState)));
        stages.First().SendMessage("OnClick");
        UITeamManage team = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
        Console.WriteLine("[host] ordeal sea: the current port -> {0} ({1})", UI_Manager.Instance.UI_CurInstanceType, team.m_eTeamManageType);
        return Start(team, eGAMEMODE.ORDEAL_SEA, "ordeal sea");
    }

    /// <summary>
    /// The raid screen: its week raid panel with a day slot per weekday (named with its eDayOfWeek number, a button
    /// sending the panel its press) and the detail panel, whose difficulty button template sits in its grid (the panel
    /// clones the others beside it) and whose join button sends its join.
    /// </summary>
    static GameObject BuildRaidPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UI_RAID");
        UIWeekRaid raid = prefab.AddComponent<UIRaid>().m_cWeekRaid = AssetChild(prefab, "m_cWeekRaid").AddComponent<UIWeekRaid>();
        UISelectDay days = raid.m_cSelectDay = AssetChild(raid.gameObject, "m_cSelectDay").AddComponent<UISelectDay>();
        days.m_arrDaySlotList = Enumerable.Range(1, 7).Select(d =>
        {
            UISelectDaySlot slot = AssetChild(days.gameObject, "Day_" + d).AddComponent<UISelectDaySlot>();
            OneButton(slot.gameObject.AddComponent<UIOneButtonInstance>(), raid.gameObject, "OnSelectDay");
            return slot;
        }).ToArray();
        UIDetailDayInfo detail = raid.m_cDetailDayInfo = AssetChild(raid.gameObject, "m_cDetailDayInfo").AddComponent<UIDetailDayInfo>();
        detail.m_cGrid_Difficulty = AssetChild(detail.gameObject, "m_cGrid_Difficulty").AddComponent<UIGrid>();
        UIDifficultyBtnSlot difficulty = Template<UIDifficultyBtnSlot>(AssetChild(detail.m_cGrid_Difficulty.gameObject, "DifficultySlot#1"));
        difficulty.gameObject.SetActive(true);
        OneButton(difficulty.gameObject.AddComponent<UIOneButtonInstance>(), detail.gameObject, "OnSelectDifficulty");
        detail.m_DifficultyBtnSlotList = new System.Collections.Generic.List<UIDifficultyBtnSlot> { difficulty };
        Wire(detail, 4, true, true);
        OneButton(detail.m_gObjBtnJoinEnable.AddComponent<UIOneButtonInstance>(), detail.gameObject, "OnJoin");
        foreach (UIScrollView view in prefab.GetComponentsInChildren<UIScrollView>(true)) view.gameObject.AddComponent<UIPanel>();
        return prefab;
    }

    /// <summary>
    /// The week raid from the lobby's raid building, as a player starts it: the raid screen, today's day (the server's
    /// active weekday: Monday, the day the data's raids are on), its easy raid and join; the team screen the join opens.
    /// </summary>
    static UITeamManage RaidTeam(UIMainLobby lobby)
    {
        int monday = (int)COMMONTYPE.eDayOfWeek.MONDAY;
        GameApiServer.Families(GameApiServer.Find(GlobalVariables.g_strAccountID)).ActiveWeekDay = monday;
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY);
        UIWeekRaid raid = UI_Manager.Instance.GetUI_Script<UIRaid>(eUI_InstanceType.EUI_RAID).m_cWeekRaid;
        // Until the server's answer flags its day (an earlier opening flagged the day it answered then).
        EngineLoop.RunUntil(() => raid.m_cSelectDay.m_arrDaySlotList.Any(s => s.TODAYSLOT && raid.m_cSelectDay.GetWeekDay(s) == monday), 300);
        UISelectDaySlot today = raid.m_cSelectDay.m_arrDaySlotList.First(s => s.TODAYSLOT);
        Console.WriteLine("[host] week raid: the screen is {0}, the server's weekday {1}: today's slot {2}", UI_Manager.Instance.UI_CurInstanceType, UserInfo.getInstance().m_nActiveWeekDay, today.name);

        // A harmless mistake first: join before a day is pressed (no stage shown): the join returns, the screen stays.
        UIDetailDayInfo detail = raid.m_cDetailDayInfo;
        detail.m_gObjBtnJoinEnable.SendMessage("OnClick");
        Console.WriteLine("[host] week raid: join before a day is pressed -> " + UI_Manager.Instance.UI_CurInstanceType);

        today.SendMessage("OnClick");
        UIDifficultyBtnSlot[] shown = detail.m_DifficultyBtnSlotList.Where(s => s.gameObject.activeSelf).ToArray();
        Console.WriteLine("[host] week raid: {0} pressed -> weekday {1}, raids {2}; stage {3}", today.name, detail.m_nTargetWeekDay,
            string.Join(", ", shown.Select(s => s.m_cWeekRaidInfo.m_nUID + " " + s.m_eDifficulty + (s.m_bIsLockable ? " (locked)" : ""))), detail.m_cStageInfo.m_nUID);
        // The easy raid's handler (its button, shown first, is the selected one, which ignores clicks).
        detail.SendMessage("OnSelectDifficulty", shown[0].gameObject);
        Console.WriteLine("[host] week raid: difficulty {0} -> raid {1}, join {2}", shown[0].m_eDifficulty, detail.m_nWeekRaidUID, detail.m_gObjBtnJoinEnable.activeSelf ? "enabled" : "disabled");
        detail.m_gObjBtnJoinEnable.SendMessage("OnClick");
        UITeamManage team = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
        Console.WriteLine("[host] week raid: join -> {0} ({1}), raid {2}, weekday {3}, level {4}", UI_Manager.Instance.UI_CurInstanceType, team.m_eTeamManageType,
            GlobalVariables.g_nWeekRaidTargetUID, GlobalVariables.g_nRaidDayOfWeek, GlobalVariables.g_eRaidStageLevel);
        return team;
    }

    static bool Raid(UIMainLobby lobby)
    {
        GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);
        int action = account.Action;
        bool loaded = Start(RaidTeam(lobby), eGAMEMODE.WEEK_RAID, "week raid");
        Console.WriteLine("[host] week raid: the start spent action points: {0} -> {1} (the client's {2})", action, account.Action, UserInfo.getInstance().m_cAccountInfo.action);
        return loaded && account.Action < action;
    }
}
