/*
 * Loads the hero icon list UI when that element is enabled. In world boss mode it uses the world
 * boss prefab and registers nothing. Otherwise it loads the standard list, registers its
 * HeroIconList on the in-game main object, and can switch it to a five-slot layout.
 */
using UnityEngine;

public class InGameHeroIconListAttachDummy : InGameAttachUIParent
{
	public override void LoadPrefab()
	{
		if (!SingletonTemplate<GlobalGameObject>.Instance.IsUse(eINGAME_ELEMENTS.HERO_ICON_LIST_UI))
		{
			return;
		}
		if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
		{
			m_strPrefabPath = "NGUI/UI/In_Game/" + "UI_Heroicon_List_WorldBoss";
			base.LoadPrefab();
		}
		else
		{
			m_strPrefabPath = "NGUI/UI/In_Game/" + "UI_Heroicon_List";
			base.LoadPrefab();
			if (m_gObjPrefab != null)
			{
				InGameLoader.m_cInGameMain.m_cHeroIconList = m_gObjPrefab.GetComponent<HeroIconList>();
			}
			// This block reads m_cHeroIconList, which is only assigned above when the prefab
			// loaded.
			if (SingletonTemplate<GlobalGameObject>.Instance.IsUse(eINGAME_ELEMENTS.HERO_ICON_LIST_UI_5_SLOT))
			{
				// The five-slot layout shrinks the list to 95%, shifts it to a fixed local
				// position and turns on the fifth slot.
				InGameLoader.m_cInGameMain.m_cHeroIconList.transform.localScale = Vector3.one * 0.95f;
				m_gObjPrefab.transform.localPosition = new Vector3(215f, -0.5f, 0f);
				InGameLoader.m_cInGameMain.m_cHeroIconList.m_gObj_FifthSlot.SetActive(true);
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
