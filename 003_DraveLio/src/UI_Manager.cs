using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens, closes and tracks the game's screens (one UIBaseInstance per eUI_InstanceType, loaded
/// from the UI bundle on first use) and the popups stacked over them.
/// </summary>
public class UI_Manager : MonoBehaviour
{
	public enum eTimerFmtType
	{
		TFT_HOUR_MINUTE_SECOND,
		TFT_MINUTE_SECOND,
	}

	private static UI_Manager s_instance;

	public static UI_Manager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (UI_Manager)FindObjectOfType(typeof(UI_Manager));
				if (s_instance == null)
				{
					GameObject gObj = new GameObject("UI_Manager");
					s_instance = gObj.AddComponent<UI_Manager>();
				}
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Folder of the UI prefabs inside the UI bundle.
	/// </summary>
	public string ASSET_BUNDLE_FOLDER_NAME = "UI_CONTENTS";

	/// <summary>
	/// Atlases loaded for the screens, by name; DestroyAtlasList unloads them.
	/// </summary>
	public static Dictionary<string, GameObject> m_dicAtlasObjList = new Dictionary<string, GameObject>();

	/// <summary>
	/// The font of the current language, set when the fonts are converted.
	/// </summary>
	public static Font CurrentLocalFont = null;

	public Stack<UIPopupBase> m_StackUIPopupBase = new Stack<UIPopupBase>();

	public UITopBar cTopBar = null;

	public bool m_bContentsAutoOpen = false;
	public bool m_bIsOpeningUI = false;

	private eUI_InstanceType m_eCurInstanceType = eUI_InstanceType.EUI_NONE;
	private readonly List<eUI_InstanceType> m_listPrevUI = new List<eUI_InstanceType>();
	private readonly Dictionary<eUI_InstanceType, UIBaseInstance> m_dicUI = new Dictionary<eUI_InstanceType, UIBaseInstance>();

	/// <summary>
	/// The full screen open, or EUI_IN_GAME while a battle runs.
	/// </summary>
	public eUI_InstanceType UI_CurInstanceType
	{
		get { return GlobalVariables.g_eInGameState != eINGAMESTATS.NONE ? eUI_InstanceType.EUI_IN_GAME : m_eCurInstanceType; }
	}

	void Awake()
	{
		if (s_instance == null)
			s_instance = this;
	}

	/// <summary>
	/// The main scene opens the screen it was loaded for (g_eOpenUIType, set by a battle's result), else the main lobby.
	/// </summary>
	void Start()
	{
		if (Application.loadedLevelName == SceneInfo.IN_GAME_MAIN)
			OpenView(GlobalVariables.g_eOpenUIType != eUI_InstanceType.EUI_NONE ? GlobalVariables.g_eOpenUIType : eUI_InstanceType.EUI_MAIN_LOBBY, false);
	}

	/// <summary>
	/// Prefab name of a screen: the name of its script.
	/// </summary>
	private static string GetPrefabName(eUI_InstanceType _eType)
	{
		switch (_eType)
		{
			case eUI_InstanceType.EUI_MAIN_LOBBY:				return "UIMainLobby";
			case eUI_InstanceType.EUI_TEAM_MANAGE:				return "UITeamManage";
			case eUI_InstanceType.EUI_ADVENTURE_STAGE:			return "UIDungeon_WorldMap";
			case eUI_InstanceType.EUI_POPUP_COMMON:				return "UIPopup_Common";
			case eUI_InstanceType.EUI_POPUP_LOCAL:				return "UIPopup_Local";
			case eUI_InstanceType.EUI_ATTENDANCE:				return "UIAttendance";
			case eUI_InstanceType.EUI_MAIL:						return "UIPost";
			case eUI_InstanceType.EUI_FRIENDS:					return "UIFriends";
			case eUI_InstanceType.EUI_ACHIEVEMENT:				return "UIAchievement";
			case eUI_InstanceType.EUI_ANOTHER_HEROINFO:			return "UIAnotherHeroInfo";
			case eUI_InstanceType.EUI_COLLECTIONS:				return "UICollections";
			case eUI_InstanceType.EUI_SHOP:						return "UIShop";
			case eUI_InstanceType.EUI_EVENT_SHOP:				return "UIEventShop";
			case eUI_InstanceType.EUI_GUILD_MAIN:				return "UIGuild_Main";
			case eUI_InstanceType.EUI_HERO_MANAGE:				return "UIHeroManage";
			case eUI_InstanceType.EUI_PRODUCE:					return "UIProduce";
			case eUI_InstanceType.EUI_ARENA:					return "UIArena";
			case eUI_InstanceType.EUI_JEWEL:					return "UIJewelManage";
			case eUI_InstanceType.EUI_ORDEAL_SEA:				return "UIOrdealSea";
			case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:			return "UIOrdealSeaWorldUI";
			case eUI_InstanceType.EUI_INFINITY_TOWER:			return "UIInfinityTower";
			case eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO:		return "UIWorldBossJoinInfo";
			case eUI_InstanceType.EUI_WORLD_BOSS_ROOM:			return "UIWorldBossRoom";
			case eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP:	return "UIWorldBossInvitePopup";
		}
		return _eType.ToString().Replace("EUI_", "UI_");
	}

