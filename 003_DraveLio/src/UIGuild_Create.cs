/*
 * Runs an NGUI guild-creation panel. Awake fills the cost labels from a cost table entry, and Init
 * clears the inputs and the chosen mark. The mark picker builds its slot list once, then reuses it
 * on later opens. OnCreateGuild runs its checks in order: account level, gold against cost, empty
 * name, banned or over-long name, and chosen mark. It then trims and filters the introduction and
 * sends the create packet. An over-long name instead opens a two-button popup, whose confirm
 * handler repeats only the mark and introduction steps. On server success, EndCreateGuild logs,
 * shows an effect popup and reinitialises the main guild UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGuild_Create : MonoBehaviour
{
	// 길드 이름
	public UIInput		m_cInput_GuildName;
	
	// 길드 소개
	public UIInput		m_cInput_Introduce;

	public UILabel		m_lblCreate_Desc;
	public UILabel		m_lblCreate_Cost;

	/// <summary>
	/// Set only by OnMarkSelect and cleared by Init; OnCreateGuild checks the UID rather than this
	/// flag.
	/// </summary>
	bool				m_bIsSelectedMark		= false;
	/// <summary>
	/// 0 means no mark chosen; OnCreateGuild and OnConfirmNameLength reject any value of 0 or
	/// below.
	/// </summary>
	int					m_nSelectedMarkUID		= 0;

	// 선택한 길드 마크
	public UISprite		m_sprGuildMark;
	public UILabel		m_lblGuildMarkSelectDesc;

	// 길드 마크 리스트 오브젝트
	public GameObject	m_gObjMarkList;
	public UIScrollView	m_cScrollView;
	public UITable		m_cTable;
	
	// 원본 슬롯
	public GameObject	m_gObjOriMarkSlot;

	/// <summary>
	/// Init never resets this, so the slots built on the first open stay for the component's
	/// lifetime.
	/// </summary>
	bool					m_bFirstShowMarkList	= true;
	/// <summary>
	/// Loaded in Awake and read later by OnCreateGuild for the gold check and the shop popup's cost
	/// type.
	/// </summary>
	CostInfo				m_cCostInfo				= null;

	// 슬롯 리스트
	List<UIGuild_Mark_Slot> m_cMarkSlotList			= new List<UIGuild_Mark_Slot>();

	/// <summary>
	/// Puts the same localized string into both the visible label and the placeholder text of each
	/// input.
	/// </summary>
	public void ConvertLocalValues()
	{
		m_cInput_GuildName.label.text		= StringsManager.getInstance().getStrings("guild_name");
		m_cInput_Introduce.label.text		= StringsManager.getInstance().getStrings("guild_introduce");
		m_cInput_GuildName.defaultText		= StringsManager.getInstance().getStrings("guild_name");
		m_cInput_Introduce.defaultText		= StringsManager.getInstance().getStrings("guild_introduce");
	}

	void Awake()
	{
		// The RGB bytes 199, 89, 89 scaled to 0–1.
		Color _ColorVar		= new Color(199.0f / 255.0f, 89.0f / 255.0f, 89.0f / 255.0f);
		
		// 비용 정보 가져오기
		m_cCostInfo			= CostManager.getInstance().getItem<CostInfo>( 0, 1, null);

		// NGUI colour markup wraps the text as [RRGGBB]…[-]; for a cost of 500 this gives
		// "[c75959][ 500  ] " followed by the gold word and "[-]".
		string m_strGoldCostOne = string.Format("[{0}][ {1}  ] {2}[-]", NGUIText.EncodeColor(_ColorVar), m_cCostInfo.m_nCost, StringsManager.getInstance().getStrings("common_gold"));

		// The literal 1 sits between the change-cost text and its time-unit text.
		string m_strGoldCostTwo = string.Format(
			"[{0}]{1} {2}{3}[-]",
			NGUIText.EncodeColor(_ColorVar), 
			StringsManager.getInstance().getStrings("guild_mark_change_cost"),
			1,
			StringsManager.getInstance().getStrings("guild_mark_change_cost_time")
		);

		// The localized guild_desc_cost string is used as a format, with {0} taking the gold part
		// and {1} the mark-change part.
		m_lblCreate_Desc.text = string.Format(
			StringsManager.getInstance().getStrings("guild_desc_cost"), m_strGoldCostOne, m_strGoldCostTwo);
		m_lblCreate_Cost.text = string.Format("[ {0} ]", m_cCostInfo.m_nCost);
	}

	/// <summary>
	/// Clears the inputs and the mark selection; the built mark slots are kept.
	/// </summary>
	public void Init()
	{
		m_cInput_GuildName.value = string.Empty;
		m_cInput_Introduce.value = string.Empty;
		m_nSelectedMarkUID		= 0;
		m_bIsSelectedMark		= false;
		
		// Shows the no-logo sprite and the "select a mark" hint again, undoing what OnMarkSelect
		// changed.
		Common.Util.SetAtlasImg(ref m_sprGuildMark, "E_AB_LOGO_ATLAS", "NO_LOGO", false);
		m_lblGuildMarkSelectDesc.gameObject.SetActive(true);
	}

	// 길드 마크 선택 버튼 이벤트
	void OnSelectGuildMark(GameObject _gObjsender)
	{
		// 마크 리스트 활성화
		m_gObjMarkList.SetActive(true);
		
		// 처음 리스트에 보여지는 것이라면 슬롯 갯수를 맞추어준다.
		if(m_bFirstShowMarkList)
		{
			int nIndex			= 0;
			GameObject gObjTemp = null;

			// Each GuildMarkInfo entry is cloned from the template slot under the table. The
			// clones are named Slot_0, Slot_1 and so on, in dictionary enumeration order.
			m_cMarkSlotList.Clear();
			Dictionary<int, GuildMarkInfo> cGuildMarkInfoList = GuildManager.getInstance().getItemsAll<int, GuildMarkInfo>();

			foreach(KeyValuePair<int, GuildMarkInfo> kVPair in cGuildMarkInfoList )
			{
				gObjTemp						= NGUITools.AddChild(m_cTable.gameObject, m_gObjOriMarkSlot);
				gObjTemp.name					= string.Format("Slot_{0}",nIndex);
				gObjTemp.SetActive(true);

				UIGuild_Mark_Slot cScript		= gObjTemp.GetComponent<UIGuild_Mark_Slot>();
				cScript.SetMarkSlot(kVPair.Key, kVPair.Value.m_strAtlasPath, kVPair.Value.m_strSpriteName);
				m_cMarkSlotList.Add(cScript);
				nIndex++;
			}

			m_bFirstShowMarkList			= false;
		}

		// 슬롯 초기화
		for(int i = 0; i < m_cMarkSlotList.Count; ++i)
		{
			// Re-syncs the highlight on each open, so only the slot matching the current UID shows
			// as selected.
			if(m_nSelectedMarkUID == m_cMarkSlotList[ i ].MarkUID )
			{
				m_cMarkSlotList[ i ].IsSelected		= true;
			}
			else
			{
				m_cMarkSlotList[ i ].IsSelected		= false;
			}
		}

		// Lays out the table again after children change, then scrolls the list back to its start.
		m_cTable.Reposition();
		m_cScrollView.ResetPosition();
	}

	// 마크 선택
	void OnMarkSelect(GameObject _gObjsender)
	{
		// Takes the first slot whose IsSelected is true. If none is selected, the UID drops to 0,
		// but the sprite and hint label keep their last state.
		m_bIsSelectedMark = false;
		foreach(UIGuild_Mark_Slot _slot in m_cMarkSlotList)
		{
			if(_slot.IsSelected == true)
			{
				m_nSelectedMarkUID = _slot.MarkUID;
				m_bIsSelectedMark = true;
				break;
			}
		}

		if(m_bIsSelectedMark == false)
		{
			m_nSelectedMarkUID = 0;
		}
		else
		{
			GuildMarkInfo cInfo = GuildManager.getInstance().getItem<GuildMarkInfo>(m_nSelectedMarkUID);

			// If the mark info is missing, the UID stays set but the displayed sprite is not
			// changed.
			if(cInfo != null)
			{
				m_lblGuildMarkSelectDesc.gameObject.SetActive(false);
				Common.Util.SetAtlasImg(ref m_sprGuildMark, cInfo.m_strAtlasPath, cInfo.m_strSpriteName, false);
			}
		}

		OnClose_MarkList(null);
	}

	// 마크 리스트 닫기
	void OnClose_MarkList(GameObject _gObjsender)
	{
		Deactivate();
	}
	
	/// <summary>
	/// This params overload fits the object[] callback signature; a call with no arguments binds to
	/// the parameterless overload below.
	/// </summary>
	public void Deactivate(params object[] _arglist)
	{
		m_gObjMarkList.SetActive(false);
	}
	
	public void Deactivate()
	{
		m_gObjMarkList.SetActive(false);
	}
	

	// 길드 생성 버튼 이벤트
	void OnCreateGuild(GameObject _gObjsender)
	{
		// Each failed check shows a popup and returns, so later checks run only once earlier ones
		// pass.
		if(UserInfo.getInstance().m_cAccountInfo.level < 1)
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
				UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
				"guild_make_level_error",
				true,
				string.Empty,
				true);
			
			return;
		}
		
		// 재화가 충분한가 검사한다.
		if(UserInfo.getInstance().m_cAccountInfo.gold < m_cCostInfo.m_nCost)
		{
			// Offers a trip to the shop, where OnAddGold opens the gold category.
			UI_Manager.Instance.GetOpenAskGoShopPopup(m_cCostInfo.m_eCostType, OnAddGold);
			return;
		}

		// 길드 이름이 비면 생성 하지 않음
		if(string.IsNullOrEmpty(m_cInput_GuildName.value))
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
				UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
				"guild_make_not_name",
				true,
				string.Empty,
				true);
			return;
		}

		// 이름 가능한지 검사한다.
		if(CheckCanUseGuildName() == false)
			return;

		// Reached only after CheckCanUseGuildName returns true.
		if(m_nSelectedMarkUID <= 0)
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
				UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
				"guild_make_not_mark",
				true,
				string.Empty,
				true);
			return;
		}

		// 금지어를 검사한다.
		IsBanString_Introduce();
		
		// The introduction has already been cut to 90 bytes and slang-filtered by
		// IsBanString_Introduce.
		SendGuildCreate();
	}

	void OnAddGold(params object[] _arglist)
	{
		UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_GOLD);
	}
	
	void SendGuildCreate(params object[] _arglist)
	{
		// An empty introduction is replaced by a localized default before sending.
		if(m_cInput_Introduce.value == null || m_cInput_Introduce.value.Length <= 0)
			m_cInput_Introduce.value		= StringsManager.getInstance().getStrings("guild_his_introduce_mark");
		
		// The success delegate is registered before sendPacket so that it is in place when the
		// reply arrives.
		NetworkInstance.Instance.setSuccessDelegate("GCGuildCreate", EndCreateGuild);
		NetworkInstance.Instance.sendPacket("GCGuildCreate", m_cInput_GuildName.value, m_cInput_Introduce.value, m_nSelectedMarkUID);
	}

	void EndCreateGuild(params object[] _arglist)
	{
		SendLog.SL_GuildCreate();

		// Without the main guild UI, the handler stops after logging, and no popup or effect is
		// shown.
		UIGuild_Main cUIGuildMain				= UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);
		if(cUIGuildMain == null)
			return;
		
		// 출력 오브젝트 로드.
		GameObject _effect_obj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, "UIGuild/Effect/FX_guild/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1,"GUILD_SUCCESS_SOUND_EFFECT"), "ef_guildcreat_01_wm");
		Common.Util.setLayerRecursively(_effect_obj, LayerMask.NameToLayer("UI_Camera"), true);

		UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
			UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
			"guild_success_create",
			true,
			string.Empty,
			true);
		_popup.SetEffect(_effect_obj);

		cUIGuildMain.Init();
		AudioSource _clip			= sAudioManager.getInstance().EffectSoundPlay("Guild_Rank_Impression_Sound",true);
	}

	public bool CheckCanUseGuildName()
	{
		// A banned name is cleared and rejected before the length is measured.
		BanNameManager.eBanNameType eType = BanNameManager.getInstance().IsBanString(m_cInput_GuildName.value);
		if(eType == BanNameManager.eBanNameType.EBNT_PATTERN || eType == BanNameManager.eBanNameType.EBNT_KEYWARD)
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
			UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
			"common_msg_warning_banstring",
			true,
			string.Empty,
			true);
			
			m_cInput_GuildName.value = string.Empty;
			return false;
		}
		
		// The limit counts bytes as measured by Common.Util.GetByteCount, not characters. For
		// example, a 30-byte name is cut to its first 24 bytes.
		int nNameLength = Common.Util.GetByteCount(m_cInput_GuildName.value);
		
		// 12글자 제한
		if(nNameLength > 24)
		{
			// 12글자 까지만 출력
			m_cInput_GuildName.value = Common.Util.GetByteToString(Common.Util.GetBytes(m_cInput_GuildName.value), 0, 24);

			// 제한 팝업
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
			UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
			m_cInput_GuildName.value,
			false,
			"guild_alert_name_length",
			true);
			
			// The popup message is the cut name itself, with guild_alert_name_length passed as the
			// fourth argument.
			if(_popup != null)
			{
				_popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "common_cancel", null, null, null);
				// Cancel closes the common popup. The other button runs the remaining checks and
				// sends with the cut name.
				_popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, Cancel, OnConfirmNameLength, null, null);
			}
			// Returns false even though the name was cut; sending then happens only through the
			// popup's OnConfirmNameLength button.
			return false;
		}

		return true;
	}

	// 금지어를 검사한다.
	public void IsBanString_GuildName()
	{
		// Runs the same ban check as the start of CheckCanUseGuildName, but returns no result to
		// its caller.
		BanNameManager.eBanNameType eType = BanNameManager.getInstance().IsBanString(m_cInput_GuildName.value);
		if(eType == BanNameManager.eBanNameType.EBNT_PATTERN || eType == BanNameManager.eBanNameType.EBNT_KEYWARD)
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
			UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
			"common_msg_warning_banstring",
			true,
			string.Empty,
			true);
			
			m_cInput_GuildName.value = string.Empty;
		}
	}
	
	// 금지어를 검사한다.
	public void IsBanString_Introduce()
	{
		// Trims first and then filters, so the slang filter sees at most 90 bytes as counted by
		// GetByteCount.
		int nIntroLength = Common.Util.GetByteCount(m_cInput_Introduce.value);
		
		// 30자 까지만 출력
		if(nIntroLength > 90)
		{
			m_cInput_Introduce.value = Common.Util.GetByteToString(Common.Util.GetBytes(m_cInput_Introduce.value), 0, 90);
		}
		
		m_cInput_Introduce.value = ChatManager.Instance.FilterSlangs(m_cInput_Introduce.value);
	}

	void OnConfirmNameLength(params object[] _arglist)
	{
		// Level, gold, empty-name and ban checks already passed on the path that opened this
		// popup, so only the mark is checked again.
		if(m_nSelectedMarkUID <= 0)
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(
				UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
				"guild_make_not_mark",
				true,
				string.Empty,
				true);
			return;
		}

		IsBanString_Introduce();
		SendGuildCreate(_arglist);
	}

	public void Cancel(params object[] _arglist)
	{
		// Closes the common popup instance, which is the name-length popup on this path.
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}

	public void OnDestroy()
	{
		// Passes each serialized reference and the slot list to Common.Util.Del by reference.
		Common.Util.Del<UIInput>(ref m_cInput_GuildName);
		Common.Util.Del<UIInput>(ref m_cInput_Introduce);
		Common.Util.Del<UILabel>(ref m_lblCreate_Desc);
		Common.Util.Del<UILabel>(ref m_lblCreate_Cost);
		Common.Util.Del<UISprite>(ref m_sprGuildMark);
		Common.Util.Del<UILabel>(ref m_lblGuildMarkSelectDesc);
		Common.Util.Del<GameObject>(ref m_gObjMarkList);
		Common.Util.Del<UIScrollView>(ref m_cScrollView);
		Common.Util.Del<UITable>(ref m_cTable);
		Common.Util.Del<GameObject>(ref m_gObjOriMarkSlot);
		Common.Util.Del<UIGuild_Mark_Slot>(ref m_cMarkSlotList);
	}
}
