/*
 * Builds the defeat-screen tip panel and runs the paid buffed retry that can be launched from it.
 * Each public Set*Tip method first calls SetDefault, which keeps only the chosen panel, sets the
 * shared title and button text, and collects the active guides. Each Set*Tip method then fills in
 * its own labels and picks m_nPopupGuideIdx, which OnViewTip uses to open one guide. For the buff
 * tip, SetBuffTip prices the two buff slots into m_nCost. OnSelect toggles the slots against the
 * player's gold, and OnRetry_Buff charges the entry cost and gold, stores the chosen buffs, and
 * reloads the stage.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFailedTipWindow : MonoBehaviour
{
	/// <summary>
	/// The tip shown; its value is the index of its panel in m_arrGobjTips.
	/// </summary>
	public enum eFAILED_TIP_TYPE
	{
		ENUM_TIP_LEVEL,
		ENUM_TIP_POWER_SCORE,
		ENUM_TIP_ELEMENT,
		ENUM_TIP_BUFF,
	}

	private static float BUFF_ADDED_VALUE;

	public static bool m_bIgnoreAssist;

	public UILabel m_lblTipTitle;

	public UILabel m_lblTipDesc;

	public UILabel m_lblButtonText;

	public UILabel m_lblNowText;

	public UILabel m_lblNeedText;

	public UILabel m_lblNowTextValue;

	public UILabel m_lblNeedTextValue;

	public GameObject[] m_arrGobjTips;

	public GameObject m_gObjViewTipBtn;

	private UIFailedTipWindow.eFAILED_TIP_TYPE m_eType;

	public UISprite m_sprNowElement;

	public UISprite m_sprNeedElement;

	public UISprite m_sprSmile;

	/// <summary>
	/// Zero-based position in the enumeration of m_dicGuideInfo that OnViewTip opens, so 1 means
	/// the second collected guide.
	/// </summary>
	private int m_nPopupGuideIdx;

	public UIFailBuffSlot[] m_cBuffSlots;

	public Transform m_tmTIP_Msg;

	public UIInGameResult m_cResult;

	public GameObject m_TipInfos;

	/// <summary>
	/// Active guide lists gathered by SetDefault, with the same keys as in GuideManager; it is
	/// created lazily, so it stays null when no guide is active.
	/// </summary>
	private Dictionary<int, List<GuideInfo>> m_dicGuideInfo;

	/// <summary>
	/// Gold price of one buff slot, set by SetBuffTip and zero for the other tip types.
	/// OnRetry_Buff doubles it when both slots are picked and resets it to 0 after charging.
	/// </summary>
	private int m_nCost;

	public UIFailedTipWindow.eFAILED_TIP_TYPE GetTipType
	{
		get
		{
			return this.m_eType;
		}
	}

	/// <summary>
	/// Panels other than the chosen one are destroyed rather than hidden, so on a given instance
	/// only the first tip setup has all panels available.
	/// </summary>
	private void SetDefault(UIFailedTipWindow.eFAILED_TIP_TYPE _eType)
	{
		this.m_nCost = 0;
		this.m_eType = _eType;
		for (int i = 0; i < this.m_arrGobjTips.Length; i++)
		{
			if (i == (int)_eType)
			{
				this.m_arrGobjTips[i].SetActive(true);
			}
			else
			{
				UnityEngine.Object.Destroy(this.m_arrGobjTips[i]);
			}
		}
		this.m_lblTipTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_learned_a_lesson");
		this.m_lblButtonText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ok");
		Dictionary<int, List<GuideInfo>> listItemsAll = ManagerBase<GuideManager>.getInstance().getListItemsAll<int, GuideInfo>(0);
		if (listItemsAll == null)
		{
			return;
		}
		using (Dictionary<int, List<GuideInfo>>.Enumerator enumerator = listItemsAll.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, List<GuideInfo>> current = enumerator.Current;
				if (current.Value != null)
				{
					// Only the first entry of each list decides whether that whole guide group
					// counts as active.
					if (!current.Value[0].IsActiveGuide())
					{
						continue;
					}
					if (this.m_dicGuideInfo == null)
					{
						this.m_dicGuideInfo = new Dictionary<int, List<GuideInfo>>();
					}
					// Keys already collected by an earlier call are kept and not replaced.
					if (this.m_dicGuideInfo.ContainsKey(current.Key))
					{
						continue;
					}
					this.m_dicGuideInfo.Add(current.Key, current.Value);
				}
			}
		}
	}

	public void SetLevelTip(int _nNowLv, int _nTeamLv)
	{
		this.SetDefault(UIFailedTipWindow.eFAILED_TIP_TYPE.ENUM_TIP_LEVEL);
		this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_need_team_level");
		this.m_lblNowText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("level");
		this.m_lblNeedText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("team_level");
		this.m_lblNowTextValue.text = string.Format("Lv.{0:d}", _nNowLv);
		this.m_lblNeedTextValue.text = string.Format("Lv.{0:d}", _nTeamLv);
		this.m_sprSmile.enabled = true;
		// In normal mode the guide depends on the chapter: chapter 1 gives position 1, chapter 2
		// gives 2, and any later chapter gives 4. In other modes the integer Range call returns 1,
		// 2 or 3.
		if (GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL)
		{
			if (GlobalVariables.g_cStageInfo.m_nChapter == 1)
			{
				this.m_nPopupGuideIdx = 1;
			}
			else if (GlobalVariables.g_cStageInfo.m_nChapter == 2)
			{
				this.m_nPopupGuideIdx = 2;
			}
			else
			{
				this.m_nPopupGuideIdx = 4;
			}
		}
		else
		{
			this.m_nPopupGuideIdx = UnityEngine.Random.Range(1, 4);
			if (this.m_nPopupGuideIdx == 4)
			{
				this.m_nPopupGuideIdx = 5;
			}
		}
		this.m_tmTIP_Msg.localPosition = Vector3.zero;
	}

	public void SetPowerScoreTip(int _nRecommendScore, int _nMyScore)
	{
		this.SetDefault(UIFailedTipWindow.eFAILED_TIP_TYPE.ENUM_TIP_POWER_SCORE);
		// Outside normal mode, or without stage info, the description and m_nPopupGuideIdx keep
		// whatever they held before this call.
		if (GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL && GlobalVariables.g_cStageInfo != null)
		{
			if (GlobalVariables.g_cStageInfo.m_nChapter == 1)
			{
				this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PopAdv_Char_1_field_MarimoInfo_dialogueText1");
				this.m_nPopupGuideIdx = 1;
			}
			else if (GlobalVariables.g_cStageInfo.m_nChapter == 2)
			{
				this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PopAdv_Char_2_field_MarimoInfo_dialogueText1");
				this.m_nPopupGuideIdx = 1;
			}
			else
			{
				this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PopAdv_Char_3_field_MarimoInfo_dialogueText1");
				this.m_nPopupGuideIdx = 3;
			}
		}
		this.m_lblNowText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("recommended_cp");
		this.m_lblNeedText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("my_cp");
		this.m_lblNowTextValue.text = Util.GetCommaString(_nRecommendScore);
		this.m_lblNeedTextValue.text = Util.GetCommaString(_nMyScore);
		this.m_sprSmile.enabled = true;
		this.m_tmTIP_Msg.localPosition = Vector3.zero;
	}

	public void SetElementTip(eELEMENTTYPE _eNow, eELEMENTTYPE _eNeed)
	{
		this.SetDefault(UIFailedTipWindow.eFAILED_TIP_TYPE.ENUM_TIP_ELEMENT);
		this.m_lblNowText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("mission_maintained_attribute");
		this.m_lblNeedText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("mission_occupation_attribute");
		this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PopAdv_Char_5_field_MarimoInfo_dialogueText1");
		this.m_sprNowElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_eNow);
		this.m_sprNeedElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_eNeed);
		// The elements are shown as sprites, so the numeric value labels are hidden.
		this.m_lblNowTextValue.enabled = false;
		this.m_lblNeedTextValue.enabled = false;
		this.m_sprSmile.enabled = true;
		this.m_sprSmile.spriteName = "smile_idle_02";
		this.m_nPopupGuideIdx = 5;
		this.m_tmTIP_Msg.localPosition = Vector3.zero;
	}

	public void SetBuffTip()
	{
		this.SetDefault(UIFailedTipWindow.eFAILED_TIP_TYPE.ENUM_TIP_BUFF);
		this.m_lblTipTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_hero_room_tip_title");
		this.m_lblTipDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_hero_room_tip_desc");
		this.m_gObjViewTipBtn.SetActive(false);
		this.m_lblNowText.enabled = false;
		this.m_lblNeedText.enabled = false;
		this.m_lblNowTextValue.enabled = false;
		this.m_lblNeedTextValue.enabled = false;
		this.m_TipInfos.SetActive(false);
		// The compare rows and info block are hidden, so the message is moved down by 90 units
		// into the freed space.
		this.m_tmTIP_Msg.localPosition = new Vector3(0f, -90f, 0f);
		// Clearing the disposable buffs first lets OnRetry_Buff use Add without meeting keys left
		// over from an earlier retry.
		InvenHeroManager.getInstance().m_dicDisposableBuff.Clear();
		CostInfo item = ManagerBase<CostManager>.getInstance().getItem<CostInfo>(0, 5, string.Empty);
		if (GlobalVariables.g_cStageInfo != null && item != null)
		{
			// The buff tier is the next retry count, capped at 3. It drives both the price and the
			// bonus percentage.
			int num = InvenHeroManager.getInstance().m_nRetryBuffCount + 1;
			if (num > 3)
			{
				num = 3;
			}
			// Worked example: base cost 100, chapter 2 and retry count 0 give tier 1, so the cost
			// is 200 × 0.6 = 120 gold per slot. At tier 3 the same stage costs 360 gold and the
			// bonus is 15%. The float product is truncated by the int cast.
			this.m_nCost = (int)((float)(item.m_nCost * GlobalVariables.g_cStageInfo.m_nChapter) * ((float)num * 0.6f));
			int num2 = num * 5;
			string strings = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_buff_name_" + num);
			string strings2 = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("failed_buff_desc_" + num);
			this.m_cBuffSlots[0].SetBuff(this.m_nCost, strings, string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_craft_item_effect_name_2"), num2), false);
			this.m_cBuffSlots[1].SetBuff(this.m_nCost, strings2, string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_craft_item_effect_name_1"), num2), false);
		}
	}

	private void OnViewTip(GameObject _gObjsender)
	{
		int num = 0;
		// Walks the guides in enumeration order and counts positions from 0 until it reaches
		// m_nPopupGuideIdx. If the index is past the end, nothing opens.
		using (Dictionary<int, List<GuideInfo>>.Enumerator enumerator = this.m_dicGuideInfo.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, List<GuideInfo>> current = enumerator.Current;
				if (num == this.m_nPopupGuideIdx)
				{
					UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
					UIPopup_Common uI_Script = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
					if (uI_Script != null)
					{
						uI_Script.m_bDoInit = false;
						UIPopup_Guide uIPopup_Guide = (UIPopup_Guide)uI_Script.ShowPopup(UIPopup_Common.ePopupType.PT_GUIDE);
						uIPopup_Guide.SetPopup(current.Value, 1);
						SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("GameOver/Tip");
					}
					break;
				}
				num++;
			}
		}
	}

	private void OnRetry_Buff(GameObject _gObjsender)
	{
		InGameMain inGameMain = InGameLoader.m_cInGameMain as InGameMain;
		if (inGameMain != null)
		{
			inGameMain.SyncStageInfo(false);
		}
		UserInfo instance = UserInfo.getInstance();
		if (instance == null)
		{
			return;
		}
		// Looks up the player's attempt record for the current chapter, stage and difficulty.
		// Without it, the retry does nothing.
		Stage stage = instance.m_TryStageList.Find((Stage _stageInfo) => _stageInfo.chapter == GlobalVariables.g_cStageInfo.m_nChapter && _stageInfo.stage == GlobalVariables.g_cStageInfo.m_nStageCount && _stageInfo.difficulty == (int)GlobalVariables.g_cStageInfo.m_eLvOfDifficulty);
		if (stage == null)
		{
			return;
		}
		GlobalVariables.g_cRetryStageInfo = GlobalVariables.g_cStageInfo;
		GlobalVariables.g_bContinueNormalModePlay = true;
		// When the difficulty is above 1 and today's join limit is used up, the entry is paid in
		// cash priced by Settings.GetJoinCash. Otherwise it costs the stage's ticket count in
		// action points.
		bool flag = stage.difficulty > 1 && stage.joinCount >= GlobalVariables.g_cRetryStageInfo.m_nDailyJoinLimitCount;
		int num3 = 0;
		if (flag)
		{
			num3 = Settings.GetJoinCash((!GlobalVariables.g_cRetryStageInfo.m_bLastStage) ? eLIMIT_CASH_COUNT.eSOUL_DUNGEON : eLIMIT_CASH_COUNT.eMARDON_DUNGEON, stage.joinCount, GlobalVariables.g_cRetryStageInfo.m_nDailyJoinLimitCount, GlobalVariables.g_cRetryStageInfo.m_nChapter);
		}
		else
		{
			num3 = GlobalVariables.g_cRetryStageInfo.m_nTicketCount;
		}
		if (flag)
		{
			// A shortage of cash or action points opens a one-button popup wired to OK and ends
			// the retry before anything is charged.
			if (instance.m_cAccountInfo.cash < num3)
			{
				UIPopup_Default openDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "mission_no_cash_title", true, string.Empty, false, true, false, "close", true);
				openDefaultPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, new BaseDelegate.delegateFunc(this.OK), null, null, null);
				return;
			}
		}
		else if (instance.m_cAccountInfo.action < num3)
		{
			UIPopup_Default openDefaultPopup2 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "mission_action_exhausted_title", true, string.Empty, false, true, false, "home_button_sticker_action", true);
			openDefaultPopup2.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, new BaseDelegate.delegateFunc(this.OK), null, null, null);
			return;
		}
		InvenHeroManager.getInstance().m_nRetryBuffCount++;
		// Raising the count before the buffs are added makes the first retry grant tier 1. The
		// clamp keeps later tiers at most 3.
		InvenHeroManager.getInstance().m_nRetryBuffCount = Mathf.Clamp(InvenHeroManager.getInstance().m_nRetryBuffCount, 0, 3);
		if (this.m_cBuffSlots[0].m_sprSelect.enabled || this.m_cBuffSlots[1].m_sprSelect.enabled)
		{
			if (this.m_cBuffSlots[0].m_sprSelect.enabled)
			{
				float num = 50f;
				// The buff value is 50 times the tier. For example, tier 2 adds 100 to both
				// physical and magic power percent. Add throws if the key already exists, which
				// SetBuffTip's Clear prevents.
				InvenHeroManager.getInstance().m_dicDisposableBuff.Add(ITEMTYPE.eOPTION.PHYSICAL_POWER_PER, num * (float)InvenHeroManager.getInstance().m_nRetryBuffCount);
				InvenHeroManager.getInstance().m_dicDisposableBuff.Add(ITEMTYPE.eOPTION.MAGIC_POWER_PER, num * (float)InvenHeroManager.getInstance().m_nRetryBuffCount);
			}
			if (this.m_cBuffSlots[1].m_sprSelect.enabled)
			{
				float num2 = 50f;
				InvenHeroManager.getInstance().m_dicDisposableBuff.Add(ITEMTYPE.eOPTION.HEALTH_POINT_PER, num2 * (float)InvenHeroManager.getInstance().m_nRetryBuffCount);
			}
			int nCost = this.m_nCost;
			// Both slots selected means both are paid, so the per-slot price is doubled, matching
			// the check in OnSelect.
			if (this.m_cBuffSlots[0].m_sprSelect.enabled && this.m_cBuffSlots[1].m_sprSelect.enabled)
			{
				nCost += nCost;
			}
			this.m_nCost = nCost;
		}
		else
		{
			InvenHeroManager.getInstance().ResetDisposableBuff(false);
		}
		// The stage reloads only when the player has another hero in play or a representative
		// character. Otherwise nothing is charged and the window stays.
		if (BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Count > 0 || instance.m_cAccountInfo.representChar > 0L)
		{
			// Only one currency applies: action points for the normal entry, cash once the daily
			// limit is exceeded.
			GlobalVariables.g_nCurrentStageAP = flag ? 0 : num3;
			GlobalVariables.g_nCurrentStageCash = flag ? num3 : 0;
			UserInfo.getInstance().m_cAccountInfo.gold -= this.m_nCost;
			this.m_nCost = 0;
			SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);
			SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.NORMAL, 1);
		}
	}

	private void OK(params object[] _arglist)
	{
		// The assist-tip container on the parent is closed first when it exists. Then the shared
		// popup is closed.
		UIFailedAssistTip component = base.transform.parent.GetComponent<UIFailedAssistTip>();
		if (component != null)
		{
			component.Close();
		}
		UI_Manager.Instance.ClosePopup();
	}

	private void OnSelect(GameObject _gObjsender)
	{
		// The slot index comes from the digits in the sender's name minus 1, so "Slot2" becomes
		// index 1. A name without digits makes int.Parse throw.
		int num = int.Parse(Util.getRegexReplace("[^0-9]", _gObjsender.name, string.Empty, RegexOptions.None)) - 1;
		this.m_cBuffSlots[num].m_sprSelect.enabled = !this.m_cBuffSlots[num].m_sprSelect.enabled;
		int num2 = this.m_nCost;
		// The check uses the price of everything now selected, so selecting the second slot
		// compares gold against twice m_nCost.
		if (this.m_cBuffSlots[0].m_sprSelect.enabled && this.m_cBuffSlots[1].m_sprSelect.enabled)
		{
			num2 += num2;
		}
		// When the player cannot afford the selection, both slots are cleared, not only the one
		// just toggled.
		if (UserInfo.getInstance().m_cAccountInfo.gold < num2)
		{
			UIPopup_Default openDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "shortage_of_gold", true, string.Empty, false, true, false, "common_popup_button_title_04", true);
			if (this.m_cBuffSlots[0].m_sprSelect.enabled)
			{
				this.m_cBuffSlots[0].m_sprSelect.enabled = false;
			}
			if (this.m_cBuffSlots[1].m_sprSelect.enabled)
			{
				this.m_cBuffSlots[1].m_sprSelect.enabled = false;
			}
			return;
		}
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref this.m_lblTipTitle);
		Util.Del<UILabel>(ref this.m_lblTipDesc);
		Util.Del<UILabel>(ref this.m_lblButtonText);
		Util.Del<GameObject>(ref this.m_arrGobjTips);
	}
}
