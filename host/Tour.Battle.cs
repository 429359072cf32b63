// The host's tour "battle": a normal stage from the lobby to its end, then each mode as far as its code goes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>How each battle the tour loaded ended: "what: won|lost after N hits" or "what: back in SCENE".</summary>
    public static readonly List<string> BattleEnds = new List<string>();
    /// <summary>The actors each battle spawned, with their health ("what: hero NAME (uid, level), hp H/H = E equipment + C class row").</summary>
    public static readonly List<string> BattleSpawns = new List<string>();

    static bool TourBattle()
    {
        BattleEnds.Clear();
        BattleSpawns.Clear();
        // From the lobby (a tour before this one may have left the game in a battle: modes ends in the arena's).
        ToLobby();
        EngineLoop.LastException = null;
        // The lobby's adventure menu opens the world map at the open chapter, with its stages.
        Console.WriteLine("[host] lobby: adventure");
        UnityEngine.Object.FindObjectOfType<UIMainLobby>().MenuEvent(UIMainLobby.eLobbyMenuType.ADVENTURE);
        EngineLoop.RunFrames(120);   // until its loading screen is gone
        // The open chapter's map pressed: the map zooms to it and shows its stages.
        UIWorldMap map = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE).m_cWorldmap;
        UIChapterStageList chapter = map.m_cChapterList[map.m_nCurrentChapterUIIdx];
        Console.WriteLine("[host] world map: chapter {0} pressed", chapter.name);
        map.SendMessage("OnClickWorldMap", chapter.gameObject);
        EngineLoop.RunFrames(30);
        UIChapterStage stage = UnityEngine.Object.FindObjectsOfType<UIChapterStage>().FirstOrDefault(s => s.StageUID == 10101);
        if (stage == null) { Console.WriteLine("[host] stage 10101 is not on the world map"); return false; }
        Console.WriteLine("[host] world map: chapter {0}, stage {1} open {2}, current {3}, {4} action points", GlobalVariables.g_nCurrentChapter, stage.StageUID, stage.IsActiveStep, stage.bIsCurrentStage, stage.RequireAP);

        // A harmless mistake first: the account with fewer action points than the stage takes; the stage's press
        // shows the game's own popup and stays on the map.
        AccountDetail account = UserInfo.getInstance().m_cAccountInfo;
        int action = account.action;
        account.action = stage.RequireAP - 1;
        Console.WriteLine("[host] stage {0} pressed with {1} action points", stage.StageUID, account.action);
        stage.SendMessage("OnStep_Press", stage.gameObject);
        EngineLoop.RunFrames(10);
        UIPopup_Default popup = UnityEngine.Object.FindObjectOfType<UIPopup_Default>();
        Console.WriteLine("[host] popup: {0}; scene {1}", popup != null && popup.gameObject.activeInHierarchy ? "not enough action points" : "none", Application.loadedLevelName);
        UI_Manager.Instance.ClosePopup();
        account.action = action;

        // The stage's press with the team (the stage formation) and the action points: the stage starts.
        Console.WriteLine("[host] stage {0} pressed with {1} action points", stage.StageUID, account.action);
        stage.SendMessage("OnStep_Press", stage.gameObject);
        bool done = PlayStage(stage.StageUID, null);
        // Then an unknown stage (the loader's failure path back to the lobby).
        done &= PlayStage(99999, eGAMEMODE.NORMAL);
        // Each mode, from the lobby, with what its screen sets, loaded as its screen loads it, as far as its code goes
        // (where it stops is printed; see README).
        foreach (eGAMEMODE mode in new[] { eGAMEMODE.WORLD_BOSS, eGAMEMODE.ORDEAL_SEA, eGAMEMODE.INFINITY_TOWER, eGAMEMODE.WEEK_RAID, eGAMEMODE.DEFENCE, eGAMEMODE.BATTLE_STORY })
        {
            if (mode == eGAMEMODE.WEEK_RAID)
            {
                // The week raid starts from its screen's presses (today's day, its easy raid, join) and the team's battle.
                Console.WriteLine("[host] {0}", mode);
                ToLobby();
                EngineLoop.LastException = null;   // the battle before it stops in its own update (printed above)
                UITeamManage team = RaidTeam(UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY));
                team.OnBattle(team.gameObject);
                PlayBattle(mode.ToString());
                continue;
            }
            if (Application.loadedLevelName != SceneInfo.IN_GAME_MAIN)
            {
                SceneManager.Instance.LoadLevel(SceneInfo.IN_GAME_MAIN);
                EngineLoop.RunUntil(() => Application.loadedLevelName == SceneInfo.IN_GAME_MAIN && SceneManager.Instance.IsDone, 600);
            }
            switch (mode)
            {
                case eGAMEMODE.ORDEAL_SEA:
                    // The sea's stage slot: the table's stage, and the account's current stage from the server.
                    GlobalVariables.g_eArenaMode = UIArena.eMode.NONE;
                    GlobalVariables.g_cOrdealSeaStageInfo = OrdealSeaTableManager.getInstance().getItem<OrdealStageInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_STAGE, 1);
                    UserInfo.getInstance().m_cCurrentOrdealStage = new OrdealStage { stage = 1 };
                    break;
            }
            PlayStage(10101, mode);
        }
        return done;
    }

    /// <summary>
    /// Sets what the stage screen sets for the stage (null when the table has none) and loads the in-game scene in the
    /// mode (no mode: the screen has loaded it), then plays the battle.
    /// </summary>
    static bool PlayStage(int uid, eGAMEMODE? mode)
    {
        if (mode != null)
        {
            StageInfo stage = StageManager.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, uid);
            GlobalVariables.g_cStageInfo = stage;
            GlobalVariables.g_nCurrentStageUID = uid;
            GlobalVariables.g_nCurrentChapter = stage != null ? stage.m_nChapter : 0;
            if (mode == eGAMEMODE.NORMAL) Console.WriteLine("[host] {0}: stage {1}{2}", mode, uid, stage == null ? " (not in the stage table)" : "");
            else Console.WriteLine("[host] {0}", mode);
            // (The login loads the story battle with two tasks.)
            SceneManager.Instance.LoadLevelInGame(mode.Value, mode == eGAMEMODE.BATTLE_STORY ? 2 : 1);
        }
        return PlayBattle(mode == null || mode == eGAMEMODE.NORMAL ? eGAMEMODE.NORMAL + " stage " + uid : mode.ToString());
    }

    /// <summary>
    /// Steps the in-game scene the tour is loading until its battle ends (or 3000 frames pass), the game's auto play
    /// fighting; prints the actors it spawned, the hits (health changes) and the end, or the lobby when the load
    /// went back there.
    /// </summary>
    static bool PlayBattle(string what)
    {
        InGameMainBase before = InGameLoader.m_cInGameMain;
        int action = UserInfo.getInstance().m_cAccountInfo.action;
        Dictionary<ObjectActor, float> health = new Dictionary<ObjectActor, float>();
        int hits = 0;
        for (int frame = 0; frame < 3000; frame++)
        {
            EngineLoop.Step();
            InGameMainBase main = InGameLoader.m_cInGameMain;
            if (frame == 2999) Console.WriteLine("[host] {0}: no end in 3000 frames, in-game state {1}", what, GlobalVariables.g_eInGameState);
            if (main == before)
            {
                // Not in the battle (yet): a load that went back to the lobby ends here.
                if (frame > 0 && SceneManager.Instance.IsDone && Application.loadedLevelName == SceneInfo.IN_GAME_MAIN) { Console.WriteLine("[host] frame {0}: back in {1}", frame, Application.loadedLevelName); BattleEnds.Add(what + ": back in " + Application.loadedLevelName); break; }
                continue;
            }
            if (health.Count == 0 && EngineLoop.LastException != null)
            {
                Console.WriteLine("[host] on the way in, a frame threw: " + EngineLoop.LastException.Message);
                EngineLoop.LastException = null;
            }
            if (health.Count == 0 && UserInfo.getInstance().m_cAccountInfo.action != action)
            {
                Console.WriteLine("[host] the start spent action points: {0} -> {1}", action, UserInfo.getInstance().m_cAccountInfo.action);
                action = UserInfo.getInstance().m_cAccountInfo.action;
            }
            if (main == null || main.m_cActorAllyList == null || main.m_cActorEnemyList == null) continue;
            foreach (ObjectActor actor in main.m_cActorAllyList.Concat(main.m_cActorEnemyList).SelectMany(w => w).Where(a => a != null))
            {
                float hp;
                if (!health.TryGetValue(actor, out hp))
                {
                    string spawned = string.Format("{0} {1} (uid {2}, level {3}), hp {4}/{5}", actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, actor.m_cCharInfo.m_nUID, actor.m_cCharInfo.m_nLevel, actor.healthPoint, actor.fullHealthPoint);
                    // A hero's health: its own and its equipment's, plus what its class's row (tbl_character_*) adds.
                    if (actor.m_bIsAlly && actor.m_cInvenHeroInfo != null) { float equipped = actor.m_cInvenHeroInfo.getFinalStat(ITEMTYPE.eOPTION.HEALTH_POINT); spawned += string.Format(" = {0} equipment + {1} class row", equipped, actor.fullHealthPoint - equipped); }
                    BattleSpawns.Add(what + ": " + spawned);
                    Console.WriteLine("[host] frame {0}: spawned {1}", frame, spawned);
                }
                else if (actor.healthPoint < hp && ++hits <= 12)
                    Console.WriteLine("[host] frame {0}: {1} {2} hit: hp {3} -> {4}", frame, actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, hp, actor.healthPoint);
                health[actor] = actor.healthPoint;
            }
            if (main.m_bIsGameOver)
            {
                BattleEnds.Add(string.Format("{0}: {1} after {2} hits", what, main.m_bIsWin ? "won" : "lost", hits));
                Console.WriteLine("[host] frame {0}: {1}", frame, BattleEnds.Last());
                // The win pose and the result state's finish.
                EngineLoop.RunUntil(() => GlobalVariables.g_eInGameState == eINGAMESTATS.NONE, 1500);
                Console.WriteLine("[host] in-game state {0}", GlobalVariables.g_eInGameState);
                break;
            }
        }
        if (EngineLoop.LastException != null) Console.WriteLine("[host] {0} stops at: {1}", what, EngineLoop.LastException.GetType().Name + " " + EngineLoop.LastException.StackTrace.Split('\n').Select(l => l.Trim()).First(l => !l.StartsWith("at System")));
        bool ok = EngineLoop.LastException == null;
        EngineLoop.LastException = null;
        return ok;
    }

    /// <summary>A chapter of the world map: its stage slots (a chapter lists 18 stages at most), each with its UIChapterStage.</summary>
    static UnityEngine.Object BuildChapterMapPrefab(string name)
    {
        GameObject prefab = EngineLoop.MakeAsset(name);
        UIChapterStageList chapter = prefab.AddComponent<UIChapterStageList>();
        chapter.m_gObjStageListRoot = AssetChild(prefab, "StageList");
        chapter.m_cStageList = Enumerable.Range(0, 18).Select(i =>
        {
            GameObject slot = AssetChild(prefab, "Slot" + i);
            GameObject button = AssetChild(slot, "Stage");
            UIAppearAlpha alpha = button.AddComponent<UIAppearAlpha>();
            alpha.m_lActiveSpr = new List<UISprite>();   // serialized lists load empty
            alpha.m_gObjListMeshRenderer = new List<GameObject>();
            UIChapterStage stage = button.AddComponent<UIChapterStage>();
            // The first clear reward's icon sits on its own background, which the stage shows and hides.
            stage.m_sprFirstClearReward = AssetChild(AssetChild(button, "FirstClearReward"), "Icon").AddComponent<UISprite>();
            Wire(stage, 2, true);
            return slot;
        }).ToArray();
        return prefab;
    }

    /// <summary>
    /// InGameMainScene's objects beside the mode's main: its inspector objects (the players' and enemies' nodes,
    /// the NGUI and projectile nodes ...), the world camera with UpdateCamera, and InGameUIManager holding the
    /// attach dummies that load the stage info, hero icons, helper, result, pause and team skill UI.
    /// </summary>
    static void AddInGameObjects(InGameMainBase main)
    {
        GameObject camera = Inactive("GameCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        main.m_cUpdateCamera = camera.AddComponent<UpdateCamera>();
        camera.AddComponent<ZoomOrthoCamera>();
        camera.SetActive(true);
        Wire(main, 2);
        // The team skill direction is the team skill UI's (its attach dummy adds it), not the scene's.
        UnityEngine.Object.DestroyImmediate(main.m_cTeamSkillDirection.gameObject);
        main.m_cTeamSkillDirection = null;
        // The world boss's own actor is one the battle spawns, not the scene's.
        InGameMainWorldBoss boss = main as InGameMainWorldBoss;
        if (boss != null) { UnityEngine.Object.DestroyImmediate(boss.m_cMyActor.gameObject); boss.m_cMyActor = null; }
        new GameObject("Object_Root");
        GameObject ui = Inactive("InGameUIManager");
        ui.AddComponent<InGameUIManager>();
        Child(ui, "StageInfo").AddComponent<StageInfoAttachDummy>();
        Child(ui, "HeroIconList").AddComponent<InGameHeroIconListAttachDummy>();
        Child(ui, "HelperButton").AddComponent<InGameHelperButtonAttachDummy>();
        Child(ui, "Result").AddComponent<InGameResultAttachDummy>();
        Child(ui, "Pause").AddComponent<InGamePauseAttachDummy>();
        Child(ui, "TeamSkill").AddComponent<InGameTeamSkillUIAttachDummy>();
        ui.SetActive(true);
    }

    /// <summary>The in-game prefabs the battle loads: the image fonts (an NGUI UIFont each) and the damage number.</summary>
    static void RegisterBattlePrefabs()
    {
        // The story battle's scene (its mode's scene name), built as the in-game scene.
        EngineLoop.RegisterScene(7, StringEnum.GetStringValue(eGAMEMODE.BATTLE_STORY), BuildInGame);
        foreach (string font in new[] { "Cap_Font_UI", "Result_Font_UI_2", "Hit_Font_UI", "BonusGold_Font_UI", "BonusExp_Font_UI", "BonusSpExp_Font_UI", "ResultTotalExp_Font_UI", "ResultHp_Font_UI", "ResultMp_Font_UI", "CurrencyNum_Font_UI" })
            EngineLoop.RegisterResource(font, () => Prefab<UIFont>(font));
        EngineLoop.RegisterResource("DmgNum", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("DmgNum");
            prefab.AddComponent<DamageLabel>().m_lblDamage = prefab.AddComponent<UILabel>();
            return prefab;
        });
        EngineLoop.RegisterResource("Global_data/CHARACTER/Monster", () => BuildHeroModelPrefab("Monster"));
        // A monster's move dust (its table's body key, blank here, under the data root) and its reverse. The data root
        // is also the world boss's model (its resource key resolves to nothing): a model that holds the dust's emitter.
        EngineLoop.RegisterResource("Global_data/", () => { GameObject model = (GameObject)BuildHeroModelPrefab("MoveDust"); model.AddComponent<ParticleEmitter>(); return model; });
        EngineLoop.RegisterResource("Global_data/_reverse", () => Prefab<ParticleEmitter>("MoveDust"));
        EngineLoop.RegisterResource("NGUI/UI/In_Game/UI_Heroicon_List", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("UI_Heroicon_List");
            HeroIconList list = prefab.AddComponent<HeroIconList>();
            // A hero icon for each of the five slots.
            list.m_cHeroIcon = Enumerable.Range(0, 5).Select(i =>
            {
                UIHeroIcon icon = AssetChild(prefab, "HeroIcon" + i).AddComponent<UIHeroIcon>();
                Wire(icon, 2, true);
                return icon;
            }).ToArray();
            Wire(list, 2, true);
            return prefab;
        });
        // A monster's dropped item: its mover (and icon) under the drop.
        EngineLoop.RegisterResource("DropCoins", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("DropCoins");
            Wire(AssetChild(prefab, "Item").AddComponent<InGameDropItemMoving>(), 2, true);
            return prefab;
        });
        // The adventure's world map (the lobby's builder for it, with the map's zoom camera, each world's map parts a part per
        // chapter, and the panel a stage's standing hero is drawn in) and its chapters (World/Bg_WorldMap_ch_N): a
        // chapter's stage slots, each with its stage button.
        EngineLoop.RegisterResource("UI_Worldmap", () =>
        {
            int chapters = UIWorldMapEnableController.NUM_OF_CHAPTER_PER_MAP;
            GameObject prefab = ComponentPrefab<UIWorldMap>(p => { p.m_cChapterList = new UIChapterStageList[chapters]; p.CHAPTER_VIEWPOS = new Vector3[chapters]; });
            UIWorldMap map = prefab.GetComponent<UIWorldMap>();
            map.m_camTransform.gameObject.AddComponent<Camera>();
            map.m_cMapController.m_cWorldMapObjectArr = Enumerable.Range(1, 2).Select(w =>
            {
                GameObject root = AssetChild(map.m_cMapController.gameObject, "World" + w);
                Func<string, GameObject[]> parts = part => Enumerable.Range(0, chapters).Select(i => AssetChild(root, part + i)).ToArray();
                return new UIWorldMapEnableController.WorldMapObject
                {
                    m_gObjRoot = root, m_gObjLabelPosArr = parts("LabelPos"), m_gObjDarkAreaArr = parts("DarkArea"), m_gObjRoadArr = parts("Road"),
                    m_sprCurrentAreaArr = parts("CurrentArea").Select(go => go.AddComponent<UISprite>()).ToArray(),
                };
            }).ToArray();
            AssetChild(prefab, "ImgSplash").AddComponent<UIPanel>();
            return prefab;
        });
        // The chapters, in place of the lobby's bare ones.
        for (int n = 1; n <= 6; n++)
        {
            string name = "Bg_WorldMap_ch_" + n;
            EngineLoop.RegisterResource("World/" + name, () => BuildChapterMapPrefab(name));
        }
        EngineLoop.RegisterResource("InGameScene/StageInfoAttach", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("StageInfoAttach");
            Wire(prefab.AddComponent<TopStageTitle>(), 2, true);
            AssetChild(prefab, "SpriteGold");
            return prefab;
        });
    }
}
