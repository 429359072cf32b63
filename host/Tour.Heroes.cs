// The host's tour "heroes": the hero, inventory, team, jewel and produce screens opened from the lobby, each job
// once through the screens' own buttons and handlers with the account's items, and one refused for want of gold.
using System;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>The hero screens' prefabs (registered at start: the lobby loads some of these screens before a tour runs).</summary>
    static void RegisterHeroPrefabs()
    {
        EngineLoop.RegisterResource("UIHeroManage", BuildHeroManagePrefab);
        EngineLoop.RegisterResource("Prefabs/UIEquipmentInfoPop", BuildEquipmentInfoPopPrefab);
        EngineLoop.RegisterResource("Prefabs/UIEnchantMgr", BuildEnchantMgrPrefab);
        EngineLoop.RegisterResource("UICharacterTabList", BuildCharacterTabListPrefab);
        EngineLoop.RegisterResource("UIProduce", BuildProducePrefab);
        EngineLoop.RegisterResource("UITeamManage", BuildTeamManagePrefab);
        EngineLoop.RegisterResource("Prefab/UI_Contents/TeamManage/RaidFour_Slot/UI_RaidFourDeck_Free", BuildRaidDeckPrefab);
        EngineLoop.RegisterResource("UIJewelManage", BuildJewelManagePrefab);
        foreach (string path in new[] { "Prefabs/UIPartsView", "Prefabs/UIHeroInfoPop", "Prefabs/UISkillLevelUpPop", "Prefabs/UIComboSkillPopup", "UIItemSlot", "UIPopup_ItemSell" })
        {
            string p = path;
            EngineLoop.RegisterResource(p, () => DeepPrefab(p));
        }
    }

    static bool TourHeroes()
    {
        EngineLoop.LastException = null;
        InvenItemManager items = InvenItemManager.getInstance();
        InvenHeroInfo knight = InvenHeroManager.getInstance().getValueWithKey(1);
        Func<string> gold = () => "gold " + UserInfo.getInstance().m_cAccountInfo.gold;

        // The hero screen from the top bar's inventory button: look at the knight.
        UI_Manager.Instance.cTopBar.m_cUIBottomMenu.OpenInventory();
        EngineLoop.RunFrames(10);
        UIHeroManage hero = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        hero.ShowHeroInfo(true);
        Console.WriteLine("[host] hero screen: {0} level {1}, battle power {2}, right hand item {3}; {4}", knight.getHeroInfo().m_strName, knight.level, knight.GetBattlePower(true), knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_nUID, gold());
        hero.ShowHeroInfo(false);

        // Equip the second sword from the bag: its slot, then the item popup's equip button.
        hero.ClickItemSlotEvent(3, false);
        Press(hero.m_cEquipmentInfoPop_Possessed.m_gObjBtnEquip);
        EngineLoop.RunUntil(() => knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_lSequence == 3, 30);
        Console.WriteLine("[host] equip: the knight's right hand holds item {0} (sequence 3), battle power {1}", knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_nUID, knight.GetBattlePower(true));

        // Enchant the worn helm with the bow: the helm's popup, its enchant button, the bow's slot, the enchant button.
        InvenItemInfo helm = items.getValueWithKey(2);
        hero.ClickItemSlotEvent(2, true);
        Press(hero.m_cEquipmentInfoPop_Equip.m_cBtnEnchant.gameObject);
        hero.ClickItemSlotEvent(4, false);
        Press(hero.m_cEnchantMgr.m_cEnchant_Equipment.m_cOneBtnInstEnchant.gameObject);
        EngineLoop.RunUntil(() => helm.cItem.enchantExp > 0, 300);
        Console.WriteLine("[host] enchant: item {0} enchant exp {1}, the bow used up ({2}); {3}", helm.m_nUID, helm.cItem.enchantExp, items.getValueWithKey(4) == null ? "gone" : "still there", gold());
        EngineLoop.RunUntil(() => !hero.m_cEnchantMgr.m_bProgressing, 300);
        Press(hero.m_cEnchantMgr.m_cEnchant_Process.m_cEnchant_Result.transform.Find("BtnOk").gameObject);
        hero.OpenPreUI();
        EngineLoop.RunFrames(3);

        // Sell the first sword, now in the bag: its popup's sell button, then the sell popup's sell button.
        hero.ClickItemSlotEvent(1, false);
        Press(hero.m_cEquipmentInfoPop_Possessed.m_cBtnSell.gameObject);
        UIPopup_ItemSell sell = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON).m_cPopup_ItemSell;
        sell.gameObject.SendMessage("OnSell", sell.gameObject);
        EngineLoop.RunUntil(() => items.getValueWithKey(1) == null, 30);
        Console.WriteLine("[host] sell: item 110000001 (sequence 1) {0}; {1}", items.getValueWithKey(1) == null ? "sold" : "still there", gold());

        // Craft the armour's recipe from the lobby's soul craft building: the armour page, the recipe, its produce button.
        UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY);
        lobby.MenuEvent(UIMainLobby.eLobbyMenuType.SOUL_CRAFT);
        UIProduce produce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE).m_cProduce;
        produce.OpenMainPage(UIProduce.eMainTitleItemType.ARMOR, 0);
        produce.OnItemClicked(CraftManager.getInstance().getItem<CraftInfo>(120000002), null);
        Press(produce.m_cBluePrintItemGroup.m_gObjButtonProduce);
        EngineLoop.RunUntil(() => items.GetItemCountWithUID(120000002) > 0 && !produce.IsOnProgress(), 200);
        Console.WriteLine("[host] craft: armour made {0}, iron ore left {1}, cloth rolls left {2}; {3}", items.GetItemCountWithUID(120000002), items.GetItemCountWithUID(300000001), items.GetItemCountWithUID(300000003), gold());
        // Once more, short of gold: the recipe asks the player to go to the shop and sends nothing.
        Func<int> crafts = () => Servers.GameApiServer.Log.Count(l => l.StartsWith(PacketBase.C2S_ITEM_COMPOSE_REQ));
        int sent = crafts();
        Press(produce.m_cBluePrintItemGroup.m_gObjButtonProduce);
        UIPopup_Default notice = UnityEngine.Object.FindObjectOfType<UIPopup_Default>();
        Console.WriteLine("[host] craft again with {0}: refused, the not-enough-gold notice {1}, {2} craft requests sent, armour {3}", gold(), notice != null ? "shown" : "not shown", crafts() - sent, items.GetItemCountWithUID(120000002));
        notice.Cancel();
        EngineLoop.RunFrames(3);

        // The team screen: take the first hero of the formation out of it, then put it back.
        UserInfo user = UserInfo.getInstance();
        Func<string> formation = () => string.Join(",", user.m_cStageFormation.lFormations) + " (stored " + string.Join(",", Servers.GameApiServer.Find(GlobalVariables.g_strAccountID).Formation) + ")";
        Console.WriteLine("[host] team: formation " + formation());
        UITeamManage team = (UITeamManage)UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE);
        EngineLoop.RunFrames(5);
        UIFormationHeroOptionSlot first = team.m_cHeroOptions.GetOptionSlot(user.m_cStageFormation.lFormations[0]);
        team.OnTouchHeroOptionSlot(first);
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] team: hero {0} out, formation {1}", first.m_nUID, formation());
        team.OnTouchHeroOptionSlot(first);
        EngineLoop.RunFrames(5);
        Console.WriteLine("[host] team: hero {0} in, formation {1}", first.m_nUID, formation());

        // The jewel screen from the lobby's jewel building.
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY);
        lobby.SendMessage("OnJewelCraft");
        EngineLoop.RunFrames(5);
        UIJewelManage jewel = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);
        // Sell one of the two red jewels: its inventory slot, the jewel panel's sell button, the sell popup's count and sell.
        jewel.OnSelectInventoryJewel(jewel.m_cInventory.m_lSlots.First(x => x.m_lJewelSeqID == 7).gameObject);
        jewel.OnSell(jewel.m_cEquippedJewels.gameObject);
        sell.gameObject.SendMessage("OnSell", sell.gameObject);
        sell.gameObject.SendMessage("OnSell", sell.gameObject);
        EngineLoop.RunUntil(() => items.GetItemCountWithUID(600000001) < 2, 30);
        Console.WriteLine("[host] jewel screen: red jewels left {0}; {1}", items.GetItemCountWithUID(600000001), gold());
        return EngineLoop.LastException == null;
    }

    /// <summary>Clicks a button (its NGUI click message).</summary>
    static void Press(GameObject button)
    {
        button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        EngineLoop.RunFrames(3);
    }

    /// <summary>
    /// The hero screen: its inspector parts (the popups it loads itself stay unset) and the hero tab list's holder,
    /// saved inactive (it wakes when first shown, once UI_Manager knows it: its Awake looks itself up there).
    /// </summary>
    static GameObject BuildHeroManagePrefab()
    {
        GameObject prefab = DeepPrefab("UIHeroManage", false);
        prefab.GetComponent<UIHeroManage>().m_gObjCharTabListDM.AddComponent<UICharacterTabAttachDummy>();
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>The hero tab list with its hero tab template.</summary>
    static GameObject BuildCharacterTabListPrefab()
    {
        GameObject prefab = DeepPrefab("UICharacterTabList");
        Wire(prefab.GetComponent<UICharacterTabList>().m_gObjOriCharacter.AddComponent<UICharacter>(), 2, true);
        return prefab;
    }

    /// <summary>The item popup with its sell, enchant and equip buttons.</summary>
    static GameObject BuildEquipmentInfoPopPrefab()
    {
        GameObject prefab = DeepPrefab("Prefabs/UIEquipmentInfoPop");
        UIEquipmentInfoPop pop = prefab.GetComponent<UIEquipmentInfoPop>();
        OneButton(pop.m_cBtnSell, prefab, "OnSell");
        OneButton(pop.m_cBtnEnchant, prefab, "OnEnchant");
        OneButton(pop.m_gObjBtnEquip.AddComponent<UIOneButtonInstance>(), prefab, "OnEquip");
        return prefab;
    }

    /// <summary>The enchant screen with its enchant button and its result's OK button.</summary>
    static GameObject BuildEnchantMgrPrefab()
    {
        GameObject prefab = DeepPrefab("Prefabs/UIEnchantMgr");
        UIEnchant_Equipment equipment = prefab.GetComponent<UIEnchantMgr>().m_cEnchant_Equipment;
        OneButton(equipment.m_cOneBtnInstEnchant, equipment.gameObject, "OnEnchantEquipment");
        UIEnchant_Result result = prefab.GetComponent<UIEnchantMgr>().m_cEnchant_Process.m_cEnchant_Result;
        OneButton(AssetChild(result.gameObject, "BtnOk").AddComponent<UIOneButtonInstance>(), result.gameObject, "OnEnchantOk");
        return prefab;
    }

    /// <summary>The craft screen: its root, the craft body with the blueprint's produce button, saved inactive like the hero screen.</summary>
    static GameObject BuildProducePrefab()
    {
        GameObject prefab = DeepPrefab("UIProduce", true, typeof(UIProduceRoot));
        UIProduceBluePrintItemGroup blueprint = prefab.GetComponent<UIProduceRoot>().m_cProduce.m_cBluePrintItemGroup;
        OneButton(blueprint.m_gObjButtonProduce.AddComponent<UIOneButtonInstance>(), blueprint.gameObject, "OnProduce");
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>The team screen with its hero list's slot template, saved inactive like the hero screen.</summary>
    static GameObject BuildTeamManagePrefab()
    {
        GameObject prefab = DeepPrefab("UITeamManage", false);
        Wire(prefab.GetComponent<UITeamManage>().m_cHeroOptions.m_gObjOriSlot.AddComponent<UIFormationHeroOptionSlot>(), 2, true);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>The team screen's raid deck: a slot (named with its number) for each of the four stage formation places, with its effect's tween.</summary>
    static GameObject BuildRaidDeckPrefab()
    {
        GameObject prefab = EngineLoop.MakeAsset("UI_RaidFourDeck_Free");
        prefab.AddComponent<UIRaidFourDeck>().m_arrFormation_SlotList = Enumerable.Range(0, 4).Select(i => AssetChild(prefab, "Formation_Slot_" + i).AddComponent<UIFormation_Slot>()).ToArray();
        foreach (UIFormation_Slot slot in prefab.GetComponent<UIRaidFourDeck>().m_arrFormation_SlotList)
        {
            Wire(slot, 3, true, true);
            slot.m_sprEffect.gameObject.AddComponent<TweenScale>();
        }
        return prefab;
    }

    /// <summary>
    /// The jewel screen with its hero tab template, its upgrade button and the tweens its equipped slots take from
    /// their parts, saved inactive like the hero screen.
    /// </summary>
    static GameObject BuildJewelManagePrefab()
    {
        GameObject prefab = DeepPrefab("UIJewelManage");
        UIJewelManage jewel = prefab.GetComponent<UIJewelManage>();
        Wire(jewel.m_cCharacterTabList.m_gObjOriCharacter.AddComponent<UICharacter>(), 2, true);
        OneButton(jewel.m_cEquippedJewels.m_sprUpgrade.gameObject.AddComponent<UIOneButtonInstance>(), prefab, "OnEnchant");
        foreach (UIEquippedJewelSlot slot in prefab.GetComponentsInChildren<UIEquippedJewelSlot>(true))
        {
            slot.m_lblDeltaValue.gameObject.AddComponent<TweenAlpha>();
            slot.m_lblDeltaValue.gameObject.AddComponent<TweenPosition>();
            slot.m_gObjArrow.AddComponent<TweenPosition>();
        }
        prefab.SetActive(false);
        return prefab;
    }

    static void OneButton(UIOneButtonInstance button, GameObject target, string handler)
    {
        button.m_gObjEventTarget = target;
        button.m_strEvent = handler;
    }

    /// <summary>
    /// A prefab as the component rule builds it (of the component named by the path, or the one given), with what
    /// the rule leaves out: each tween field gets a scale tween, each item slot holder the loader of its slot, each
    /// scroll view its panel, an item slot at the root its touch collider.
    /// </summary>
    static GameObject DeepPrefab(string path, bool hidden = true, Type type = null)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject prefab = EngineLoop.MakeAsset(name);
        Wire(prefab.AddComponent(type ?? typeof(UIBaseInstance).Assembly.GetType(name)), COMPONENT_PREFAB_DEPTH, true, hidden);
        foreach (MonoBehaviour c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
                if (f.FieldType == typeof(UITweener) && f.GetValue(c) == null)
                    f.SetValue(c, AssetChild(c.gameObject, f.Name).AddComponent<TweenScale>());
                else if (f.Name.EndsWith("ItemSlotDM") && f.GetValue(c) is GameObject)
                    ((GameObject)f.GetValue(c)).AddComponent<UIItemSlotAttachDummy>();
        foreach (UIScrollView view in prefab.GetComponentsInChildren<UIScrollView>(true))
            if (view.GetComponent<UIPanel>() == null) view.gameObject.AddComponent<UIPanel>();
        if (prefab.GetComponent<UIItemSlot>() != null) prefab.AddComponent<BoxCollider>();
        return prefab;
    }
}
