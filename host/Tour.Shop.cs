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
        RegisterShopPrefabs();
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);
        AccountDetail mine = UserInfo.getInstance().m_cAccountInfo;

        // shop: a gold summon bought, then again without the gold for it; a cash product the store does not sell
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.SHOP);
        UIShop shop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_SUMMON);
        UIProductSlot_Large summon = shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First(s => s.m_cShopData.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD);
        for (int i = 0; i < 2; i++)
            Buy("shop", summon, account);
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_CASH);
        Buy("shop", shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First(), account);

        // event shop, from the lobby's menu button; the button names the shop's type after the screen opened
        // (UI_Manager opens at once), so the type shows from the second press
        UIOneButtonInstance limit = lobby.m_cEventShopMenus.m_cEventMenuBtnList.First(b => b.m_nBtnIndex == (int)UIShop.eShopType.EST_EVENT_LIMIT);
        for (int i = 0; i < 2; i++)
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
            lobby.m_cEventShopMenus.SendMessage("OnEventMenuBtn", limit.gameObject);
        }
        UIProductSlot_Large sale = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP).m_cProductSlot_List.OfType<UIProductSlot_Large>().First();
        Buy("event shop", sale, account);
        Console.WriteLine("[host] event shop: {0} marked bought {1}", sale.m_cShopData.m_strName, sale.m_gObjBtnBuy_Complete.activeSelf);

        // attendance: the server counted today at sign-in and mailed its reward; the lobby shows it once
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        for (int i = 0; i < 2; i++)
        {
            lobby.CheckShowAttendancePopup();
            EngineLoop.RunFrames(5);
            Console.WriteLine("[host] attendance: day {0}, reward to show {1}, calendar shown {2}, new mails {3}", account.LoginDays, UserInfo.getInstance().IsRewardAttendance(), lobby.m_cAttendanceUI.gameObject.activeInHierarchy, account.NewMailCount);
            lobby.m_cAttendanceUI.SendMessage("OnClose", lobby.m_cAttendanceUI.gameObject);
        }

        // mail: the box lists the attendance reward; its slot's receive button claims it
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.POST);
        EngineLoop.RunFrames(5);
        UIPost post = UI_Manager.Instance.GetUI_Script<UIPost>(eUI_InstanceType.EUI_MAIL);
        UIPostSlot mail = post.GetComponentsInChildren<UIPostSlot>().First();
        int gold = account.Gold;
        mail.SendMessage("OnRecv", mail.gameObject);
        EngineLoop.RunFrames(60);
        Console.WriteLine("[host] mail: claimed {0} x{1}: gold on the server {2} -> {3}, mails listed {4}", (COMMONTYPE.eREWARDTYPE)mail.m_cPostData.attachedType, mail.m_cPostData.count, gold, account.Gold, post.GetComponentsInChildren<UIPostSlot>().Length);
        UI_Manager.Instance.ClosePopup();

        // achievements: the daily summon (done by the summon above) claimed from its slot, then pressed again
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        ManagerBase<AchievementManager>.getInstance().GotoAchievement();
        UIAchievement achievements = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
        achievements.m_cAchievementTab.SendMessage("OnChangeTab", achievements.m_cAchievementTab.m_TabList[(int)eACHIEVEMENT_TYPE.DAILY_MISSION - 1].gameObject);
        int done = achievements.GetComponentsInChildren<AchievementListSlot>().First(x => x.m_Data.m_bIsRewardEnable).m_Data.m_nUID;
        for (int i = 0; i < 2; i++)
        {
            // the list is rebuilt after a claim, so the slot is looked up each time
            AchievementListSlot slot = achievements.GetComponentsInChildren<AchievementListSlot>().First(x => x.m_Data.m_nUID == done);
            gold = account.Gold;
            slot.SendMessage("OnReward", slot.gameObject);
            EngineLoop.RunFrames(60);   // the reward popup plays to its end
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
    static void Buy(string screen, UIProductSlot_Large product, GameApiServer.Account account)
    {
        AccountDetail mine = UserInfo.getInstance().m_cAccountInfo;
        int gold = mine.gold, cash = mine.cash, items = account.Items.Count;
        product.SendMessage("OnBuy", product.m_gObjBtnBuy);
        UIPopup_Searching prompt = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cUIPopup_Searching;
        if (prompt != null && prompt.gameObject.activeInHierarchy) prompt.SendMessage("RightButtonClick", prompt.gameObject);
        EngineLoop.RunFrames(10);
        Console.WriteLine("[host] {0}: buy {1} ({2} {3}): gold {4} -> {5}, cash {6} -> {7}, items on the server {8} -> {9}, shown {10}", screen, product.m_cShopData.m_strName,
            product.m_cShopData.getCost(), product.m_cShopData.m_eCostType, gold, mine.gold, cash, mine.cash, items, account.Items.Count,
            UI_Manager.Instance.IsOpenPopup() ? UI_Manager.Instance.m_StackUIPopupBase.Peek().GetType().Name : "no popup");
        UI_Manager.Instance.ClosePopup();
    }

    /// <summary>The prefabs of these screens whose parts lie deeper than the Resources rule fills.</summary>
    static void RegisterShopPrefabs()
    {
        foreach (string screen in new[] { "UIShop", "UIEventShop" })
            EngineLoop.RegisterResource(screen, () => DeeperPrefab(screen));
        // the purchase prompt keeps its panel's depth
        EngineLoop.RegisterResource("UIPopup_Common", () =>
        {
            GameObject prefab = (GameObject)BuildComponentPrefab("UIPopup_Common");
            prefab.GetComponent<UIPopup_Common>().m_cUIPopup_Searching.gameObject.AddComponent<UIPanel>();
            return prefab;
        });
        EngineLoop.RegisterResource("UIPopup_Searching", () =>
        {
            GameObject prefab = (GameObject)BuildComponentPrefab("UIPopup_Searching");
            prefab.AddComponent<UIPanel>();
            return prefab;
        });
        EngineLoop.RegisterResource("UIPost", BuildPostPrefab);
        EngineLoop.RegisterResource("UIAchievement", BuildAchievementPrefab);
        EngineLoop.RegisterResource("UICollections", BuildCollectionsPrefab);
    }

    /// <summary>The mail box: its scroll view builds rows from a mail slot, one tab a mail kind (ePostType from 1) with its new mark.</summary>
    static UnityEngine.Object BuildPostPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIPost");
        UIPost post = prefab.AddComponent<UIPost>();
        UIExScrollView scroll = AssetChild(prefab, "ScrollView").AddComponent<UIExScrollView>();
        post.m_cScrollView = scroll;
        scroll.m_gObjOriItem = AssetChild(scroll.gameObject, "PostSlot");
        scroll.m_gObjOriItem.SetActive(false);
        Wire(scroll.m_gObjOriItem.AddComponent<UIPostSlot>(), 2, true, true);
        Wire(scroll, 1, true);
        post.m_cTabButtons = AssetChild(prefab, "Tabs").AddComponent<UIPostTab>();
        post.m_cTabButtons.m_cRoot = post;
        post.m_cTabButtons.m_lTabs = Enumerable.Range(1, (int)ePostType.MAX - 1).Select(i =>
        {
            GameObject tab = AssetChild(post.m_cTabButtons.gameObject, "Tab" + i);
            AssetChild(AssetChild(tab, "NewMark"), "New_Xqty").AddComponent<UILabel>();
            UIImageTabButtonInstance button = tab.AddComponent<UIImageTabButtonInstance>();
            button.m_nBtnIdx = i;
            return button;
        }).ToArray();
        Wire(post, 3, true, true);
        return prefab;
    }

    /// <summary>The achievements: the scroll view builds rows from a list slot; a tab a kind (eACHIEVEMENT_TYPE from 1) with its new mark.</summary>
    static UnityEngine.Object BuildAchievementPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UIAchievement");
        UIAchievement achievement = prefab.AddComponent<UIAchievement>();
        UIExScrollView scroll = AssetChild(prefab, "ScrollView").AddComponent<UIExScrollView>();
        achievement.m_cScrollView = scroll;
        scroll.m_gObjOriItem = AssetChild(scroll.gameObject, "AchievementSlot");
        scroll.m_gObjOriItem.SetActive(false);
        Wire(scroll.m_gObjOriItem.AddComponent<AchievementListSlot>(), 2, true, true);
        Wire(scroll, 1, true);
        achievement.m_cAchievementTab = AssetChild(prefab, "Tabs").AddComponent<UIAchievementTab>();
        achievement.m_cAchievementTab.m_UIAchievement = achievement;
        achievement.m_cAchievementTab.m_TabList = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject tab = AssetChild(achievement.m_cAchievementTab.gameObject, "Tab" + i);
            AssetChild(AssetChild(tab, "Image_New"), "Label").AddComponent<UILabel>();
            UIImageTabButtonInstance button = tab.AddComponent<UIImageTabButtonInstance>();
            button.m_nBtnIdx = i;
            return button;
        }).ToArray();
        Wire(achievement, 3, true, true);
        return prefab;
    }

    /// <summary>The collections: one menu a UICollections.eCOLLECTION_MENU_TYPE, each cloning an item slot.</summary>
    static UnityEngine.Object BuildCollectionsPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UICollections");
        UICollections collections = prefab.AddComponent<UICollections>();
        collections.m_cMenuType = new[] { typeof(UICollection_Heroes), typeof(UICollection_ForgottenRuinsList), typeof(UICollection_Avatars), typeof(UICollection_NormalItems) }
            .Select(t => (UICollectionBase)AssetChild(prefab, t.Name).AddComponent(t)).ToArray();
        foreach (UICollectionBase menu in collections.m_cMenuType)
        {
            menu.m_gObjOriSlot = AssetChild(menu.gameObject, "Slot");
            menu.m_gObjOriSlot.SetActive(false);
            menu.m_gObjOriSlot.AddComponent<UIItemSlot>();
        }
        Wire(collections, 3, true, true);
        Deepen(prefab);
        return prefab;
    }

    /// <summary>A screen prefab from its component (the Resources rule), its parts' own parts filled deeper.</summary>
    static UnityEngine.Object DeeperPrefab(string name)
    {
        GameObject prefab = (GameObject)BuildComponentPrefab(name);
        Deepen(prefab);
        return prefab;
    }

    /// <summary>Fills the inspector fields of every part under the object two levels deeper; an item slot gets its touch collider.</summary>
    static void Deepen(GameObject root)
    {
        foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
            Wire(c, 2, true, true);
        foreach (UIItemSlot slot in root.GetComponentsInChildren<UIItemSlot>(true))
            slot.gameObject.AddComponent<BoxCollider>();
    }

    /// <summary>The lobby's attendance calendar: the day slot it clones, and its parts filled deeper.</summary>
    static void BuildAttendanceParts(UIAttendance attendance)
    {
        attendance.m_gObjOriAttendanceSlot.AddComponent<UIAttendanceRewardSlot>();
        Deepen(attendance.gameObject);
    }
}