	/// <summary>
	/// Loads the screen once and keeps it hidden; later calls return the loaded one.
	/// </summary>
	public UIBaseInstance LoadView(eUI_InstanceType _eType)
	{
		if (_eType == eUI_InstanceType.EUI_NONE || _eType >= eUI_InstanceType.EUI_MAX)
			return null;

		UIBaseInstance cInstance;
		if (m_dicUI.TryGetValue(_eType, out cInstance) && cInstance != null)
			return cInstance;

		GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, GetPrefabName(_eType), GetPrefabName(_eType), false);
		if (gObj == null)
			return null;

		cInstance = gObj.GetComponent<UIBaseInstance>();
		if (cInstance == null)
			return null;
		if (cInstance.m_eUI_InstanceType == eUI_InstanceType.EUI_NONE)
			cInstance.m_eUI_InstanceType = _eType;

		gObj.SetActive(false);
		m_dicUI[_eType] = cInstance;
		return cInstance;
	}

	public UIBaseInstance GetUI_Instance(eUI_InstanceType _eType)
	{
		UIBaseInstance cInstance;
		if (m_dicUI.TryGetValue(_eType, out cInstance))
			return cInstance;
		return null;
	}

	public T GetUI_Script<T>(eUI_InstanceType _eType) where T : UIBaseInstance
	{
		return GetUI_Instance(_eType) as T;
	}

	/// <summary>
	/// Shows the screen (loading it first). A full screen replaces the current one, which is kept
	/// for OpenPreUI; popup screens open over it.
	/// </summary>
	public UIBaseInstance OpenView(eUI_InstanceType _eType, bool _bSavePrev = true)
	{
		UIBaseInstance cInstance = LoadView(_eType);
		if (cInstance == null)
			return null;

		m_bIsOpeningUI = true;
		if (IsPopupScreen(_eType) == false)
		{
			if (m_eCurInstanceType != eUI_InstanceType.EUI_NONE && m_eCurInstanceType != _eType)
			{
				if (_bSavePrev)
					m_listPrevUI.Add(m_eCurInstanceType);
				CloseView(m_eCurInstanceType);
			}
			m_eCurInstanceType = _eType;
		}

		cInstance.gameObject.SetActive(true);
		cInstance.Open();
		m_bIsOpeningUI = false;
		return cInstance;
	}

	public void CloseView(eUI_InstanceType _eType)
	{
		UIBaseInstance cInstance = GetUI_Instance(_eType);
		if (cInstance == null)
			return;

		cInstance.Close();
		cInstance.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes a popup screen and, when asked, reopens the current screen under it.
	/// </summary>
	public void ClosePopupUI(eUI_InstanceType _eType, bool _bOpenCurrent)
	{
		CloseView(_eType);
		if (_bOpenCurrent && m_eCurInstanceType != eUI_InstanceType.EUI_NONE && m_eCurInstanceType != _eType)
		{
			UIBaseInstance cCur = GetUI_Instance(m_eCurInstanceType);
			if (cCur != null)
			{
				cCur.gameObject.SetActive(true);
				cCur.Open();
			}
		}
	}

	private static bool IsPopupScreen(eUI_InstanceType _eType)
	{
		return _eType == eUI_InstanceType.EUI_POPUP_COMMON
			|| _eType == eUI_InstanceType.EUI_POPUP_LOCAL
			|| _eType == eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP;
	}

	public eUI_InstanceType GetPrevUI_Type()
	{
		if (m_listPrevUI.Count == 0)
			return eUI_InstanceType.EUI_NONE;
		return m_listPrevUI[m_listPrevUI.Count - 1];
	}

	/// <summary>
	/// Goes back to the screen opened before the current one (the main lobby when there is none).
	/// Screens call it as the last step of their OpenPreUI.
	/// </summary>
	public void SerPrev()
	{
		eUI_InstanceType ePrev = eUI_InstanceType.EUI_MAIN_LOBBY;
		if (m_listPrevUI.Count > 0)
		{
			ePrev = m_listPrevUI[m_listPrevUI.Count - 1];
			m_listPrevUI.RemoveAt(m_listPrevUI.Count - 1);
		}
		// Already there (the main lobby with nothing before it): nothing to go back to.
		if (ePrev != m_eCurInstanceType)
			OpenView(ePrev, false);
	}

	/// <summary>
	/// The back key: the current screen's own OpenPreUI, which ends in SerPrev when it leaves.
	/// </summary>
	public void OpenPreUI()
	{
		UIBaseInstance cCur = GetUI_Instance(m_eCurInstanceType);
		if (cCur != null)
			cCur.OpenPreUI();
		else
			SerPrev();
	}

	public void MoveToNormalStore(UIShop.eShopCategoryType _eCategory)
	{
		UIShop cShop = OpenView(eUI_InstanceType.EUI_SHOP) as UIShop;
		if (cShop != null)
			cShop.SetCategory(_eCategory);
	}

	// Popups ------------------------------------------------------------------------------

	private static string GetText(string _str, bool _bKey)
	{
		if (_bKey == false || string.IsNullOrEmpty(_str))
			return _str;
		string strText = MultiTypeBaseListManager<StringsManager>.getInstance().getServerFailStrings(_str);
		return strText ?? _str;
	}

	private UIPopup_Local GetPopupLocal()
	{
		return OpenView(eUI_InstanceType.EUI_POPUP_LOCAL) as UIPopup_Local;
	}

	private UIPopup_Common GetPopupCommon()
	{
		return OpenView(eUI_InstanceType.EUI_POPUP_COMMON) as UIPopup_Common;
	}

	private T PushPopup<T>(T _cPopup) where T : UIPopupBase
	{
		if (_cPopup != null)
			m_StackUIPopupBase.Push(_cPopup);
		return _cPopup;
	}

	/// <summary>
	/// Opens the default popup. A text whose flag is set is a string key when the string table
	/// holds it, else shown as given. useButton shows the buttons (and the close button); the
	/// sound key, when given, is played as the popup opens instead of the default popup sound.
	/// </summary>
	public UIPopup_Default GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType _eType, string _strTitle, bool _bTitleKey = false, string _strMsg = "", bool _bMsgKey = false, bool useButton = true, bool _bDrawBack = false, string _strSoundKey = "", bool _bPlaySound = true)
	{
		UIPopup_Local cLocal = GetPopupLocal();
		if (cLocal == null)
			return null;

		if (_bPlaySound && string.IsNullOrEmpty(_strSoundKey) == false)
			cLocal.m_strSoundKey = _strSoundKey;

		UIPopup_Default cPopup = cLocal.ShowPopup(UIPopup_Common.ePopupType.PT_DEFAULT) as UIPopup_Default;
		if (cPopup == null)
			return null;

		cPopup.m_bDrawBack = _bDrawBack;
		cPopup.SetContents(_eType, GetText(_strTitle, _bTitleKey), GetText(_strMsg, _bMsgKey));
		cPopup.ShowButtons(useButton);
		return PushPopup(cPopup);
	}

	/// <summary>
	/// The default popup opened on behalf of another view, named by _nPopupID (an
	/// eUI_InstanceType value such as EUI_POPUP_INTERNET_CONNECT); nothing reads the id.
	/// </summary>
	public UIPopup_Default GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType _eType, string _strTitle, bool _bTitleKey, string _strMsg, bool _bMsgKey, bool useButton, bool _bDrawBack, int _nPopupID, bool _bPlaySound = true)
	{
		return GetOpenDefaultPopup(_eType, _strTitle, _bTitleKey, _strMsg, _bMsgKey, useButton, _bDrawBack, string.Empty, _bPlaySound);
	}

	/// <summary>
	/// The default popup with the title (and message) given as Strings-table numbers. The last
	/// number names the popup.
	/// </summary>
	public UIPopup_Default GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType _eType, int _nTitleKey, bool _bTitleKey, int _nMsgKey, bool _bMsgKey, bool useButton, bool _bDrawBack, int _nPopupID, bool _bPlaySound = true)
	{
		return GetOpenDefaultPopup(_eType, _nTitleKey.ToString(), _bTitleKey, _nMsgKey.ToString(), _bMsgKey, useButton, _bDrawBack, _nPopupID, _bPlaySound);
	}

	public UIPopup_Default GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType _eType, int _nTitleKey, bool _bTitleKey, string _strMsg, bool _bMsgKey, bool useButton, bool _bDrawBack, int _nPopupID, bool _bPlaySound = true)
	{
		return GetOpenDefaultPopup(_eType, _nTitleKey.ToString(), _bTitleKey, _strMsg, _bMsgKey, useButton, _bDrawBack, _nPopupID, _bPlaySound);
	}

	public UIPopup_Emergency GetOpenEmergencyPopup(string _strTitle, string _strMsg, string _strCheckTime, string _strButtonYes, string _strButtonUpdate, BaseDelegate.delegateFunc _dgYesOrExit, BaseDelegate.delegateFunc _dgUpdate)
	{
		UIPopup_Local cLocal = GetPopupLocal();
		if (cLocal == null)
			return null;

		UIPopup_Emergency cPopup = cLocal.ShowPopup(UIPopup_Common.ePopupType.PT_EMERGENCY) as UIPopup_Emergency;
		if (cPopup == null)
			return null;

		cPopup.SetContents(_strTitle, _strMsg, _strCheckTime, _strButtonYes, _strButtonUpdate);
		cPopup.SetDelegate(_dgYesOrExit, _dgUpdate);
		return PushPopup(cPopup);
	}

	/// <summary>
	/// The two-button popup that asks whether to quit the game.
	/// </summary>
	public UIPopup_Default GetOpenExitGamePopup(BaseDelegate.delegateFunc _dgOk, BaseDelegate.delegateFunc _dgCancel)
	{
		UIPopup_Default cPopup = GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "STR_NOTICE", true, "STR_EXIT_GAME", true);
		if (cPopup != null)
			cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, _dgCancel, _dgOk);
		return cPopup;
	}

	/// <summary>
	/// The popup that says the goods are short and offers to open the shop at their category.
	/// </summary>
	public UIPopup_Default GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE _eCostType, BaseDelegate.delegateFunc _dgCancel = null, int _nNeedValue = 0)
	{
		UIShop.eShopCategoryType eCategory = UIShop.GetCategory(_eCostType);
		UIPopup_Default cPopup = GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "STR_NOTICE", true, "STR_NOT_ENOUGH_" + _eCostType.ToString(), true);
		if (cPopup != null)
		{
			cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, _dgCancel,
				delegate(object[] _arglist) { MoveToNormalStore(eCategory); });
		}
		return cPopup;
	}

	/// <summary>
	/// The searching/confirm popup with a goods icon and amount.
	/// </summary>
	public UIPopup_Searching OpenGoodsIconPopup(string _strTitle, string _strMsg1, string _strMsg2, int _nCost, COMMONTYPE.eCOSTTYPE _eCostType, bool _bSearching = false, bool _bRefund = false)
	{
		UIPopup_Common cCommon = GetPopupCommon();
		if (cCommon == null)
			return null;

		UIPopup_Searching cPopup = cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_SEARCHING) as UIPopup_Searching;
		if (cPopup == null)
			return null;

		cPopup.SetTitle(_strTitle);
		cPopup.SetMessage(_strMsg1, _strMsg2, _nCost);
		cPopup.SetCostIcon(_eCostType);
		cPopup.SetSearchingObject(_bSearching);
		cPopup.SetRefundObject(_bRefund);
		return PushPopup(cPopup);
	}

	public void OpenServerSelect()
	{
		UIPopup_Common cCommon = GetPopupCommon();
		if (cCommon != null)
			PushPopup(cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_SERVER_SELECT));
	}

	public void OpenLangaugeSelect()
	{
		UIPopup_Common cCommon = GetPopupCommon();
		if (cCommon != null)
			PushPopup(cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_LANGAUGE_SELECT));
	}

	public void OpenAccountInfo()
	{
		UIPopup_Common cCommon = GetPopupCommon();
		if (cCommon != null)
			PushPopup(cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ACCOUNT_INFO));
	}

	public void OpenConfig(bool _bInGame)
	{
		UIPopup_Common cCommon = GetPopupCommon();
		if (cCommon != null)
			PushPopup(cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_OPTION));
	}

	/// <summary>
	/// Closes the popup on top of the stack.
	/// </summary>
	public void ClosePopup()
	{
		while (m_StackUIPopupBase.Count > 0)
		{
			UIPopupBase cPopup = m_StackUIPopupBase.Pop();
			if (cPopup != null && cPopup.Active)
			{
				cPopup.ClosePopup();
				return;
			}
		}
	}

	public bool IsOpenPopup()
	{
		foreach (UIPopupBase cPopup in m_StackUIPopupBase)
		{
			if (cPopup != null && cPopup.Active)
				return true;
		}
		return false;
	}

	public bool IsActiveAnyPopUp()
	{
		if (IsOpenPopup())
			return true;

		UIBaseInstance cCommon = GetUI_Instance(eUI_InstanceType.EUI_POPUP_COMMON);
		UIBaseInstance cLocal = GetUI_Instance(eUI_InstanceType.EUI_POPUP_LOCAL);
		return (cCommon != null && cCommon.gameObject.activeSelf) || (cLocal != null && cLocal.gameObject.activeSelf);
	}

	/// <summary>
	/// Closes the open popup screens; true when one was open.
	/// </summary>
	public bool CloseUIInstancePopup()
	{
		bool bClosed = false;
		eUI_InstanceType[] arrPopups = { eUI_InstanceType.EUI_POPUP_LOCAL, eUI_InstanceType.EUI_POPUP_COMMON, eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP };
		foreach (eUI_InstanceType eType in arrPopups)
		{
			UIBaseInstance cInstance = GetUI_Instance(eType);
			if (cInstance != null && cInstance.gameObject.activeSelf)
			{
				CloseView(eType);
				bClosed = true;
			}
		}
		m_StackUIPopupBase.Clear();
		return bClosed;
	}

	// Top bar -----------------------------------------------------------------------------

	public void TopbarMenuBtnRefresh()
	{
		if (cTopBar != null)
			cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
	}

	public void TopbarMenuBtnRefresh(eBottomMenuItem _eItem, bool _bNew)
	{
		if (cTopBar != null)
			cTopBar.SetMenuNew(_eItem, _bNew);
	}

	public void TopbarMenuBtnClosed()
	{
		if (cTopBar != null)
			cTopBar.CloseMenu();
	}

	// Selection ---------------------------------------------------------------------------

	/// <summary>
	/// The hero selected in the hero manage screen's character tabs (0 before that screen loads).
	/// </summary>
	public int GetSelectCharUID()
	{
		UIHeroManage cHeroManage = GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
		return (cHeroManage != null && cHeroManage.m_cCharTabList != null) ? cHeroManage.m_cCharTabList.GetSelectCharUID() : 0;
	}

	// Text, colours and sprites -----------------------------------------------------------

	/// <summary>
	/// Seconds as "hh:mm:ss" or "mm:ss"; negative times show as zero.
	/// </summary>
	public string GetLeftTime(eTimerFmtType _eType, float _fSeconds)
	{
		int nTotal = Mathf.Max(0, (int)_fSeconds);
		int nHour = nTotal / 3600;
		int nMin = (nTotal % 3600) / 60;
		int nSec = nTotal % 60;
		if (_eType == eTimerFmtType.TFT_MINUTE_SECOND)
			return string.Format("{0:00}:{1:00}", nHour * 60 + nMin, nSec);
		return string.Format("{0:00}:{1:00}:{2:00}", nHour, nMin, nSec);
	}

	public string GetAttributeImageName(eELEMENTTYPE _eElement)
	{
		if (_eElement == eELEMENTTYPE.UNKNOWN)
			return string.Empty;
		return string.Format("Icon_Attribute_{0}", _eElement);
	}

	public string GetGradeText(COMMONTYPE.eGRADE _eGrade)
	{
		return UIPopup_SkillInfo.GetGradeSpriteName(_eGrade);
	}

	public string GetGradeBoxSpriteName(COMMONTYPE.eGRADE _eGrade)
	{
		return string.Format("UIrareity_{0}_small", GetGradeText(_eGrade).ToLower());
	}

	public string GetGradeSummonBoxSpriteName(COMMONTYPE.eGRADE _eGrade)
	{
		return string.Format("UIrareity_{0}_summon", GetGradeText(_eGrade).ToLower());
	}

	public string GetGradeBoxSoulArmorSpriteName(COMMONTYPE.eGRADE _eGrade)
	{
		return string.Format("UIrareity_{0}_soul", GetGradeText(_eGrade).ToLower());
	}

	public void SetGradeTextImg(COMMONTYPE.eGRADE _eGrade, ref UISprite _spr)
	{
		if (_spr != null)
			_spr.spriteName = string.Format("Grade_{0}_Text", GetGradeText(_eGrade));
	}

	public Color GetGradeColor(COMMONTYPE.eGRADE _eGrade)
	{
		switch (_eGrade)
		{
			case COMMONTYPE.eGRADE.MAGIC:	return new Color(0.33f, 0.73f, 1f);
			case COMMONTYPE.eGRADE.RARE:	return new Color(1f, 0.85f, 0.2f);
			case COMMONTYPE.eGRADE.UNIQUE:	return new Color(0.75f, 0.4f, 1f);
			case COMMONTYPE.eGRADE.LEGEND:	return new Color(1f, 0.5f, 0.1f);
		}
		return Color.white;
	}

	public Color GetGradeOutLineColor(COMMONTYPE.eGRADE _eGrade)
	{
		Color c = GetGradeColor(_eGrade);
		return new Color(c.r * 0.3f, c.g * 0.3f, c.b * 0.3f, 1f);
	}

	/// <summary>
	/// Sprite of the chapter where a material is gained.
	/// </summary>
	public string GetGainChapterText(int _nGainArea)
	{
		return string.Format("Chapter_{0:00}", _nGainArea);
	}

	public void SetHeroIcon(HeroInfo _cHeroInfo, ref UISprite _spr)
	{
		if (_cHeroInfo == null || _spr == null)
			return;
		Common.Util.SetAtlasImg(ref _spr, _cHeroInfo.getResPath(9), _cHeroInfo.getResPath(10), false);
	}

	public void SetInGameProfile(COMMONTYPE.eCLASS _eClass, ref UISprite _spr)
	{
		HeroInfo cHeroInfo = HeroManager.getInstance().getItem<HeroInfo>((int)_eClass, null);
		SetHeroIcon(cHeroInfo, ref _spr);
	}

	public void DestroyAtlasList()
	{
		foreach (KeyValuePair<string, GameObject> pair in m_dicAtlasObjList)
		{
			if (pair.Value != null)
				Destroy(pair.Value);
		}
		m_dicAtlasObjList.Clear();
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}
}
