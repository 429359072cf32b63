// The host's tour "heroes": the hero, inventory, team, jewel and produce screens opened from the lobby, each job once.
using System;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    static bool TourHeroes()
    {
        EngineLoop.RegisterResource("UIHeroManage", BuildHeroManagePrefab);
        foreach (string path in new[] { "Prefabs/UIPartsView", "Prefabs/UIEquipmentInfoPop", "Prefabs/UIEnchantMgr", "Prefabs/UIHeroInfoPop", "Prefabs/UISkillLevelUpPop", "Prefabs/UIComboSkillPopup", "UIItemSlot", "UICharacterTabList" })
        {
            string p = path;
            EngineLoop.RegisterResource(p, () => DeepPrefab(p));
        }
        EngineLoop.LastException = null;
        try {
        UI_Manager.Instance.cTopBar.m_cUIBottomMenu.OpenInventory();
        EngineLoop.RunFrames(10);
        } catch (Exception e) { Console.WriteLine(e); }
        foreach (UIItemSlot s in UnityEngine.Object.FindObjectsOfType<UIItemSlot>().Where(x => x.m_cEquipmentType == null).Take(5)) Console.WriteLine("[dbg] " + PathOf(s.transform));
        Console.WriteLine("[host] hero manage: " + UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE));
        return EngineLoop.LastException == null;
    }

    /// <summary>The hero screen: its inspector parts (the popups it loads itself stay unset) and the hero tab list's holder.</summary>
    static GameObject BuildHeroManagePrefab()
    {
        GameObject prefab = DeepPrefab("UIHeroManage", false);
        prefab.GetComponent<UIHeroManage>().m_gObjCharTabListDM.AddComponent<UICharacterTabAttachDummy>();
        return prefab;
    }

    static string PathOf(Transform t) { return t == null ? "" : PathOf(t.parent) + "/" + t.name; }
    /// <summary>
    /// A screen prefab named after its component, wired deeper than the generic rule (its lists' slots and their
    /// parts); each tween field gets a scale tween, each dynamic widget the label it sizes.
    /// </summary>
    static GameObject DeepPrefab(string path, bool hidden = true)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject prefab = EngineLoop.MakeAsset(name);
        Wire(prefab.AddComponent(typeof(UIBaseInstance).Assembly.GetType(name)), 6, true, hidden);
        foreach (MonoBehaviour c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(UITweener) && f.GetValue(c) == null))
                f.SetValue(c, AssetChild(c.gameObject, f.Name).AddComponent<TweenScale>());
        foreach (UIDynamicWidget widget in prefab.GetComponentsInChildren<UIDynamicWidget>(true))
            if (widget.GetComponent<UILabel>() == null) widget.gameObject.AddComponent<UILabel>();
        return prefab;
    }
}
