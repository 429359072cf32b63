/*
 * Drives the account information popup. It fills labels and sprites from the singleton UserInfo
 * account record, shows each login channel's connection state on its button, and routes button
 * clicks by index to nickname editing, channel connect or disconnect, support, coupons, language,
 * settings and external web pages. OpenPopup runs Init (icon, CS code, version), then SetDataInfo
 * (nickname, level, experience bar), then the base open, then SetChannelBtn, and finally opens the
 * nickname input if the static m_bShouldOpen flag is true. The nickname input is loaded from an
 * asset bundle on first use and then reused, and its callback NickNameRefresh rewrites the
 * nickname label. OnDestroy passes the held references to Common.Util.Del before the base
 * teardown.
 */
using UnityEngine;
using AnimationOrTween;

public class UIPopup_AccountInfo : UIPopupBase
{
	/// <summary>
	/// Member order must match each button's UIOneButtonInstance.m_nBtnIndex, because BtnClick
	/// casts that integer straight to this enum, so reordering members changes which action a
	/// button triggers. An index with no matching case in BtnClick does nothing.
	/// </summary>
	private enum AccountPopupButton
	{
		NickNameChange,
		LeaderIconChange,
		CodeCopy,
		Fenreto,
		Facebook,
		GoogleAndApple,
		ContactUs,
		Community,
		Privacy,
		TermsOfUse,
		EnterCoupon,
		LanguageChange,
		Config
	}

	/// <summary>
	/// Full pixel width of the experience bar. SetDataInfo scales the sprite width between 0 and
	/// this value.
	/// </summary>
	private static int kEXP_BAR_WIDTH = 200;
	/// <summary>
	/// Pages opened by the Terms of Use and Privacy buttons. The _KR variants are chosen when
	/// Settings.CLIENT_LANGUAGE is exactly "Korean".
	/// </summary>
	private static string URL_TERMS_OF_USE = "http://m.gameportal.example/static/game/sfw/terms/server/term.html";
	private static string URL_TERMS_OF_USE_KR = "http://m.gameportal.example/static/game/sfw/terms/server/ko/term.html";
	private static string URL_PRIVACY = "http://www.publisher.example/site/legal/privacy/?lang=EN";
	private static string URL_PRIVACY_KR = "http://www.publisher.example/site/legal/privacy/detail?ltype=4&type=P&div=PLTRMB";

	private static string CONNECT_TEXT = "CONNECT";
	private static string DISCONNECT_TEXT = "DISCONNECT";

	public UILabel m_LbNickName;											// 닉네임 텍스트
	public UILabel m_LbAccountLv;											// 계정레벨 레벨
	public UILabel m_LHeroMaxLv;											// 계정 최대레벨(계정레벨과 같음)
	public UISprite m_sprExpBar;											// 계정경험치바
	public UILabel m_LbExp;													// 계정경험치 텍스트
	public UISprite m_sprHeroIcon;											// 대표아이템

	public GameObject m_objFenretoBtn;									
	public GameObject m_objFacebookBtn;
	public GameObject m_objGoogleAndAppleBtn;
	public UISprite m_sprFenretoBtn;
	public UISprite m_sprFacebookBtn;
	public UISprite m_sprGoogleAndAppleBtn;
	public UILabel[] m_lblChannelBtnText;

	public GameObject m_objCouponBtn;

	public GameObject m_objPrivacyBtn;
	public GameObject m_objTermsOfUseBtn;

    public UILabel m_LbCsCode;              // Cs코드
    public UILabel m_lblVersionInfo;
	public UIGrid m_gridChannelBtn;

	// data
	private AccountPopupButton m_BtnType;


	//	input nickname
	private UIInputNickName m_cInputNickName = null;
	/// <summary>
	/// When this is true at OpenPopup, the nickname input opens at once with OnAutoOkayInput. The
	/// flag is then reset to false, so each request opens the input only once.
	/// </summary>
	public static bool		m_bShouldOpen = false;
	public static string	m_strNewNickname		= string.Empty;

