// The host's tour "shop": shop, event shop, achievements, attendance, mail and collections, each action once from the lobby.
using System;
using System.Linq;
using Servers;
using UnityEngine;

public static partial class Program
{
    static bool TourShop()
    {
        EngineLoop.LastException = null;
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);
        AccountDetail mine = UserInfo.getInstance().m_cAccountInfo;

        // shop: a gold summon bought, then again without the gold for it; a cash product the store does not sell
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.SHOP);
        UIShop shop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_SUMMON);
        UIProductSlot_Large summon = shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First(s => s.m_cShopData.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD);
        for (int i = 0; i < 2; i++)
            Buy("shop", summon, AppConfig.PROTOCOL_SHOP_I_GACHA, account);
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_CASH);
        Buy("shop", shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First(), "REGIST_IN_APP_PURCHASE", account);

        // event shop, from the lobby's menu button; the button names the shop's type after the screen opened
        // (UI_Manager opens at once), so the type shows from the second press
        UIOneButtonInstance limit = lobby.m_cEventShopMenus.m_cEventMenuBtnList.First(b => b.m_nBtnIndex == (int)UIShop.eShopType.EST_EVENT_LIMIT);
        for (int i = 0; i < 2; i++)
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
            lobby.m_cEventShopMenus.SendMessage("OnEventMenuBtn", limit.gameObject);
        }
        UIProductSlot_Large sale = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP).m_cProductSlot_List.OfType<UIProductSlot_Large>().First();
        Buy("event shop", sale, AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS, account);
        Console.WriteLine("[host] event shop: {0} marked bought {1}", sale.m_cShopData.m_strName, sale.m_gObjBtnBuy_Complete.activeSelf);

        // attendance: the server counted today at sign-in and mailed its reward; the lobby shows it once
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        for (int i = 0; i < 2; i++)
        {
            lobby.CheckShowAttendancePopup();
            EngineLoop.RunFrames(5);
            Console.WriteLine("[host] attendance: day {0}, reward to show {1}, calendar shown {2}, new mails {3}", account.LoginDays, UserInfo.getInstance().IsRewardAttendance(), lobby.m_cAttendanceUI.gameObject.activeInHierarchy, account.NewMailCount);
            if (lobby.m_cAttendanceUI.gameObject.activeInHierarchy) lobby.m_cAttendanceUI.SendMessage("OnClose", lobby.m_cAttendanceUI.gameObject);
        }

        // mail: the box lists the attendance reward; its slot's receive button claims it
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.POST);
        Answered(ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e);
        UIPost post = UI_Manager.Instance.GetUI_Script<UIPost>(eUI_InstanceType.EUI_MAIL);
        UIPostSlot mail = post.GetComponentsInChildren<UIPostSlot>().First();
        int gold = account.Gold;
        mail.SendMessage("OnRecv", mail.gameObject);
        Answered(ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0);
        Console.WriteLine("[host] mail: claimed {0} x{1}: gold on the server {2} -> {3}, mails listed {4}", (COMMONTYPE.eREWARDTYPE)mail.m_cPostData.attachedType, mail.m_cPostData.count, gold, account.Gold, post.GetComponentsInChildren<UIPostSlot>().Length);
        UI_Manager.Instance.ClosePopup();

        // achievements: the daily summon (done by the summon above) claimed from its slot, then pressed again
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        ManagerBase<AchievementManager>.getInstance().GotoAchievement();
        UIAchievement achievements = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
        achievements.m_cAchievementTab.SendMessage("OnChangeTab", achievements.m_cAchievementTab.m_TabList[(int)eACHIEVEMENT_TYPE.DAILY_MISSION - 1].gameObject);
        // (an account that could not pay for the summon, its gold spent by a tour before this one, has none to claim)
        AchievementListSlot ready = achievements.GetComponentsInChildren<AchievementListSlot>().FirstOrDefault(x => x.m_Data.m_bIsRewardEnable);
        if (ready == null) Console.WriteLine("[host] achievements: no reward to claim (no summon bought)");
        int done = ready == null ? 0 : ready.m_Data.m_nUID;
        for (int i = 0; done != 0 && i < 2; i++)
        {
            // the list is rebuilt after a claim, so the slot is looked up each time
            AchievementListSlot slot = achievements.GetComponentsInChildren<AchievementListSlot>().First(x => x.m_Data.m_nUID == done);
            gold = account.Gold;
            slot.SendMessage("OnReward", slot.gameObject);
            Answered(Achieve.PACKET_ACHIEVE_REWARD);
            Console.WriteLine("[host] achievements: reward of {0}: gold on the server {1} -> {2}, claimed {3}", slot.m_Data.m_strName, gold, account.Gold, slot.m_Data.m_bIsCompleted);
            UI_Manager.Instance.ClosePopup();
        }

        // collections: the hero book
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_COLLECTIONS, false);
        UICollections collections = UI_Manager.Instance.GetUI_Script<UICollections>(eUI_InstanceType.EUI_COLLECTIONS);
        collections.GetCollectionItems(CatalogueInfo.eTYPE.HEROES);
        Console.WriteLine("[host] collections: heroes shown {0}", collections.m_cMenuType[0].GetComponentsInChildren<UIItemSlot>().Length);
        Console.WriteLine("[host] shop tour: gold {0} on the server, {1} in the game; cash {2}, {3}; items on the server {4}", account.Gold, mine.gold, account.Cash, mine.cash, account.Items.Count);
        if (EngineLoop.LastException != null) Console.WriteLine("[host] shop tour: " + EngineLoop.LastException);
        return EngineLoop.LastException == null;
    }

    /// <summary>Presses a product's buy button and its prompt's confirm (right) button; prints what changed and the popup shown.</summary>
    static void Buy(string screen, UIProductSlot_Large product, string request, GameApiServer.Account account)
    {
        AccountDetail mine = UserInfo.getInstance().m_cAccountInfo;
        int gold = mine.gold, cash = mine.cash, items = account.Items.Count;
        product.SendMessage("OnBuy", product.m_gObjBtnBuy);
        UIPopup_Searching prompt = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cUIPopup_Searching;
        if (prompt != null && prompt.gameObject.activeInHierarchy) prompt.SendMessage("RightButtonClick", prompt.gameObject);
        Answered(request);
        Console.WriteLine("[host] {0}: buy {1} ({2} {3}): gold {4} -> {5}, cash {6} -> {7}, items on the server {8} -> {9}, shown {10}", screen, product.m_cShopData.m_strName,
            product.m_cShopData.getCost(), product.m_cShopData.m_eCostType, gold, mine.gold, cash, mine.cash, items, account.Items.Count,
            UI_Manager.Instance.IsOpenPopup() ? UI_Manager.Instance.m_StackUIPopupBase.Peek().GetType().Name : "no popup");
        UI_Manager.Instance.ClosePopup();
    }

    /// <summary>Steps frames until the game API has answered the request (if the screen sent it) and the popups it opened have played.</summary>
    static void Answered(string request)
    {
        EngineLoop.RunFrames(2);
        EngineLoop.RunUntil(() => !NetManager.Instance.IsRequestPacket(Settings.GAME_SERVER_URL + request), 600);
        EngineLoop.RunFrames(60);
    }

    /// <summary>The prefabs of these screens whose parts the component rule does not make (registered at the start).</summary>
    static void RegisterShopPrefabs()
    {
        // the purchase prompt keeps its panel's depth
        EngineLoop.RegisterResource("UIPopup_Searching", () => ComponentPrefab<UIPopup_Searching>(p => p.gameObject.AddComponent<UIPanel>()));
        EngineLoop.RegisterResource("UIPost", BuildPostPrefab);
        EngineLoop.RegisterResource("UIAchievement", BuildAchievementPrefab);
        EngineLoop.RegisterResource("UICollections", BuildCollectionsPrefab);
    }

    /// <summary>The mail box: its rows cloned from a mail slot, a tab a mail kind (ePostType from 1) with its new mark.</summary>
    static UnityEngine.Object BuildPostPrefab()
    {
        return ComponentPrefab<UIPost>(p =>
        {
            p.m_cScrollView = Rows<UIPostSlot>(p);
            p.m_cTabButtons = AssetChild(p.gameObject, "m_cTabButtons").AddComponent<UIPostTab>();
            p.m_cTabButtons.m_lTabs = Tabs(p.m_cTabButtons, (int)ePostType.MAX - 1, "NewMark", "New_Xqty");
            p.m_cTabButtons.m_cRoot = p;
        });
    }

    /// <summary>The achievements: rows cloned from a list slot, a tab a kind (eACHIEVEMENT_TYPE from 1) with its new mark.</summary>
    static UnityEngine.Object BuildAchievementPrefab()
    {
        return ComponentPrefab<UIAchievement>(p =>
        {
            p.m_cScrollView = Rows<AchievementListSlot>(p);
            p.m_cAchievementTab = AssetChild(p.gameObject, "m_cAchievementTab").AddComponent<UIAchievementTab>();
            p.m_cAchievementTab.m_TabList = Tabs(p.m_cAchievementTab, 3, "Image_New", "Label");
            p.m_cAchievementTab.m_UIAchievement = p;
        });
    }

    /// <summary>The collections: one menu a UICollections.eCOLLECTION_MENU_TYPE, each cloning a hidden item slot.</summary>
    static UnityEngine.Object BuildCollectionsPrefab()
    {
        return ComponentPrefab<UICollections>(p => p.m_cMenuType = new[] { typeof(UICollection_Heroes), typeof(UICollection_ForgottenRuinsList), typeof(UICollection_Avatars), typeof(UICollection_NormalItems) }
            .Select(t =>
            {
                UICollectionBase menu = (UICollectionBase)AssetChild(p.gameObject, t.Name).AddComponent(t);
                menu.m_gObjOriSlot = AssetChild(menu.gameObject, "m_gObjOriSlot");
                menu.m_gObjOriSlot.SetActive(false);
                menu.m_gObjOriSlot.AddComponent<BoxCollider>();
                Wire(menu.m_gObjOriSlot.AddComponent<UIItemSlot>(), 2, true, true);
                Wire(menu, 2, true, true);
                return menu;
            }).ToArray());
    }

    /// <summary>A scroll view whose rows are clones of a hidden row holding the component.</summary>
    static UIExScrollView Rows<T>(Component screen) where T : Component
    {
        UIExScrollView scroll = AssetChild(screen.gameObject, "m_cScrollView").AddComponent<UIExScrollView>();
        scroll.m_gObjOriItem = AssetChild(scroll.gameObject, typeof(T).Name);
        scroll.m_gObjOriItem.SetActive(false);
        Wire(scroll.m_gObjOriItem.AddComponent<T>(), 2, true, true);
        Wire(scroll, 1, true);
        return scroll;
    }

    /// <summary>Tab buttons numbered from 1 (the index the screen reads), each with its new mark and count label.</summary>
    static UIImageTabButtonInstance[] Tabs(Component strip, int count, string mark, string label)
    {
        UIImageTabButtonInstance[] tabs = Enumerable.Range(1, count).Select(i => AssetChild(strip.gameObject, "Tab" + i).AddComponent<UIImageTabButtonInstance>()).ToArray();
        for (int i = 0; i < count; i++) tabs[i].m_nBtnIdx = i + 1;
        NewMarks(tabs, mark, label);
        return tabs;
    }

    /// <summary>The lobby's attendance calendar: the day slot it clones, and its parts.</summary>
    static void BuildAttendanceParts(UIAttendance attendance)
    {
        Wire(attendance.m_gObjOriAttendanceSlot.AddComponent<UIAttendanceRewardSlot>(), 2, true, true);
        Wire(attendance, COMPONENT_PREFAB_DEPTH, true, true);
    }
}
