/*
 * Loads popup prefabs on demand from the UI contents asset bundle, keyed by ePopupType, and keeps
 * each one as a child of m_trPopupRoot for reuse. ShowPopup and GetPopup both call LoadPopup when
 * a type is not yet cached. LoadPopup instantiates the prefab, stores its UIPopupBase component in
 * m_dicPopup and in the matching typed field, and calls its Init once. ShowPopup also activates
 * this object, plays a sound and opens the popup, while Close runs the one-shot closed callback
 * and closes every cached popup. m_bDoInit is shared between them: it starts true, Close clears
 * it, and while it is true ShowPopup on a cached type first deactivates every popup through Init.
 */
using UnityEngine;
using System.Collections.Generic;
using static BaseDelegate;

public class UIPopup_Common : UIBaseInstance
{
	/// <summary>
	/// Types that LoadPopup maps to a prefab name. PT_NONE, PT_DEFAULT and PT_EMERGENCY have no
	/// mapping, so ShowPopup and GetPopup return null for them. PT_NONE is -1, so PT_DEFAULT is 0.
	/// </summary>
	public enum ePopupType
	{
		PT_NONE = -1,
		PT_DEFAULT,
		PT_ITEM_INFO,
		PT_ITEMSLOT_1,
		PT_ITEMSLOT_2,
		PT_ITEM_SELL,
		PT_GACHA_RESULT,
		PT_ACCOUNT_INFO,
		PT_REWARD,
		PT_OPTION,
		PT_LANGAUGE_SELECT,
		PT_SERVER_SELECT,
		PT_EMERGENCY,
		PT_SEARCHING,
		PT_CONSTRUCTION,
		PT_ADVICE,
		PT_BASIC_HERO,
		PT_GUIDE,
		PT_CHALLENGE_MODE,
        PT_GUIDE_QUEST_REWARD
	}

	/// <summary>
	/// Button layouts for a detail popup, passed by other code such as UIPopup_DataSelect
	/// (DPT_TWO_BTN) when opening and configuring a default popup.
	/// </summary>
	public enum eDetailPopupType
	{
		DPT_ONE_BTN,
		DPT_TWO_BTN,
		DPT_THREE_BTN,
		DPT_FOUR_BTN
	}

	/// <summary>
	/// Parent for every instantiated popup; LoadPopup resets each child to unit scale and zero
	/// local position under it.
	/// </summary>
	public Transform m_trPopupRoot;
	/// <summary>
	/// The typed fields below are filled by LoadPopup's second switch and hold the same object as
	/// m_dicPopup, so callers can reach a specific popup without casting.
	/// </summary>
	[HideInInspector]
	public UIPopup_ItemInfo m_cUIPopup_ItemInfo;
	[HideInInspector]
	public UIPopup_ItemSell m_cPopup_ItemSell;
	[HideInInspector]
	public UIPopup_ItemSlot_1 m_cPopup_Item_1;
	[HideInInspector]
	public UIPopup_ItemSlot_2 m_cPopup_Item_2;
	[HideInInspector]
	public UIPopup_Gacha_Result m_cGacha_Result;
	[HideInInspector]
	public UIPopup_Reward m_cRewardPopup;
	[HideInInspector]
	public UIBasicHeroPopup m_cBasicHeroPopup;

	[HideInInspector]
	public UIPopup_AccountInfo m_cUIPopup_AccountInfo;
	[HideInInspector]
	public UIOption_Pop m_cUIPopup_Option;
	[HideInInspector]
	public UIPopup_LangaugeSelect m_cUIPopup_LangaugeSelect;
	[HideInInspector]
	public UIPopup_ServerSelect m_cUIPopup_ServerSelect;
	[HideInInspector]
	public UIPopup_Searching m_cUIPopup_Searching;
	[HideInInspector]
	public PopupConstruction m_PopupConstruction;	
	[HideInInspector]
	public UIPopup_Advice m_cUIPopup_Advice;
	[HideInInspector]
	public UIPopup_Guide m_cPopup_Guide;
	[HideInInspector]
	public UIPopup_Challenge m_cPopup_ChallengeMode;
    [HideInInspector]
    public UIPopup_GuideQuestComplete m_cPopup_QuestGuide;


