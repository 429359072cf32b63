// The host's tour "battle": a normal stage from the lobby to its end, then each mode as far as its code goes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>How each battle the tour loaded ended: "what: won|lost after N hits" or "what: back in SCENE".</summary>
    public static readonly List<string> BattleEnds = new List<string>();

    static bool TourBattle()
    {
        BattleEnds.Clear();
        RegisterBattlePrefabs();
        // A normal stage played to its end, then an unknown stage (the loader's failure path back to the lobby).
        bool done = PlayStage(10101, eGAMEMODE.NORMAL) && PlayStage(99999, eGAMEMODE.NORMAL);
        // Each mode, loaded as its screen loads it, as far as its code goes (where it stops is printed; see README).
        foreach (eGAMEMODE mode in new[] { eGAMEMODE.WORLD_BOSS, eGAMEMODE.ORDEAL_SEA, eGAMEMODE.INFINITY_TOWER, eGAMEMODE.WEEK_RAID, eGAMEMODE.DEFENCE, eGAMEMODE.BATTLE_STORY })
            PlayStage(10101, mode);
        return done;
    }

    /// <summary>Sets what the stage screen sets for the stage (null when the table has none) and loads the in-game scene in the mode.</summary>
    static bool PlayStage(int uid, eGAMEMODE mode)
    {
        StageInfo stage = StageManager.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, uid);
        GlobalVariables.g_cStageInfo = stage;
        GlobalVariables.g_nCurrentStageUID = uid;
        GlobalVariables.g_nCurrentChapter = stage != null ? stage.m_nChapter : 0;
        Console.WriteLine("[host] {0}: stage {1}{2}", mode, uid, stage == null ? " (not in the stage table)" : "");
        SceneManager.Instance.LoadLevelInGame(mode, 1);
        EngineLoop.RunUntil(() => Application.loadedLevelName == Common.Define.INGAME_SCENE_NAME, 300);
        if (EngineLoop.LastException != null) Console.WriteLine("[host] the lobby's teardown threw: " + EngineLoop.LastException.Message);
        EngineLoop.LastException = null;
        return PlayBattle(mode + " stage " + uid);
    }

    /// <summary>
    /// Steps the in-game scene the tour loaded until its battle ends (or 3000 frames pass), the game's auto play
    /// fighting; prints the actors it spawned, the hits (health changes) and the end.
    /// </summary>
    static bool PlayBattle(string what)
    {
        Dictionary<ObjectActor, float> health = new Dictionary<ObjectActor, float>();
        int hits = 0;
        for (int frame = 0; frame < 3000; frame++)
        {
            EngineLoop.Step();
            InGameMainBase main = InGameLoader.m_cInGameMain;
            if (Application.loadedLevelName != Common.Define.INGAME_SCENE_NAME) { Console.WriteLine("[host] frame {0}: back in {1}", frame, Application.loadedLevelName); BattleEnds.Add(what + ": back in " + Application.loadedLevelName); break; }
            if (main == null || main.m_cActorAllyList == null || main.m_cActorEnemyList == null) continue;
            foreach (ObjectActor actor in main.m_cActorAllyList.Concat(main.m_cActorEnemyList).SelectMany(w => w).Where(a => a != null))
            {
                float before;
                if (!health.TryGetValue(actor, out before))
                    Console.WriteLine("[host] frame {0}: spawned {1} {2} (uid {3}, level {4}), hp {5}/{6}", frame, actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, actor.m_cCharInfo.m_nUID, actor.m_cCharInfo.m_nLevel, actor.healthPoint, actor.fullHealthPoint);
                else if (actor.healthPoint < before && ++hits <= 12)
                    Console.WriteLine("[host] frame {0}: {1} {2} hit: hp {3} -> {4}", frame, actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, before, actor.healthPoint);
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
        if (EngineLoop.LastException != null) Console.WriteLine("[host] {0} stops at: {1}", what, EngineLoop.LastException.GetType().Name + " " + EngineLoop.LastException.StackTrace.Split('\n')[0].Trim());
        bool ok = EngineLoop.LastException == null;
        EngineLoop.LastException = null;
        return ok;
    }

    /// <summary>
    /// InGameMainScene's objects beside the mode's main: its inspector objects (the players' and enemies' nodes,
    /// the NGUI and projectile nodes ...), the world camera with UpdateCamera, and InGameUIManager holding the
    /// attach dummies that load the stage info, hero icons, helper, result, pause and team skill UI.
    /// </summary>
    static void AddInGameObjects(InGameMainBase main)
    {
        Wire(main, 2);
        // The team skill direction is the team skill UI's (its attach dummy adds it), not the scene's.
        UnityEngine.Object.DestroyImmediate(main.m_cTeamSkillDirection.gameObject);
        main.m_cTeamSkillDirection = null;
        GameObject camera = Inactive("GameCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<UpdateCamera>();
        camera.AddComponent<ZoomOrthoCamera>();
        camera.SetActive(true);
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
        foreach (string font in new[] { "Cap_Font_UI", "Result_Font_UI_2", "Hit_Font_UI", "BonusGold_Font_UI", "BonusExp_Font_UI", "BonusSpExp_Font_UI", "ResultTotalExp_Font_UI", "ResultHp_Font_UI", "ResultMp_Font_UI", "CurrencyNum_Font_UI" })
            EngineLoop.RegisterResource(font, () => Prefab<UIFont>(font));
        EngineLoop.RegisterResource("DmgNum", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("DmgNum");
            prefab.AddComponent<DamageLabel>().m_lblDamage = prefab.AddComponent<UILabel>();
            return prefab;
        });
        EngineLoop.RegisterResource("Global_data/CHARACTER/Monster", () => BuildHeroModelPrefab("Monster"));
        // A monster's move dust (its table's body key, blank here, under the data root) and its reverse.
        foreach (string dust in new[] { "Global_data/", "Global_data/_reverse" })
            EngineLoop.RegisterResource(dust, () => Prefab<ParticleEmitter>("MoveDust"));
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
        EngineLoop.RegisterResource("InGameScene/StageInfoAttach", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("StageInfoAttach");
            Wire(prefab.AddComponent<TopStageTitle>(), 2, true);
            AssetChild(prefab, "SpriteGold");
            return prefab;
        });
    }
}
