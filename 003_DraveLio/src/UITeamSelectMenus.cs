/*
 * A pop-up menu on the team management screen that opens and closes through a tween and offers a
 * mode-dependent shortcut button, a save-team button and buttons for stored decks.
 * setEnvTeamSelectMenus sets the shortcut label from the team-manage screen's mode, then resets
 * and hides the menu. ShowMenuList enables the deck buttons for decks that exist and marks the
 * current deck. Choosing a deck sends a deck-choose packet, and its success callback
 * RecvSendDeckChange copies that deck into the stage formation, rebuilds the characters, records
 * the deck index and refreshes the team-manage screen.
 */
using System.Collections.Generic;
using App.StaticHolders;
using UnityEngine;

public class UITeamSelectMenus : MonoBehaviour
{
	private void Awake()
	{
		this.Init();
	}

	public void setEnvTeamSelectMenus()
	{
		// -1 means no deck is marked as current until RecvSendDeckChange sets one.
		this.m_nCurrentTeamIdx = -1;
		UITeamManage uiscript = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if (uiscript != null)
		{
			// In-game team mode uses ID_2934, raid uses ID_2936 and arena uses ID_2935; any other
			// mode leaves the label as it was.
			UITeamManage.eTeamManageType eTeamManageType = uiscript.m_eTeamManageType;
			if (eTeamManageType != UITeamManage.eTeamManageType.ETMT_INGAME_TEAM)
			{
				if (eTeamManageType != UITeamManage.eTeamManageType.ETMT_RAID)
				{
					if (eTeamManageType == UITeamManage.eTeamManageType.ETMT_ARENA)
					{
						this.m_lblMoveEventBtnName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ID_2935");
					}
				}
				else
				{
					this.m_lblMoveEventBtnName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ID_2936");
				}
			}
			else
			{
				this.m_lblMoveEventBtnName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ID_2934");
			}
		}
		this.Init();
		base.gameObject.SetActive(false);
	}

	public void Init()
	{
		this.m_twOnOff.ResetToBeginning();
		this.m_twOnOff.enabled = false;
		this.m_bIsShow = false;
	}

	public void ShowMenuList(bool _bShow)
	{
		if (_bShow)
		{
			// An already active menu returns at once, so m_bIsShow and the tween are left
			// untouched.
			if (base.gameObject.activeSelf)
			{
				return;
			}
			base.gameObject.SetActive(true);
			this.Init();
			for (int i = 0; i < this.m_sprSelectedTeam.Length; i++)
			{
				this.m_sprSelectedTeam[i].alpha = 0f;
			}
			// Button j stands for deck j-1 and its marker is m_sprSelectedTeam[j-2], so button 2
			// is deck 1 with marker 0.
			for (int j = 2; j < this.m_arrOneBtnInstList.Length; j++)
			{
				// Only the current deck is compared with the live formation. If any slot's hero
				// differs, its button is enabled, its marker hidden and the current index cleared.
				// If none differ, or the deck is missing, the button is disabled and the marker
				// shown.
				if (this.m_nCurrentTeamIdx == j - 1)
				{
					bool eventActive = false;
					if (SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo.ContainsKey(j - 1))
					{
						foreach (KeyValuePair<int, HeroEquipInfo> keyValuePair in SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo[this.m_nCurrentTeamIdx].m_dicDeckInfo)
						{
							if (UserInfo.getInstance().m_cStageFormation.lFormations[keyValuePair.Key] != keyValuePair.Value.m_lHeroIdx)
							{
								eventActive = true;
								break;
							}
						}
					}
					this.m_arrOneBtnInstList[j].EventActive = (eventActive && true);
					this.m_sprSelectedTeam[j - 2].alpha = ((!eventActive) ? 1f : 0f);
					if (eventActive)
					{
						this.m_nCurrentTeamIdx = -1;
					}
				}
				else
				{
					// A non-current deck button is enabled only when that deck exists.
					this.m_arrOneBtnInstList[j].EventActive = SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo.ContainsKey(j - 1);
				}
			}
		}
		// m_bIsShow records the wanted state so that EndClose can tell whether hiding should
		// finish.
		this.m_bIsShow = _bShow;
		this.m_twOnOff.Play(_bShow);
	}

