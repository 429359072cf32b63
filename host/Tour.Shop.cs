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
        foreach (string screen in new[] { "UIShop", "UIEventShop" })
            EngineLoop.RegisterResource(screen, () => DeeperPrefab(screen));
        // the purchase prompt keeps its panel's depth
        EngineLoop.RegisterResource("UIPopup_Common", () =>
        {
            GameObject prefab = (GameObject)BuildComponentPrefab("UIPopup_Common");
            prefab.GetComponent<UIPopup_Common>().m_cUIPopup_Searching.gameObject.AddComponent<UIPanel>();
            return prefab;
        });
        EngineLoop.RegisterResource("UIPost", BuildPostPrefab);
        EngineLoop.RegisterResource("UIAchievement", BuildAchievementPrefab);
        EngineLoop.RegisterResource("UICollections", BuildCollectionsPrefab);
        EngineLoop.RegisterResource("UIPopup_Searching", () =>
        {
            GameObject prefab = (GameObject)BuildComponentPrefab("UIPopup_Searching");
            prefab.AddComponent<UIPanel>();
            return prefab;
        });
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);

        Console.WriteLine("[host] shop: open");
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.SHOP);
        EngineLoop.RunFrames(5);
        UIShop shop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_SUMMON);
        UIProductSlot_Large gold = shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First(s => s.m_cShopData.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD);
        for (int i = 0; i < 2; i++)
        {
            int before = UserInfo.getInstance().m_cAccountInfo.gold, items = account.Items.Count;
            Console.WriteLine("[host] shop: buy {0} for {1} gold (gold {2})", gold.m_cShopData.m_strName, gold.m_cShopData.getCost(), before);
            gold.SendMessage("OnBuy", gold.m_gObjBtnBuy);
            PressPopupConfirm();
            EngineLoop.RunFrames(10);
            Console.WriteLine("[host] shop: gold {0} -> {1}, items on the server {2} -> {3}, shown: {4}", before, UserInfo.getInstance().m_cAccountInfo.gold, items, account.Items.Count, UI_Manager.Instance.m_StackUIPopupBase.Peek().GetType().Name);
            UI_Manager.Instance.ClosePopup();
        }

        // a cash product: the store sells nothing here, so the purchase stays unpaid
        shop.SetCategory(UIShop.eShopCategoryType.ESCT_CASH);
        UIProductSlot_Large gems = shop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First();
        int cash = UserInfo.getInstance().m_cAccountInfo.cash, serverItems = account.Items.Count;
        Console.WriteLine("[host] shop: buy {0} for {1} (store price)", gems.m_cShopData.m_strName, gems.m_cShopData.getCost());
        gems.SendMessage("OnBuy", gems.m_gObjBtnBuy);
        PressPopupConfirm();
        EngineLoop.RunFrames(10);
        Console.WriteLine("[host] shop: cash {0} -> {1}, items on the server {2} -> {3}", cash, UserInfo.getInstance().m_cAccountInfo.cash, serverItems, account.Items.Count);

        // back in the lobby, the limited event shop from its menu button
        UIOneButtonInstance eventButton = lobby.m_cEventShopMenus.m_cEventMenuBtnList.First(b => b.m_nBtnIndex == (int)UIShop.eShopType.EST_EVENT_LIMIT);
        Console.WriteLine("[host] event shop: open");
        // the button names the shop's type after the screen first opened (UI_Manager opens at once), so it is pressed again from the lobby
        for (int i = 0; i < 2; i++)
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
            lobby.m_cEventShopMenus.SendMessage("OnEventMenuBtn", eventButton.gameObject);
        }
        UIEventShop eventShop = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);
        UIProductSlot_Large sale = eventShop.m_cProductSlot_List.OfType<UIProductSlot_Large>().First();
        int goldBefore = UserInfo.getInstance().m_cAccountInfo.gold;
        serverItems = account.Items.Count;
        Console.WriteLine("[host] event shop: buy {0} for {1} gold", sale.m_cShopData.m_strName, sale.m_cShopData.getCost());
        sale.SendMessage("OnBuy", sale.m_gObjBtnBuy);
        PressPopupConfirm();
        EngineLoop.RunFrames(10);
        Console.WriteLine("[host] event shop: gold {0} -> {1}, items on the server {2} -> {3}, bought mark {4}", goldBefore, UserInfo.getInstance().m_cAccountInfo.gold, serverItems, account.Items.Count, sale.m_gObjBtnBuy_Complete.activeSelf);

        // attendance: the server counted today at sign-in and sent its reward by mail; the lobby shows it once
        Console.WriteLine("[host] attendance: day {0} counted at sign-in, reward mails in the box {1}", account.LoginDays, account.NewMailCount);
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        lobby.CheckShowAttendancePopup();
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] attendance: shown {0}, today's reward waiting {1}", lobby.m_cAttendanceUI.gameObject.activeInHierarchy, UserInfo.getInstance().IsRewardAttendance());
        lobby.m_cAttendanceUI.SendMessage("OnClose", lobby.m_cAttendanceUI.gameObject);
        lobby.CheckShowAttendancePopup();
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] attendance: asked again: today's reward waiting {0}, day {1}, reward mails {2}", UserInfo.getInstance().IsRewardAttendance(), account.LoginDays, account.NewMailCount);

        // mail: the box lists the reward mail; its slot's receive button claims it
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.POST);
        EngineLoop.RunFrames(5);
        UIPost post = UI_Manager.Instance.GetUI_Script<UIPost>(eUI_InstanceType.EUI_MAIL);
        UIPostSlot[] slots = post.GetComponentsInChildren<UIPostSlot>();
        Console.WriteLine("[host] mail: {0} mail(s) listed", slots.Length);
        goldBefore = account.Gold;
        slots[0].SendMessage("OnRecv", slots[0].gameObject);
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] mail: claimed mail {0} ({1} x{2}): gold on the server {3} -> {4}, mails listed {5}", slots[0].m_cPostData.mailSequence, (COMMONTYPE.eREWARDTYPE)slots[0].m_cPostData.attachedType, slots[0].m_cPostData.count, goldBefore, account.Gold, post.GetComponentsInChildren<UIPostSlot>().Length);
        UI_Manager.Instance.ClosePopup();

        // achievements: the daily login is done; its slot's reward button claims it, a second press is refused by the screen
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
        ManagerBase<AchievementManager>.getInstance().GotoAchievement();
        UIAchievement achievements = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
        UIImageTabButtonInstance daily = achievements.m_cAchievementTab.m_TabList[(int)eACHIEVEMENT_TYPE.DAILY_MISSION - 1];
        achievements.m_cAchievementTab.SendMessage("OnChangeTab", daily.gameObject);
        int done = achievements.GetComponentsInChildren<AchievementListSlot>().First(x => x.m_Data.m_bIsRewardEnable).m_Data.m_nUID;
        for (int i = 0; i < 2; i++)
        {
            goldBefore = account.Gold;
            // the list is rebuilt after a claim, so the slot is looked up again
            AchievementListSlot login = achievements.GetComponentsInChildren<AchievementListSlot>().First(x => x.m_Data.m_nUID == done);
            login.SendMessage("OnReward", login.gameObject);
            EngineLoop.RunFrames(5);
            Console.WriteLine("[host] achievements: reward of {0}: gold on the server {1} -> {2}, claimed {3}", login.m_Data.m_strName, goldBefore, account.Gold, login.m_Data.m_bIsCompleted);
            UI_Manager.Instance.ClosePopup();
        }

        // collections: the screen's hero book
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_COLLECTIONS, false);
        UICollections collections = UI_Manager.Instance.GetUI_Script<UICollections>(eUI_InstanceType.EUI_COLLECTIONS);
        collections.GetCollectionItems(CatalogueInfo.eTYPE.HEROES);
        Console.WriteLine("[host] collections: heroes shown {0}", collections.m_cMenuType[0].GetComponentsInChildren<UIItemSlot>().Length);
        Console.WriteLine("[host] last exception: " + EngineLoop.LastException);
        return EngineLoop.LastException == null;
    }

    /// <summary>Presses the confirm (right) button of the common popup on top, if one is shown.</summary>
    static void PressPopupConfirm()
    {
        UIPopup_Searching popup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cUIPopup_Searching;
        Console.WriteLine("[host] popup " + (popup != null) + " " + (popup != null && popup.gameObject.activeInHierarchy));
        if (popup != null && popup.gameObject.activeInHierarchy) popup.SendMessage("RightButtonClick", popup.gameObject);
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