	/// <summary>
	/// Cache of loaded popups, created lazily by ShowPopup, GetPopup or LoadPopup. It holds at most
	/// one instance per type because LoadPopup only runs when the key is missing.
	/// </summary>
	private Dictionary<ePopupType, UIPopupBase>	m_dicPopup;

	/// <summary>
	/// Starts true. Close sets it false, so after the first Close, ShowPopup skips Init for cached
	/// popups unless other code sets it true again.
	/// </summary>
	[HideInInspector]
	public bool m_bDoInit = true;

	/// <summary>
	/// Invoked once with argument 0 on the next Close and then cleared, so each assignment fires at
	/// most once.
	/// </summary>
	public delegateFunc m_ClosedFunc;

	/// <summary>
	/// One-shot sound override: when non-empty, the next ShowPopup that finds its popup plays this
	/// key instead of SFX_UI_popup and then clears it.
	/// </summary>
	public string m_strSoundKey;

	public override void Awake ()
	{
		// Set before base.Awake so the instance type is already in place while the base Awake
		// runs.
		m_eUI_InstanceType = eUI_InstanceType.EUI_POPUP_COMMON;

		base.Awake();
	}

	public override void Start()
	{	
		base.Start();
	}

	public override void Open()
	{
		base.Open();
	}

	public override void Close()
	{
		base.Close();

		// Runs after base.Close and before the child popups are closed; clearing it keeps a later
		// Close from calling it again.
		if (m_ClosedFunc != null)
		{
			m_ClosedFunc(0);
			m_ClosedFunc = null;
		}

		if (m_dicPopup != null)
		{
			foreach (KeyValuePair<ePopupType, UIPopupBase> pair in m_dicPopup)
				pair.Value.ClosePopup();
		}

		m_bDoInit = false;
	}

	public void Init()
	{
		// Has no null check, so callers must make sure m_dicPopup exists; ShowPopup creates it
		// before calling here.
		foreach (KeyValuePair<ePopupType, UIPopupBase> pair in m_dicPopup)
			pair.Value.Deactivate(0);
	}

	public UIPopupBase ShowPopup(ePopupType _ePopupType)
	{
		// Activates this object on every call, even when the type cannot be loaded and null is
		// returned.
		gameObject.SetActive(true);

		if (m_dicPopup == null)
			m_dicPopup = new Dictionary<ePopupType, UIPopupBase>();

		// A freshly loaded popup skips Init. Only reuse of a cached type deactivates all cached
		// popups first, and only while m_bDoInit is true.
		if (m_dicPopup.ContainsKey(_ePopupType) == false)
			LoadPopup(_ePopupType);
		else if (m_bDoInit == true)
			Init();

		// Checked again because LoadPopup can return without adding anything, for an unmapped
		// type, a missing asset or a prefab with no UIPopupBase.
		if (m_dicPopup.ContainsKey(_ePopupType) == true)
		{
			if (sAudioManager.getInstance() != null)
			{
				// With no override set, the default popup sound plays; an override plays once and
				// is then reset to empty.
				if (string.IsNullOrEmpty(m_strSoundKey))
					sAudioManager.getInstance().EffectSoundPlay("SFX_UI_popup", true);
				else
				{
					sAudioManager.getInstance().EffectSoundPlay(m_strSoundKey, true);
					m_strSoundKey = string.Empty;
				}
			}

			m_dicPopup[_ePopupType].OpenPopup();
			return m_dicPopup[_ePopupType];
		}

		return null;
	}

