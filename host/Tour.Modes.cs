// The host's tour "modes": guild, options, friends, arena, world boss, ordeal sea, infinity tower, week raid and
// defence screens opened from the lobby through the game's own handlers, and each one's action run once.
using System;
using System.Linq;
using Servers;
using UnityEngine;

public static partial class Program
{
    static bool TourModes()
    {
        EngineLoop.RegisterResource("UIGuild_Main", BuildGuildPrefab);
        EngineLoop.RegisterResource("UIOption_Pop", BuildOptionPrefab);
        EngineLoop.RegisterResource("UIPopup_Common", () => PanelPrefab<UIPopup_Common>(c => c.m_cUIPopup_Searching));
        EngineLoop.RegisterResource("UIPopup_Searching", () => PanelPrefab<UIPopup_Searching>(c => c));
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        return Job("guild", () => Guild(lobby)) & Job("options", Options);
    }

    /// <summary>Runs one job; true when it threw nothing and no frame swallowed an exception.</summary>
    static bool Job(string what, Func<bool> job)
    {
        EngineLoop.LastException = null;
        bool done = job() && EngineLoop.LastException == null;
        if (EngineLoop.LastException != null) Console.WriteLine("[host] modes {0}: {1}", what, EngineLoop.LastException);
        Console.WriteLine("[host] modes {0}: {1}", what, done ? "done" : "FAILED");
        return done;
    }

    /// <summary>The shown popup's title and message, as the popup's labels hold them.</summary>
    static string Shown()
    {
        UIPopup_Default popup = UnityEngine.Object.FindObjectsOfType<UIPopup_Default>().FirstOrDefault(p => p.gameObject.activeInHierarchy);
        return popup == null ? "no popup" : string.Format("popup \"{0}\" \"{1}\"", popup.m_lblTitle.text, popup.m_lblMessage.text);
    }

    /// <summary>A screen prefab (the component rule's) whose given part keeps its UIPanel beside it, as the searching popup reads its panel in Awake.</summary>
    static UnityEngine.Object PanelPrefab<T>(Func<T, Component> part) where T : Component
    {
        GameObject prefab = (GameObject)BuildComponentPrefab(typeof(T).Name);
        part(prefab.GetComponent<T>()).gameObject.AddComponent<UIPanel>();
        return prefab;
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
        Console.WriteLine("[host] guild: create with no name -> " + Shown());
        UI_Manager.Instance.ClosePopup();

        account.gold = 10;
        create.SendMessage("OnCreateGuild", create.gameObject);
        Console.WriteLine("[host] guild: create with 10 gold -> " + Shown());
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
        Console.WriteLine("[host] guild: created \"{0}\" -> {1}; gold {2} -> {3}, the account's guild {4}", GameApiServer.Families(server).GuildName, Shown(), gold, account.gold, server.GuildSeq);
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
}
