// The host's tour "lobby": each lobby building and menu button pressed once through the game's own handler.
using System;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>The lobby's own prefabs: the world with its building name plates and the mystery circle, the produce screen it loads at start.</summary>
    static void RegisterLobbyPrefabs()
    {
        EngineLoop.RegisterResource("Contents_Main_Lobby", BuildLobbyWorldWithSlots);
        EngineLoop.RegisterResource("Prefab_Common/MisteryCircle", BuildMisteryCirclePrefab);
        EngineLoop.RegisterResource("UIProduce", BuildProducePrefab);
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

    /// <summary>The produce screen (EUI_PRODUCE): UIProduceRoot over its UIProduce, each pointing at the other.</summary>
    static UnityEngine.Object BuildProducePrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIProduce");
        UIProduceRoot root = prefab.AddComponent<UIProduceRoot>();
        UIProduce produce = root.m_cProduce = AssetChild(prefab, "m_cProduce").AddComponent<UIProduce>();
        produce.m_cParent = root;
        produce.m_cBluePrintItemGroup = AssetChild(produce.gameObject, "m_cBluePrintItemGroup").AddComponent<UIProduceBluePrintItemGroup>();
        produce.m_cBluePrintItemGroup.m_cProduceRoot = produce;
        Wire(root, 3, true, true);
        Wire(produce, 3, true, true);
        Wire(produce.m_cBluePrintItemGroup, 2, true, true);
        // The result's info panel, past the wired depth, shows its cost as it is enabled.
        foreach (UIProducePolishInfo info in prefab.GetComponentsInChildren<UIProducePolishInfo>(true)) Wire(info, 1, true, true);
        return prefab;
    }

    static bool TourLobby()
    {
        UIMainLobbyWorld world = UIMainLobbyWorld.getInstance();
        MenuBuildingSlot[] slots = world.m_objBuildingName.GetComponentsInChildren<MenuBuildingSlot>();
        Console.WriteLine("[host] lobby world: {0} buildings ({1})", world.m_TransBuilding.childCount, string.Join(", ", Enumerable.Range(0, world.m_TransBuilding.childCount).Select(i => world.m_TransBuilding.GetChild(i).name)));
        return true;
    }
}