	/// <summary>
	/// Tinted grey in OpenPopup when the account has no nickname, and white otherwise.
	/// </summary>
	public UISprite m_sprNickname;

	/// <summary>
	/// SetOptionBtn runs once here rather than on every open, so coupon and terms visibility
	/// reflect SDK state when the popup is created.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

        SetOptionBtn();
	}

	public override void OpenPopup()
	{
		// Init ends by calling base.Init, so the base initialisation is not repeated here. Account
		// data is filled in before base.OpenPopup runs, and channel buttons are set after it.
		Init();

        SetDataInfo();

		base.OpenPopup();

		// 체널 버튼 설정
		SetChannelBtn();
		
		if(m_bShouldOpen == true)
		{
			if(m_cInputNickName == null)
			{
				// Loaded once as a child of this popup, with the component stored in
				// m_cInputNickName through the out parameter. Later opens reuse it.
				GameObject oObject = Common.Util.LoadGameObjectWithScript<UIInputNickName>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cInputNickName, gameObject, "Prb_UI_Input_Nickname");
				// Sets the prefab and all of its children to the "UI" layer.
				Common.Util.setLayerRecursively(oObject, LayerMask.NameToLayer("UI"), true);
			}
			m_cInputNickName.Open();
			// NickNameRefresh is the callback that rereads the account nickname into the label.
			m_cInputNickName.m_func = NickNameRefresh;
			m_cInputNickName.OnAutoOkayInput();
			m_bShouldOpen = false;
		}

		// BtnClick uses the same null check: an account without a nickname gets a one-button
		// notice instead of the nickname input.
		if(UserInfo.getInstance().m_cAccountInfo.nickName == null)
		{
			m_sprNickname.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			m_sprNickname.color = new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}

	// object setting
	public override void Init()
	{
		UserInfo userInfo = UserInfo.getInstance();

		AccountDetail accountData = userInfo.m_cAccountInfo;

		// A value of zero or below means no avatar is chosen, so the representative hero's icon is
		// used. A hero id of 0 is replaced with hero 1, as the ranking reward popup does, before
		// the lookup.
		if(accountData.representAvatar <= 0)
		{
			if(accountData.representChar == 0)
			{
				accountData.representChar = 1;
			}
			// 영웅 이미지
			HeroInfo item = (ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(accountData.representChar)).Clone () as HeroInfo;
			Common.Util.SetAtlasImg(ref m_sprHeroIcon, item.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), item.getResPath(ObjectStats.IDX_RES_ICON), false);
		}
		else
		{
			ItemBase item = null;
			// The avatar id is first looked up as a costume. If one is found, its ITEM_UID selects
			// the item; otherwise the avatar id itself is used as the item id. For example,
			// representAvatar 5012 with no costume entry loads item 5012.
			CostumeDataInfo co = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(accountData.representAvatar);
			if(co != null)
			{
				item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(co.ITEM_UID);
			}
			else
			{
				item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(accountData.representAvatar);
			}

			// 대표아바타 아이콘 
			Common.Util.SetAtlasImg(ref m_sprHeroIcon, item.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), item.getResPath(ObjectStats.IDX_RES_ICON), false);
		}

		// Shows GlobalVariables.g_strAccountID. The CodeCopy button copies SDKManager.PID instead.
		m_LbCsCode.text = GlobalVariables.g_strAccountID;

		m_lblVersionInfo.text = "Version " + NativeUtils.GetBuildVersion().ToString();

		base.Init();
	}

	/// <summary>
	/// Data settings.
	/// </summary>
	private void SetDataInfo()
	{
		UserInfo userInfo = UserInfo.getInstance();

		m_LbNickName.text = userInfo.m_cAccountInfo.nickName;
		m_LbAccountLv.text = userInfo.m_cAccountInfo.level.ToString();
		m_LHeroMaxLv.text = userInfo.m_cAccountInfo.level.ToString();

		int level = userInfo.m_cAccountInfo.level;

		// 계정 경험치.
		if(level < ManagerBase<ExpManager>.getInstance().getMaxLevel(ExpManager.TYPE_ACCOUNT_EXP))
		{
			// Below the max level, the label shows current/needed experience and the bar width is
			// 200 × exp / need, clamped to 0..200 and rounded up. For example, exp 150 with need
			// 400 gives 200 × 0.375 = 75 px, and exp 500 clamps to 200.
			int nNeedExp = ManagerBase<ExpManager>.getInstance().getNextNeedExp(ExpManager.TYPE_ACCOUNT_EXP, level);
			m_LbExp.text = string.Format("{0}/{1}", userInfo.m_cAccountInfo.exp, nNeedExp);

			float fExpRate = Mathf.Clamp(kEXP_BAR_WIDTH * ((float)userInfo.m_cAccountInfo.exp / (float)nNeedExp), 0, kEXP_BAR_WIDTH);
			m_sprExpBar.width = Mathf.CeilToInt(fExpRate);
		}
		else
		{
			// At max level no next requirement is read and the bar is shown full.
			m_LbExp.text = "MAX";
			m_sprExpBar.width = kEXP_BAR_WIDTH;
		}


	}

	//	Object Click
	private void BtnClick(GameObject _sender)
	{
		UIOneButtonInstance oneBtnInstance = _sender.GetComponent<UIOneButtonInstance>();
		// The index is cast without a range check, and the resulting type is kept in m_BtnType.
		m_BtnType = (AccountPopupButton)oneBtnInstance.m_nBtnIndex;
		switch( m_BtnType )
		{
		case AccountPopupButton.NickNameChange:
			if( UserInfo.getInstance().m_cAccountInfo.nickName == null )
			{
				UIPopup_Default popup_Guest = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "AzCom_13409", true, string.Empty, true, false, false, "UIPopup_AccCheck");
			}
			else
			{
				// Both branches open the input and set the callback, but only the first loads it.
				// Unlike OpenPopup, this path does not call OnAutoOkayInput.
				if( m_cInputNickName == null )
				{
					GameObject oObject = Common.Util.LoadGameObjectWithScript<UIInputNickName>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cInputNickName, gameObject, "Prb_UI_Input_Nickname" );
					Common.Util.setLayerRecursively(oObject, LayerMask.NameToLayer("UI"), true);
					m_cInputNickName.Open();
					m_cInputNickName.m_func = NickNameRefresh;
				}
				else
				{
					m_cInputNickName.Open();
					m_cInputNickName.m_func = NickNameRefresh;
				}
			}
		break;
		case AccountPopupButton.CodeCopy:
			// Copies SDKManager.PID to the clipboard, then shows a one-button confirmation popup.
			NativeUtils.copyToClipboard(SDKManager.PID);
			UIPopup_Default popup_Code = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "AzCom_13417", true, string.Empty, true, false, false, "UIPopup_AccCheck" );
		break;
		case AccountPopupButton.Fenreto:
			// Each channel button works as a toggle: a connected channel is asked to disconnect,
			// and an unconnected one is switched to in-game. Within this class, the button art is
			// refreshed only by SetChannelBtn, which OpenPopup calls.
			if( SDKManager.getInstance.bIsEveryFenretoConnected() )
			{
				SDKManager.getInstance.RequestDisconnectFromChannel(NMChannel.EveryFenreto);
			}
			else
			{
				SDKManager.getInstance.ChangeChannel_InGame(NMChannel.EveryFenreto);
			}
		break;
		case AccountPopupButton.Facebook:
			if ( SDKManager.getInstance.bIsFacebookConnected() )
			{
				SDKManager.getInstance.RequestDisconnectFromChannel(NMChannel.Facebook);
			}
			else
			{
				SDKManager.getInstance.ChangeChannel_InGame(NMChannel.Facebook);
			}
		break;
		case AccountPopupButton.GoogleAndApple:		// 구글 : 애플
			// On every platform this case targets the GooglePlus channel. SetChannelBtn hides this
			// button on iPhone.
			if(SDKManager.getInstance.bIsGooglePlusConnected())
			{
				SDKManager.getInstance.RequestDisconnectFromChannel(NMChannel.GooglePlus);
			}
			else
			{
				SDKManager.getInstance.ChangeChannel_InGame(NMChannel.GooglePlus);
            }
        break;
		case AccountPopupButton.ContactUs:
			SDKManager.getInstance.showCustomerSupportView(NMCustomerSupportPage.Home);
		break;
		case AccountPopupButton.Community:
			OpenCommunity();
		break;
		case AccountPopupButton.Privacy:
			string privacyUrl;
			// Exact string match on "Korean". Any other language value gets the default page.
			if(Settings.CLIENT_LANGUAGE == "Korean")
			{
				privacyUrl = URL_PRIVACY_KR;
			}
			else
			{
				privacyUrl = URL_PRIVACY;
			}
			Application.OpenURL(privacyUrl);
		break;
		case AccountPopupButton.TermsOfUse:
			string termsOfUseUrl;
			if(Settings.CLIENT_LANGUAGE == "Korean")
			{
				termsOfUseUrl = URL_TERMS_OF_USE_KR;
			}
			else
			{
				termsOfUseUrl = URL_TERMS_OF_USE;
			}
			Application.OpenURL(termsOfUseUrl);
		break;
		case AccountPopupButton.LanguageChange:
			UI_Manager.Instance.OpenLangaugeSelect();
		break;
		case AccountPopupButton.EnterCoupon:
			SDKManager.getInstance.showCouponView();
		break;
		case AccountPopupButton.Config:
			UI_Manager.Instance.OpenConfig(false);
		break;
		}
	}

	// NickName Refresh
	//
	// 닉네임부를 갱신직힌다.
	//-----------------------------------------------------------------------------------
	public void NickNameRefresh( params object[] _args )
	{
		m_LbNickName.text = UserInfo.getInstance().m_cAccountInfo.nickName;
	}

    public void SetOptionBtn()
    {
		// The coupon button follows the SDK's m_bEnableCoupon flag. The Terms of Use button
		// appears only for country code "KR".
		m_objCouponBtn.SetActive(SDKManager.getInstance.m_bEnableCoupon);
		m_objTermsOfUseBtn.SetActive(SDKManager.COUNTRY_CODE == "KR");

		if(m_objCouponBtn.activeSelf == true)
		{
			// When the Terms button is shown (KR), the coupon button sits at local y -32;
			// otherwise it sits at y 34. In both cases it is at x 254.
			m_objCouponBtn.transform.localPosition = (SDKManager.COUNTRY_CODE == "KR") ? new Vector3(254, -32, 0) : new Vector3(254, 34, 0);
		}
    }

	public void SetChannelBtn()
	{
		// For country code "ba" in any letter case, the Facebook and Google/Apple buttons are
		// hidden and no sprite or label is updated.
		if( SDKManager.getInstance.getCountryCode().ToLower() == "ba" )
		{
			m_objFacebookBtn.gameObject.SetActive(false);
			m_objGoogleAndAppleBtn.gameObject.SetActive(false);
		}
		else
		{
			m_objFacebookBtn.gameObject.SetActive(true);
			m_objGoogleAndAppleBtn.gameObject.SetActive(true);

			//	버튼 연결에 따른 리소스 변경
			m_sprFenretoBtn.spriteName = SDKManager.getInstance.bIsEveryFenretoConnected() ? "Every_NM_icon" : "Btn_sign_normal";
			// Indices 0, 1 and 2 of m_lblChannelBtnText are the Fenreto, Facebook and
			// Google/Apple labels, so the array needs at least three entries.
			m_lblChannelBtnText[0].text = SDKManager.getInstance.bIsEveryFenretoConnected() ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_UI_2148") : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_UI_2149");

			//	페이스북 버튼 연결에 따른 리소스 변경
			m_sprFacebookBtn.spriteName = SDKManager.getInstance.bIsFacebookConnected() ? "Btn_sign_cancel" : "Btn_sign_normal";
			m_lblChannelBtnText[1].text = SDKManager.getInstance.bIsFacebookConnected() ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_UI_2144") : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("StrID_16496");

			//	구글/애플 버튼 연결에 따른 리소스 변경
			if(Application.platform == RuntimePlatform.Android)
			{
				// On Android the third button reflects the GooglePlus connection. On iPhone it is
				// hidden again right after being activated above. On other platforms it stays
				// visible with its previous art and label.
				m_sprGoogleAndAppleBtn.spriteName = SDKManager.getInstance.bIsGooglePlusConnected() ? "Btn_google_close" : "Btn_sign_normal";
				m_lblChannelBtnText[2].text = SDKManager.getInstance.bIsGooglePlusConnected() ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_UI_2150") : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_UI_2151");
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				m_objGoogleAndAppleBtn.SetActive(false);
			}
		}
		// Repositions the grid after the active states change, so the layout follows the buttons
		// that remain visible.
		m_gridChannelBtn.Reposition();
	}

	// Open Community
	//
	// 커뮤니티 URL로 이동한다.
	//-----------------------------------------------------------------------------------
	void OpenCommunity()
	{
		// The base URL comes from a localized string. It is rebuilt only when it contains "/?":
		// the text after the last '/' becomes the platform parameter, and the text before it,
		// followed by "/?" and the query with token, PID, game code and language code, becomes the
		// new URL. Otherwise the string is opened unchanged.
		string url = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("AzCom_16475");

		if (url.Contains("/?"))
		{
			int first = url.LastIndexOf('/');
			string language = url.Substring(first + 1);
			url = url.Substring(0, first);

			url = "" + url + "/?game_token=" + SDKManager.GAME_TOKEN + "&pid=" + SDKManager.PID + "&game_code=" + SDKManager.getInstance.getGameCode() + "&platform=" + language + "&language_code=" + GetCommunityLanguageCode() + "";
		}

		Application.OpenURL(url);
	}

	private string GetCommunityLanguageCode()
	{
		// Maps the client language name to the community language code. English and any unlisted
		// language both give "en".
		string clientLanguage = Settings.CLIENT_LANGUAGE;

		switch (clientLanguage)
		{
		case "Korean":		return "kr";
		case "Indonesian":	return "id";
		case "Chinese_TW":	return "tw";
		case "Chinese_CN":	return "cn";
		case "English":		return "en";
		case "Japanese":	return "jp";
		}

		return "en";
	}

	//	!!!! Destroy
	public override void OnDestroy()
	{
		// Each reference, the cached nickname input, and the base-class fields m_colBack and
		// m_dgSetAfterOpen go through Common.Util.Del before base.OnDestroy runs.
		Common.Util.Del<UILabel>( ref m_LbNickName );
		Common.Util.Del<UILabel>( ref m_LbAccountLv );
		Common.Util.Del<UILabel>( ref m_LHeroMaxLv );
		Common.Util.Del<UISprite>( ref m_sprExpBar );
		Common.Util.Del<UILabel>( ref m_LbExp );
		Common.Util.Del<UISprite>( ref m_sprHeroIcon );
		Common.Util.Del<GameObject>( ref m_objFenretoBtn );
		Common.Util.Del<GameObject>( ref m_objFacebookBtn );
		Common.Util.Del<GameObject>( ref m_objGoogleAndAppleBtn );
		Common.Util.Del<UISprite>( ref m_sprFenretoBtn );
		Common.Util.Del<UISprite>( ref m_sprFacebookBtn );
		Common.Util.Del<UISprite>( ref m_sprGoogleAndAppleBtn );
		Common.Util.Del<UILabel>( ref m_lblChannelBtnText );
		Common.Util.Del<UILabel>( ref m_LbCsCode );
		Common.Util.Del<UILabel>( ref m_lblVersionInfo );
		Common.Util.Del<UIInputNickName>( ref m_cInputNickName );
		Common.Util.Del<BoxCollider>( ref m_colBack );
		Common.Util.Del<BaseDelegate.delegateFunc>( ref m_dgSetAfterOpen );

		base.OnDestroy();
	}

}
