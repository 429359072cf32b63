// The host's tour "lobby": each lobby building and menu button pressed once through the game's own handler.
using System;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>The lobby's prefabs: the world with its building name plates and the mystery circle; the screens it opens whose
    /// prefab is not named after their script, the popup screen and the adventure world map.</summary>
    static void RegisterLobbyPrefabs()
    {
        EngineLoop.RegisterResource("Contents_Main_Lobby", BuildLobbyWorldWithSlots);
        EngineLoop.RegisterResource("Prefab_Common/MisteryCircle", BuildMisteryCirclePrefab);
        // Screens whose prefab name (UI_Manager's default, the instance type's) is not their script's name.
        foreach (string[] screen in new[] { new[] { "UI_PUB", "UIPub" }, new[] { "UI_FITTING_ROOM", "UIFitting" }, new[] { "UI_HERO_HOUSE", "UIHeroHouse" }, new[] { "UI_NPC_TALK", "UINpcTalk" } })
            EngineLoop.RegisterResource(screen[0], () => BuildComponentPrefab(screen[1]));
        // The popup screen loads its popups itself (LoadPopup), so its hidden popup fields start empty.
        EngineLoop.RegisterResource("UIPopup_Common", () => ComponentPrefab<UIPopup_Common>(p => { }, false));
        // The adventure screen loads its world map (UI_Worldmap) itself: a chapter list and view position per chapter
        // of a map (6), each chapter's art (World/Bg_WorldMap_ch_n) holding its stage list.
        EngineLoop.RegisterResource("UIDungeon_WorldMap", () => ComponentPrefab<UIDungeon_WorldMap>(p => { }, false));
        EngineLoop.RegisterResource("UI_Worldmap", () => ComponentPrefab<UIWorldMap>(p =>
        {
            p.m_cChapterList = new UIChapterStageList[6];
            p.CHAPTER_VIEWPOS = new Vector3[6];
        }));
        for (int n = 1; n <= 12; n++)
        {
            string chapter = "Bg_WorldMap_ch_" + n;
            EngineLoop.RegisterResource("World/" + chapter, () => Prefab<UIChapterStageList>(chapter));
        }
    }

    /// <summary>The lobby world's building name plates, one a building file name in its order, each with its menu.</summary>
    static readonly UIMainLobby.eLobbyMenuType[] s_buildingMenus =
    {
        UIMainLobby.eLobbyMenuType.GUILD, UIMainLobby.eLobbyMenuType.PUB, UIMainLobby.eLobbyMenuType.ARENA_FREE,
        UIMainLobby.eLobbyMenuType.SHOP, UIMainLobby.eLobbyMenuType.POST, UIMainLobby.eLobbyMenuType.FITTING_ROOM,
        UIMainLobby.eLobbyMenuType.HERO_HOUSE, UIMainLobby.eLobbyMenuType.ADVENTURE, UIMainLobby.eLobbyMenuType.DEFENCE_MODE,
        UIMainLobby.eLobbyMenuType.SOUL_CRAFT, UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY,
    };

    static UnityEngine.Object BuildLobbyWorldWithSlots()
    {
        GameObject prefab = (GameObject)BuildLobbyWorldPrefab();
        UIMainLobbyWorld world = prefab.GetComponent<UIMainLobbyWorld>();
        // The walkers are made at run time (CreateCharacter), not held by the prefab.
        foreach (UICharacterMoveSelf walker in world.m_cCharMove.m_cCharacters) walker.transform.parent = null;
        world.m_cCharMove.m_cCharacters.Clear();
        foreach (UIMainLobby.eLobbyMenuType menu in s_buildingMenus)
        {
            GameObject slot = AssetChild(world.m_objBuildingName, menu.ToString());
            slot.AddComponent<MenuBuildingSlot>().m_eLobbyMenuType = menu;
            slot.AddComponent<UIOneButtonInstance>();
        }
        return prefab;
    }

    /// <summary>The mystery circle: its UFO effects, and the panel whose tweeners include the UFO's.</summary>
    static UnityEngine.Object BuildMisteryCirclePrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("MisteryCircle");
        foreach (string name in new[] { "UFO_Appear", "UFO_HeroIn", "UFO_HeroOut", "MisterySnow", "Mystery_shine", "Mistery Stars" })
            AssetChild(prefab, name);
        GameObject panel = AssetChild(prefab, "Panel");
        panel.AddComponent<UIPanel>();
        AssetChild(panel, "UFO").AddComponent<TweenPosition>();
        return prefab;
    }

    /// <summary>A prefab as the component rule builds it, after set has filled the fields the code needs otherwise.</summary>
    static GameObject ComponentPrefab<T>(Action<T> set, bool hidden = true) where T : Component
    {
        GameObject prefab = EngineLoop.MakeAsset(typeof(T).Name);
        T c = prefab.AddComponent<T>();
        set(c);
        Wire(c, COMPONENT_PREFAB_DEPTH, true, hidden);
        return prefab;
    }

    /// <summary>Each tab's new mark (found by name) with its count label.</summary>
    static void NewMarks(Component[] tabs, string mark, string label)
    {
        foreach (Component tab in tabs) AssetChild(AssetChild(tab.gameObject, mark), label).AddComponent<UILabel>();
    }

    static bool TourLobby()
    {
        UIMainLobbyWorld world = UIMainLobbyWorld.getInstance();
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        Console.WriteLine("[host] lobby world: buildings " + string.Join(", ", world.m_TransBuilding.GetComponentsInChildren<Transform>(true).Where(t => t.parent == world.m_TransBuilding).Select(t => t.name)));
        bool ok = true;
        // Each building's name plate, clicked (MenuBuildingSlot.OnClick -> UIMainLobby.OnClickMenu -> MenuEvent).
        foreach (MenuBuildingSlot slot in world.m_objBuildingName.GetComponentsInChildren<MenuBuildingSlot>(true))
            ok &= LobbyPress("building " + slot.m_eLobbyMenuType, () => slot.gameObject.SendMessage("OnClick"));
        // The lobby's menu buttons and the challenge popup's contents, each through its handler.
        ok &= LobbyPress("jewel craft", () => lobby.SendMessage("OnJewelCraft"));
        ok &= LobbyPress("top bar: inventory", () => UI_Manager.Instance.cTopBar.m_cUIBottomMenu.OpenInventory());
        ok &= LobbyPress("achievements", () => AchievementManager.getInstance().GotoAchievement());
        ok &= LobbyPress("config", () => UI_Manager.Instance.OpenConfig(false));
        // Known stops (README), printed, not counted: the monthly attendance package is the first period product on sale,
        // but the server's sale rows (CashShop) are read under hidden string keys (none is decoded), so none is on sale and
        // it opens nothing; the tower's floors come from a table whose name is a hidden string, so its first row throws.
        foreach (UIOneButtonInstance button in lobby.m_cEventShopMenus.m_cEventMenuBtnList.Where(b => b.gameObject.activeInHierarchy))
            ok &= LobbyPress("event menu " + (UIShop.eShopType)button.m_nBtnIndex, () => lobby.m_cEventShopMenus.SendMessage("OnEventMenuBtn", button.gameObject))
                || (UIShop.eShopType)button.m_nBtnIndex == UIShop.eShopType.EST_NORMAL_MONTH;
        foreach (string content in new[] { "OnDefenceMode", "OnInfinityTower", "OnOrdealSea" })
            ok &= LobbyPress("challenge: " + content, () =>
            {
                lobby.SendMessage("OnChallengeMode");
                UI_Manager.Instance.GetComponentInChildren<UIPopup_Challenge>().SendMessage(content);
            }) || content == "OnInfinityTower";
        ok &= LobbyPress("arena: free match", () => { lobby.OnArena(); lobby.modeSelect.OpenUIArenaFreeMatch(); });
        return ok;
    }

    /// <summary>
    /// Presses a lobby button, prints the screens and popups it opened, and goes back with each one's own handler
    /// (a popup's ClosePopup, a screen's OpenPreUI through the back key). True when it ran with no exception.
    /// </summary>
    static bool LobbyPress(string what, Action press)
    {
        Component[] before = ShownScreens(), opened = new Component[0];
        EngineLoop.LastException = null;
        try { press(); }
        catch (Exception e) { EngineLoop.LastException = e.InnerException ?? e; }
        Exception error = EngineLoop.LastException;
        try
        {
            EngineLoop.RunFrames(10);
            error = error ?? EngineLoop.LastException;
            opened = ShownScreens().Except(before).ToArray();
            foreach (UIPopupBase popup in opened.OfType<UIPopupBase>().Reverse()) popup.ClosePopup();
            // The back key until the lobby is the screen again (a screen's first back may close its own inner popup).
            for (int i = 0; i < 3 && UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_MAIN_LOBBY; i++)
            {
                UI_Manager.Instance.OpenPreUI();
                EngineLoop.RunFrames(2);
            }
        }
        catch (Exception e) { EngineLoop.LastException = e.InnerException ?? e; }
        // The popup screens stay up, empty, once their popup is closed (as in the game).
        bool back = UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_MAIN_LOBBY && ShownScreens().Except(before).All(c => c is UIPopup_Common || c is UIPopup_Local);
        Console.WriteLine("[host] press {0}: opened {1}; {2}", what, opened.Length == 0 ? "nothing" : string.Join(", ", opened.Select(c => c.GetType().Name).Distinct()), back ? "closed, back in the lobby" : "NOT back in the lobby");
        error = error ?? EngineLoop.LastException;
        if (error != null) Console.WriteLine("[host]   exception: " + error);
        return error == null && opened.Length > 0 && back;
    }

    /// <summary>The screens and popups shown now (a popup opened over the lobby is on UI_Manager's popup stack).</summary>
    static Component[] ShownScreens()
    {
        return UnityEngine.Object.FindObjectsOfType<UIBaseInstance>().Cast<Component>()
            .Concat(UI_Manager.Instance.m_StackUIPopupBase.Where(p => p.gameObject.activeInHierarchy)).Distinct().ToArray();
    }
}