	private void LoadPopup(ePopupType _ePopupType)
	{
		// The first switch maps the type to a prefab name in the UI contents bundle; unmapped
		// types leave the name empty and return below.
		string strPopupPath = string.Empty;

		switch (_ePopupType)
		{
			case ePopupType.PT_ITEM_INFO:
				strPopupPath = "UIPopup_ItemInfo";
				break;
			case ePopupType.PT_ITEMSLOT_1:
				strPopupPath = "UIPopup_ItemSlot_1";
				break;
			case ePopupType.PT_ITEMSLOT_2:
				strPopupPath = "UIPopup_ItemSlot_2";
				break;
			case ePopupType.PT_ITEM_SELL:
				strPopupPath = "UIPopup_ItemSell";
				break;
			case ePopupType.PT_GACHA_RESULT:
				strPopupPath = "UIPopup_Gacha_Result";
				break;
			case ePopupType.PT_ACCOUNT_INFO:
				strPopupPath = "UIPopup_AccountInfo";
				break;
			case ePopupType.PT_REWARD:
				strPopupPath = "UIPopup_Reward";
				break;
			case ePopupType.PT_OPTION:
				strPopupPath = "UIOption_Pop";
				break;
			case ePopupType.PT_LANGAUGE_SELECT:
				strPopupPath = "UIPopup_LangaugeSelect";
				break;
			case ePopupType.PT_SERVER_SELECT:
				strPopupPath = "UIPopup_ServerSelect";
				break;
			case ePopupType.PT_SEARCHING:
				strPopupPath = "UIPopup_Searching";
				break;
			case ePopupType.PT_CONSTRUCTION:
				strPopupPath = "PopupConstruction";
				break;
			case ePopupType.PT_ADVICE:
				strPopupPath = "UIPopup_Advice";
				break;
			case ePopupType.PT_BASIC_HERO:
				strPopupPath = "BasicHeroPopup";
				break;
			case ePopupType.PT_GUIDE:
				strPopupPath = "UIPopup_Guide";
				break;
			case ePopupType.PT_CHALLENGE_MODE:
				strPopupPath = "UIPopup_Challenge";
				break;
            case ePopupType.PT_GUIDE_QUEST_REWARD:
                strPopupPath = "UIPopup_GuideQuestComplete";
                break;
		}

		if (strPopupPath == null || strPopupPath.Length <= 0)
			return;

		GameObject objPopup = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, strPopupPath);
		if (objPopup == null)
			return;

		// Unity names the scene copy with a (Clone) suffix, which is stripped below so its name
		// matches the prefab name.
		objPopup = Instantiate(objPopup) as GameObject;

		if (m_dicPopup == null)
			m_dicPopup = new Dictionary<ePopupType, UIPopupBase>();

		UIPopupBase obj = objPopup.GetComponent<UIPopupBase>();
		if (obj == null)
			return;

		// Assigning parent keeps the world transform, so scale and local position are reset
		// afterwards to place the popup at the root's origin at unit scale.
		objPopup.transform.parent = m_trPopupRoot;
		objPopup.transform.localScale = Vector3.one;
		objPopup.transform.localPosition = Vector3.zero;
		objPopup.name = objPopup.name.Replace("(Clone)", string.Empty);

		// Each cast requires the prefab's UIPopupBase component to be the matching subclass;
		// otherwise it throws InvalidCastException before the popup is cached.
		switch (_ePopupType)
		{
			case ePopupType.PT_ITEM_INFO:			m_cUIPopup_ItemInfo = (UIPopup_ItemInfo)obj;	break;
			case ePopupType.PT_ITEMSLOT_1:			m_cPopup_Item_1 = (UIPopup_ItemSlot_1)obj;		break;
			case ePopupType.PT_ITEMSLOT_2:			m_cPopup_Item_2 = (UIPopup_ItemSlot_2)obj;		break;
			case ePopupType.PT_ITEM_SELL:			m_cPopup_ItemSell = (UIPopup_ItemSell)obj;		break;
			case ePopupType.PT_GACHA_RESULT:		m_cGacha_Result = (UIPopup_Gacha_Result)obj;	break;
			case ePopupType.PT_ACCOUNT_INFO:		m_cUIPopup_AccountInfo = (UIPopup_AccountInfo)obj; break;
			case ePopupType.PT_REWARD:				m_cRewardPopup = (UIPopup_Reward)obj;			break;
			case ePopupType.PT_OPTION:				m_cUIPopup_Option = (UIOption_Pop)obj;			break;
			case ePopupType.PT_LANGAUGE_SELECT:		m_cUIPopup_LangaugeSelect = (UIPopup_LangaugeSelect)obj;	break;
			case ePopupType.PT_SERVER_SELECT:		m_cUIPopup_ServerSelect = (UIPopup_ServerSelect)obj; break;
			case ePopupType.PT_SEARCHING:			m_cUIPopup_Searching = (UIPopup_Searching)obj; break;
			case ePopupType.PT_CONSTRUCTION:		m_PopupConstruction = (PopupConstruction)obj; break;
			case ePopupType.PT_ADVICE:				m_cUIPopup_Advice = (UIPopup_Advice)obj; break;
			case ePopupType.PT_BASIC_HERO:			m_cBasicHeroPopup = (UIBasicHeroPopup)obj; break;
			case ePopupType.PT_GUIDE:				m_cPopup_Guide = (UIPopup_Guide)obj; break;
			case ePopupType.PT_CHALLENGE_MODE:		m_cPopup_ChallengeMode = (UIPopup_Challenge)obj; break;
			case ePopupType.PT_GUIDE_QUEST_REWARD:	m_cPopup_QuestGuide = (UIPopup_GuideQuestComplete)obj; break;
		}