	private void OnTeamSelectMenusEvent(GameObject _gObjsender)
	{
		this.ShowMenuList(false);
		UIOneButtonInstance component = _gObjsender.GetComponent<UIOneButtonInstance>();
		if (component == null)
		{
			return;
		}
		// Index 1 follows the same mode mapping as the label, so in-game goes to hero manage, raid
		// to the raid shop and arena to the arena shop.
		switch (component.m_nBtnIndex)
		{
		case 1:
		{
			UITeamManage uiscript = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
			if (uiscript != null)
			{
				switch (uiscript.m_eTeamManageType)
				{
				case UITeamManage.eTeamManageType.ETMT_INGAME_TEAM:
					this.MoveToHeroManage();
					break;
				case UITeamManage.eTeamManageType.ETMT_RAID:
					this.MoveToShop_Raid();
					break;
				case UITeamManage.eTeamManageType.ETMT_ARENA:
					this.MoveToShop_Arena();
					break;
				}
			}
			break;
		}
		case 2:
		{
			UITeamManage uiscript2 = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
			if (uiscript2 != null)
			{
				uiscript2.ShowTeamSavePopup();
			}
			break;
		}
		case 3:
		case 4:
		case 5:
			// Indices 3 to 5 send m_nBtnIndex - 2, so index 3 requests deck 1.
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("ProtocolG.CLGDeck_Choose", new object[]
			{
				component.m_nBtnIndex - 2
			});
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ProtocolG.CLGDeck_Choose", new BaseDelegate.delegateFunc(this.RecvSendDeckChange));
			break;
		}
	}

	private void RecvSendDeckChange(params object[] _arglist)
	{
		// The first argument is the deck index and is parsed from its string form; unknown indices
		// are ignored.
		if (_arglist == null || _arglist[0] == null)
		{
			return;
		}
		int num = int.Parse(_arglist[0].ToString());
		if (!SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo.ContainsKey(num))
		{
			return;
		}
		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().SetSkillCombo(SkillInfoHolder.Empty);
		DeckInfo deckInfo = SingletonTemplate<DeckInfoMgr>.Instance.m_dicDeckInfo[num];
		// All four formation slots, 0 to 3, are overwritten, so the deck must hold keys 0 to 3.
		for (int i = 0; i < 4; i++)
		{
			UserInfo.getInstance().m_cStageFormation.lFormations[i] = (int)deckInfo.m_dicDeckInfo[i].m_lHeroIdx;
		}
		// Each of the five class characters is destroyed before ResetCharacter runs on the new
		// formation.
		SingletonTemplate<GlobalGameObject>.Instance.DestroyMyCharacter(COMMONTYPE.eCLASS.KNIGHT);
		SingletonTemplate<GlobalGameObject>.Instance.DestroyMyCharacter(COMMONTYPE.eCLASS.ROGUE);
		SingletonTemplate<GlobalGameObject>.Instance.DestroyMyCharacter(COMMONTYPE.eCLASS.ARCHER);
		SingletonTemplate<GlobalGameObject>.Instance.DestroyMyCharacter(COMMONTYPE.eCLASS.WIZARD);
		SingletonTemplate<GlobalGameObject>.Instance.DestroyMyCharacter(COMMONTYPE.eCLASS.PRIEST);
		SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);
		// Recording the index lets the next ShowMenuList mark this deck as current.
		this.m_nCurrentTeamIdx = num;
		UITeamManage uiscript = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if (uiscript != null)
		{
			uiscript.RefreshHeroSlot();
			uiscript.m_cHeroOptions.RefreshSelectInfo();
		}
	}

	private void MoveToHeroManage()
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE, false);
		UIHeroManage uiscript = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
		if (uiscript != null)
		{
			uiscript.m_eInitHeroManageTabState = UIHeroManage.eHeroManageTabState.EHMTS_BAG;
		}
	}

	private void MoveToShop_Raid()
	{
		UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_RAID);
	}

	private void MoveToShop_Arena()
	{
		UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_ARENA);
	}

	public void EndClose()
	{
		// If the menu was reopened after hiding began, the object stays active.
		if (this.m_bIsShow)
		{
			return;
		}
		base.gameObject.SetActive(false);
	}

	private void OnClick()
	{
		this.ShowMenuList(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del<UITweener>(ref this.m_twOnOff);
		Common.Util.Del<UIOneButtonInstance>(ref this.m_arrOneBtnInstList);
		Common.Util.Del<UILabel>(ref this.m_lblMoveEventBtnName);
	}

	/// <summary>
	/// Index of the chosen deck, or -1 when none is chosen or it was edited since.
	/// </summary>
	[HideInInspector]
	public int m_nCurrentTeamIdx = -1;

	public UITweener m_twOnOff;

	/// <summary>
	/// ShowMenuList drives only the entries from index 2 on; the entries below that are left alone.
	/// </summary>
	public UIOneButtonInstance[] m_arrOneBtnInstList;

	/// <summary>
	/// Marker k belongs to deck button k+2.
	/// </summary>
	public UISprite[] m_sprSelectedTeam;

	[HideInInspector]
	public bool m_bIsShow;

	public UILabel m_lblMoveEventBtnName;
}
