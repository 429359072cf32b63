// The host's tour "battle": a normal stage from the lobby to its end, then each mode as far as its code goes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    static bool TourBattle()
    {
        RegisterBattlePrefabs();
        EngineLoop.LastException = null;
        StageInfo stage = StageManager.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, 10101);
        GlobalVariables.g_cStageInfo = stage;
        GlobalVariables.g_nCurrentStageUID = stage.m_nUID;
        GlobalVariables.g_nCurrentChapter = stage.m_nChapter;
        SceneManager.Instance.LoadLevelInGame(eGAMEMODE.NORMAL, 1);
        return PlayBattle("normal stage " + stage.m_nUID);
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
            if (main == null || main.m_cActorAllyList == null || main.m_cActorEnemyList == null) continue;
            foreach (ObjectActor actor in main.m_cActorAllyList.Concat(main.m_cActorEnemyList).SelectMany(w => w).Where(a => a != null))
            {
                float before;
                if (!health.TryGetValue(actor, out before))
                    Console.WriteLine("[host] frame {0}: spawned {1} {2} (uid {3}, level {4}), hp {5}/{6}", frame, actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, actor.m_cCharInfo.m_nUID, actor.m_cCharInfo.m_nLevel, actor.healthPoint, actor.fullHealthPoint);
                else if (actor.healthPoint < before && ++hits <= 12)
                    Console.WriteLine("[host] frame {0}: {1} {2} hit: hp {3} -> {4}", frame, actor.m_bIsAlly ? "hero" : "monster", actor.m_cCharInfo.m_strName, before, actor.healthPoint);
                if (!health.ContainsKey(actor) && actor.m_cInvenHeroInfo != null) Console.WriteLine("DBG inven level {0} ab {1} items {2} str {3}", actor.m_cInvenHeroInfo.level, actor.m_cInvenHeroInfo.getAbillity() == null ? -1 : actor.m_cInvenHeroInfo.getAbillity().getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT), string.Join(",", Enumerable.Range(0, 8).Select(j => actor.m_cInvenHeroInfo.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)j) == null ? "-" : "x")), actor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CONSTITUTION));
                health[actor] = actor.healthPoint;
            }
            if (main.m_bIsGameOver) { Console.WriteLine("[host] frame {0}: {1} over: {2}, {3} hits", frame, what, main.m_bIsWin ? "won" : "lost", hits); break; }
        }
        if (EngineLoop.LastException != null) Console.WriteLine("[host] exception: " + EngineLoop.LastException);
        return EngineLoop.LastException == null;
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
        EngineLoop.RegisterResource("InGameScene/StageInfoAttach", () =>
        {
            GameObject prefab = EngineLoop.MakeAsset("StageInfoAttach");
            Wire(prefab.AddComponent<TopStageTitle>(), 2, true);
            AssetChild(prefab, "SpriteGold");
            return prefab;
        });
    }
}