		// Init runs once per instance, before it is cached; later shows reuse the popup without
		// calling its Init again.
		obj.Init();

		m_dicPopup.Add(_ePopupType, obj);
	}

	/// <summary>
	/// Unlike ShowPopup, this loads on a cache miss without activating this object, playing a sound
	/// or opening the popup.
	/// </summary>
	public UIPopupBase GetPopup(ePopupType _ePopupType)
	{
		if (m_dicPopup == null)
			m_dicPopup = new Dictionary<ePopupType, UIPopupBase>();

		if (m_dicPopup.ContainsKey(_ePopupType) == false)
			LoadPopup(_ePopupType);

		if (m_dicPopup.ContainsKey(_ePopupType) == true)
			return m_dicPopup[_ePopupType];

		return null;
	}

	/// <summary>
	/// Returns null if no popup was ever loaded; otherwise returns a new list, possibly empty, of
	/// cached popups whose Active is true.
	/// </summary>
	public List<UIPopupBase> GetOpenPopup()
	{
		if (m_dicPopup == null)
			return null;

		List<UIPopupBase> listPopup = new List<UIPopupBase>();

		foreach (KeyValuePair<ePopupType, UIPopupBase> pair in m_dicPopup)
		{
			if (pair.Value.Active == true)
				listPopup.Add(pair.Value);
		}

		return listPopup;
	}

	/// <summary>
	/// Never loads, so a type that has not been loaded reports false.
	/// </summary>
	public bool IsShowPopup(ePopupType _ePopupType)
	{
		if (m_dicPopup != null && m_dicPopup.ContainsKey(_ePopupType) == true)
			return m_dicPopup[_ePopupType].Active;

		return false;
	}

	/// <summary>
	/// Releases the typed references, the closed callback and the sound key through
	/// Common.Util.Del, then empties the inherited linked UI list and the cache before base
	/// cleanup.
	/// </summary>
	public override void OnDestroy()
	{
		Common.Util.Del<UIPopup_ItemInfo>(ref m_cUIPopup_ItemInfo);
		Common.Util.Del<UIPopup_ItemSell>(ref m_cPopup_ItemSell);
		Common.Util.Del<UIPopup_ItemSlot_1>(ref m_cPopup_Item_1);
		Common.Util.Del<UIPopup_ItemSlot_2>(ref m_cPopup_Item_2);
		Common.Util.Del<UIPopup_Gacha_Result>(ref m_cGacha_Result);
		Common.Util.Del<UIPopup_Reward>(ref m_cRewardPopup);
		Common.Util.Del<UIPopup_AccountInfo>(ref m_cUIPopup_AccountInfo);
		Common.Util.Del<UIOption_Pop>(ref m_cUIPopup_Option);
		Common.Util.Del<UIPopup_LangaugeSelect>(ref m_cUIPopup_LangaugeSelect);
		Common.Util.Del<UIPopup_ServerSelect>(ref m_cUIPopup_ServerSelect);
		Common.Util.Del<UIPopup_Searching>(ref m_cUIPopup_Searching);
		Common.Util.Del<PopupConstruction>(ref m_PopupConstruction);
		Common.Util.Del<UIPopup_Advice>(ref m_cUIPopup_Advice);
		Common.Util.Del<UIPopup_Guide>(ref m_cPopup_Guide);
		Common.Util.Del<UIPopup_GuideQuestComplete>(ref m_cPopup_QuestGuide);
		Common.Util.Del<delegateFunc>(ref m_ClosedFunc);
		Common.Util.Del<string>(ref m_strSoundKey);

		if (m_listLinkedUI != null)
			m_listLinkedUI.Clear();
		m_listLinkedUI = null;

		if (m_dicPopup != null)
			m_dicPopup.Clear();
		m_dicPopup = null;

		base.OnDestroy();
	}
}
