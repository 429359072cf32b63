/*
 * Runs the startup resource patch for a Unity client as one persistent singleton component. Init
 * resets the shared game data and builds a CDN path from language, platform, build type and
 * region, then asks NetManager for a config file; recvFucntion routes each reply by its request
 * key. The config reply sets server and SDK settings and then loads the status popup file, or the
 * optional analytics deny list, or runs the stored one-shot delegate. StartCDNDownload fetches the
 * version list, which fills the bundle and data-file tables. MakePatchList then compares local
 * CRCs with them to build the download list, and either asks the player to download or moves on to
 * the login scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;

public partial class AssetBundleManager : MonoBehaviour {

	#region AssetBundleManager
	/// <summary>
	/// Identifies a bundle by position: getAssetBundleKey uses the numeric value as an index into
	/// m_strAssetBundleNameList, which fills in the order of the version list's bundle entries, so
	/// these numbers must follow that order.
	/// </summary>
	public enum eASSETBUNDLE_KEY : int {
		/// <summary>
		/// Negative keys fail the range check in getAssetBundleKey, so getAssetBundle and Unload do
		/// nothing for them.
		/// </summary>
		E_AB_GRAPHIC_OBJECT			= -2,				// 일부 오브젝트 구조를 바꾸지 않았다. Resources.Load로 불러오기 때문에 그대로 두었다.
		E_AB_NONE					= -1,

		E_AB_LOCALIZATION			= 0,				// Asset/PkgRes/Localize*
		E_AB_CDN_DOWN_IMG			= 1,				// Asset/PkgRes/CDN_Down_IMG
		E_AB_XML					= 2,				// Asset/PkgRes/XML
		E_AB_ATLAS_ITEM				= 3,				// Asset/PkgRes/AtlasItem
		E_AB_ATLAS_MONSTER			= 4,				// Asset/PkgRes/AtlasMonster
		E_AB_ATLAS_SKILL			= 5,				// Asset/PkgRes/AtlasSkill
		E_AB_ATLAS_DIALOG			= 6,				// Asset/PkgRes/AtlasDialog
		E_AB_FONT					= 7,				// Asset/PkgRes/Font
		E_AB_GRAPHIC_BackGround_001 = 8,				// Asset/PkgRes/Graphic/BackGround_001
		E_AB_GRAPHIC_Character_001	= 9,				// Asset/PkgRes/Graphic/Character_001
		E_AB_GRAPHIC_Character_002	= 10,				// Asset/PkgRes/Graphic/Character_002
		E_AB_GRAPHIC_Character_003	= 11,				// Asset/PkgRes/Graphic/Character_003
		E_AB_GRAPHIC_Character_004	= 12,				// Asset/PkgRes/Graphic/Character_004
		E_AB_GRAPHIC_Character_005	= 13,				// Asset/PkgRes/Graphic/Character_005
		E_AB_GRAPHIC_Character_006	= 14,				// Asset/PkgRes/Graphic/Character_006
		E_AB_GRAPHIC_COMMON			= 15,				// Asset/PkgRes/Graphic/COMMON
		E_AB_GRAPHIC_ENDING			= 16,				// Asset/PkgRes/Graphic/ENDING
		E_AB_GRAPHIC_HEROHOUSE		= 17,				// Asset/PkgRes/Graphic/HEROHOUSE
		E_AB_GRAPHIC_LOADING_IMG	= 18,				// Asset/PkgRes/Graphic/LOADING_IMG
		E_AB_GRAPHIC_MAINLOBBYHOUSE	= 19,				// Asset/PkgRes/Graphic/MAINLOBBYHOUSE
		E_AB_GRAPHIC_Particles_001	= 20,				// Asset/PkgRes/Graphic/Particles_001
		E_AB_GRAPHIC_Projectile_001	= 21,				// Asset/PkgRes/Graphic/Projectile_001
		E_AB_GRAPHIC_Weapon_001		= 22,				// Asset/PkgRes/Graphic/Weapon_001
		E_AB_GRAPHIC_WorldMap		= 23,				// Asset/PkgRes/Graphic/WorldMap
		E_AB_SOUND					= 24,				// Asset/PkgRes/SOUND
		E_AB_TEXTURE				= 25,				// Asset/PkgRes/TEXTURE
		E_AB_UI_CONTENTS			= 26,				// Asset/PkgRes/UI_CONTENTS

		E_AB_LOCALIZATION_XML		= 27,				// Common에 넣지 말고, 언어별로 바인더를 구분해 주세요.
		E_AB_EVENT					= 28,
		E_AB_LOCALIZATION_GUIDE		= 29,

		/// <summary>
		/// Upper bound for valid keys; getAssetBundleKey rejects values equal to or above it.
		/// </summary>
		E_AB_MAX = 30,

		// Other names for the UI bundle used by the battle code.
		E_AB_GAME_UI				= E_AB_UI_CONTENTS,
		eASSETBUNDLE_KEY_UI			= E_AB_UI_CONTENTS,
	}

	/// <summary>
	/// Chooses which popup and button handler ShowCrashPopup opens; None makes it show nothing.
	/// </summary>
	public enum eCrashType : int {
		eCrashType_None = 0,
		eCrashType_Crc_Missing,
		eCrashType_MissMach_Script_Bundle,
		eCrashType_NotEnough_CachingMemory,
	}

	// 07.14 Debuging 하면서 여러가지 bulid를 손쉽게 바꾸려고 만들었습니다.
	public enum eBUILD_VER_TYPE : int {
		EB_VER_NONE = 0,

		EB_VER_LIVE,				// 실DB, 실DB	TestCenter, LiveTestCenter : on
		EB_VER_QA_NEO,				// 실DB, 가DB	TestCenter				   : on
		EB_VER_QA_FENRETO,		// 실DB, 가DB	http://api/alpha		   : on
		EB_VER_QA_CORP,				// 실DB, 가DB	Feature(309)			   : on
		EB_VER_QA_LOCALIZING		// 실DB, 가DB	None					   : off
		,
		
		EB_VER_QA_DEV,				// 개발용(테스트)

		EB_VER_CONFIRM,				// bundles are not loaded; only the common audio category (LoginScript)
	}

	private enum ePatchResult : int {
		Success = 0,
		Timeout,
		Error,
		Etc,
	}
	#endregion

	/// <summary>
	/// Used as a one-shot continuation: each place that fires it sets it to null right after, so it
	/// runs once per SetTempDelegate.
	/// </summary>
	public delegate void TempEventDelegate(params object[] _arglist);

	/// <summary>
	/// Bundle file names in version-list order, duplicates included; the position of each name is
	/// what an eASSETBUNDLE_KEY value maps to.
	/// </summary>
	private List<string> m_strAssetBundleNameList = null;
	public ConfigInfo m_cConfigInfo = null;
	public bool m_bIsRecommendUpdatePass = false;
	/// <summary>
	/// Bundle entries keyed by file name, each holding the expected CRC, size and the loaded
	/// AssetBundle.
	/// </summary>
	private Dictionary<string, AssetBundleRef> m_dicAssetBundleList = new Dictionary<string, AssetBundleRef>();
	/// <summary>
	/// Files to fetch, keyed by name; the value is true for bundles and false for data files, as
	/// MakePatchList adds them.
	/// </summary>
	private Dictionary<string, bool> m_dicDownloadList = new Dictionary<string, bool>();
	/// <summary>
	/// Files that have finished downloading; a retry removes these from m_dicDownloadList so only
	/// the rest are fetched again.
	/// </summary>
	private Dictionary<string, bool> m_dicDownloadCompletedList = new Dictionary<string, bool>();
	/// <summary>
	/// Static, so it is shared and outlives the instance; Init clears it (or makes it again after
	/// OnDestroy) before a new list is read.
	/// </summary>
	private static Dictionary<string, DataFileInfo> m_dicDataFile_List = new Dictionary<string, DataFileInfo>();

	private UIPopupBase m_cNotiPopup = null;

	/// <summary>
	/// Set from the download list's count when a download begins.
	/// </summary>
	private int m_nTotalDownCount = 0;
	private int m_nNowDownCount = 0;

	private RemoteFile m_remoteFile = null;
	private WWW m_wwwProgress		= null;

	public readonly float m_fTimeOutCheckValue = 15.0f;
	private float m_fTimeOutElapsedTime = 0.0f;

	/// <summary>
	/// Reset to empty by Init; not read anywhere in this class.
	/// </summary>
	private string m_strCurDownFileName		= string.Empty;
	private float m_fCurrentProgress		= 0.0f;
	private int m_nAutoRetryCount			= 0;

	/// <summary>
	/// Sum of the sizes of every file queued by MakePatchList; OnDownload compares it with free
	/// device storage.
	/// </summary>
	private long m_lDownloadFileSize		= 0;

	public List<string> m_strLoadingTextList = null;

	public string m_strCDN_UrlPath			= string.Empty;

	[HideInInspector] public eCrashType m_eCrashType = eCrashType.eCrashType_None;

	[HideInInspector] public bool m_bEndDownloaded = false;
	[HideInInspector] public bool m_bStartIntroScene = false;
	[HideInInspector] public bool m_bFromIntroScene = false;

	private TempEventDelegate m_tempDelegate = null;

	/// <summary>
	/// Backing field for Instance.
	/// </summary>
	private static AssetBundleManager instance = null;
	/// <summary>
	/// True once a download has begun; SceneChange_Login uses it to choose between starting bundle
	/// loading and skipping the download scene.
	/// </summary>
	private bool			m_bDownloadStart = false;

	private CDN_Progress m_cCDN_Progress = null;
	/// <summary>
	/// While true, FixedUpdate polls m_remoteFile and pushes its progress into m_cCDN_Progress.
	/// </summary>
	private bool			m_bCDN_ProgressStart = false;

	[HideInInspector] public StatusPopupSettingsInfo m_cStatusPopupSettingsInfo = null;

	private LoginPopup		m_cLoginPopup = null;

	/// <summary>
	/// Lazily creates a new GameObject holding the component on first access; Awake then keeps it
	/// across scene loads.
	/// </summary>
	public static AssetBundleManager Instance {
		get
		{
			if (instance == null)
			{
				instance = new GameObject("Asset BundleManager").AddComponent<AssetBundleManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Stores the continuation that runs once the config, status or deny-list step finishes;
	/// setting it again replaces any pending one.
	/// </summary>
	public void SetTempDelegate( TempEventDelegate _del )
	{
		m_tempDelegate = _del;
	}

	void Awake()
	{
		m_bEndDownloaded	= false;
		m_bDownloadStart	= false;
		m_bCDN_ProgressStart = false;
		// Keeps the manager alive across scene changes so its download state and loaded bundles
		// survive them.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// 초기화 (여러번 들어와서 재초기화셋팅이 필요)
	/// </summary>
	public void Init()
	{
		m_eCrashType		= eCrashType.eCrashType_None;
		ClearAllData();

		m_strCDN_UrlPath	= string.Empty;
		// On a platform other than Android or iOS this returns false and leaves the path empty,
		// and the config request below uses that empty prefix.
		bool bCheckPath = SetCDN_UrlPath(ref m_strCDN_UrlPath);

		if (m_dicDownloadList == null) m_dicDownloadList = new Dictionary<string, bool>();
		m_dicDownloadList.Clear();

		if (m_dicDownloadCompletedList == null) m_dicDownloadCompletedList = new Dictionary<string, bool>();
		m_dicDownloadCompletedList.Clear();

		// OnDestroy sets this shared list to null, so a recreated manager makes it again.
		if (m_dicDataFile_List == null) m_dicDataFile_List = new Dictionary<string, DataFileInfo>();
		m_dicDataFile_List.Clear();

		if (m_strAssetBundleNameList == null)
			m_strAssetBundleNameList = new List<string>();
		else
			m_strAssetBundleNameList.Clear();

		// 다운로드 후에 만들어지는 것들.
		UnLoadAll();

		m_dicAssetBundleList.Clear();
		m_remoteFile					= null;
		m_wwwProgress					= null;

		m_fCurrentProgress				= 0.0f;
		m_nAutoRetryCount				= 0;

		m_strCurDownFileName			= string.Empty;
		m_bIsRecommendUpdatePass		= false;

		// 다운로드 필요없는 텍스트나 스타일 관련들.
		GetEtcTextInfo();

		// 인트로 BGM 틀어주기.
		sAudioManager.getInstance().UnloadAll();
		sAudioManager.getInstance().BGMPlay(COMMON_CONSTANT.INTRO_BGM, true, true);

		m_bStartIntroScene	= false;
		m_bEndDownloaded	= false;
		m_bDownloadStart	= false;

		// Any build type other than NONE waits for the CDN config reply, which later fires the
		// delegate; NONE starts analytics and fires the delegate at once.
		if (Settings.BUILD_VER_TYPE != eBUILD_VER_TYPE.EB_VER_NONE)
		{
			getConfigInfoFromCDN();
		}
		else
		{
			GoogleAnalyticsManager.Instance.Init();
			GoogleAnalyticsManager.Instance.SetLogEnable(true);

			if (m_tempDelegate != null)
			{
				m_tempDelegate();
				m_tempDelegate = null;
			}
		}
	}

	/// <summary>
	/// Builds the CDN prefix as region/languageSrv/language_platform/buildFolder/. For example,
	/// language "ko" on Android in a Live build outside "jp" gives "cdn/koSrv/ko_android/Live/".
	/// </summary>
	private bool SetCDN_UrlPath(ref string strPath)
	{
		string strLanguage = Settings.CLIENT_LANGUAGE;
		Debug.Log("Application.platform : " + Application.platform.ToString());
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				strLanguage += "_android";
				break;
			case RuntimePlatform.IPhonePlayer:
				strLanguage += "_ios";
				break;
			default:
				return false;
		}

		strLanguage += string.Format("/{0}", GetBuildVersionString());

		string strRegion = string.Empty;

		// A "jp" country code from the SDK selects the cdn_global region; any other code uses cdn.
		if (SDKManager.getInstance.getCountryCode().ToLower() == "jp")
		{
			strRegion = "cdn_global";
		}
		else
		{
			strRegion = "cdn";
		}

		if (SystemInfo.systemMemorySize < 700)
		{
			strPath = string.Format("{0}/{1}/{2}/", strRegion, Settings.CLIENT_LANGUAGE + "Srv", strLanguage);
		}
		else
		{
			strPath = string.Format("{0}/{1}/{2}/", strRegion, Settings.CLIENT_LANGUAGE + "Srv", strLanguage);
		}

		Debug.Log(string.Format("CDN_Path : {0}", strPath));

		return true;
	}

	///////////////////////////////////////////////////////////////////////////////////////
	// config data

	public void recvFucntion(NetManager.RequestInfo _cInfo)
	{
		if (_cInfo == null || _cInfo.getWWW == null || _cInfo.getWWW.bytes == null)
			return;

		if (_cInfo.getWWW.bytes.Length > 0)
		{
			string strJSONData = System.Text.Encoding.UTF8.GetString(_cInfo.getWWW.bytes);
			strJSONData = strJSONData.TrimStart();

			switch (_cInfo.key)
			{
				case "config":
					{
						// Wraps a single JSON object in brackets so that both a single object and
						// an array deserialize to a list.
						if (strJSONData.StartsWith("[") == false) strJSONData = "[" + strJSONData + "]";
						List<object> list = null;

						try
						{
							list = Common.Util.JSONDeserialize(strJSONData) as List<object>;
						}
						catch
						{
							list = null;
						}

						if (list == null) return;
						ProcessConfigData(list);

					} break;

				case "version_list":
					{
						Dictionary<string, object> dic = null;

						try
						{
							dic = Common.Util.JSONDeserialize(strJSONData) as Dictionary<string, object>;
						}
						catch
						{
							dic = null;
						}

						if (dic == null) return;
						// The patch check runs only when every top-level entry has a non-null key
						// and value; otherwise no later step starts.
						if (ProcessVersionListData(dic))
						{
							ResourceCheckProcess();
						}

					} break;

				case "status":
					{
						Dictionary<string, object> dic = null;

						try
						{
							dic = Common.Util.JSONDeserialize(strJSONData) as Dictionary<string, object>;
						}
						catch
						{
							dic = null;
						}

						if (dic == null) return;
						// Any earlier settings object is reused; SetInfo fills it from this reply.
						if (m_cStatusPopupSettingsInfo == null)
							m_cStatusPopupSettingsInfo = new StatusPopupSettingsInfo();

						m_cStatusPopupSettingsInfo.SetInfo(ref dic);

						// Loading tips may already have been released by ClearGameEnterValues;
						// reload them so the loading screen has text.
						if (m_strLoadingTextList == null)
						{
							GetEtcTextInfo();
						}

						UIPopup_Default cPopup = null;

						if (m_cStatusPopupSettingsInfo == null)
						{
							// 에러.
							cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Error", true, string.Empty, false, true, true, "Common/popup_error", true);
							if (cPopup != null)
							{
								cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, Exit);
								cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "OK", null, null, null);
								cPopup.m_dgSetClose = Exit;
							}
							return;
						}

						if (m_tempDelegate != null)
						{
							m_tempDelegate();
							m_tempDelegate = null;
						}

					} break;

				// Expects a comma-separated list of integers; each one goes to the analytics deny
				// list. A non-integer makes int.Parse throw before Init and the delegate run.
				case "allow_webview_domain":
					{
						if (string.IsNullOrEmpty(strJSONData) == false)
						{
							string[] strValue = strJSONData.Split(',');
							if (strValue != null && strValue.Length > 0)
							{
								for (int idx = 0; idx < strValue.Length; ++idx)
								{
									GoogleAnalyticsManager.Instance.AddDenyList(int.Parse(strValue[idx]));
								}
							}
						}

						GoogleAnalyticsManager.Instance.Init();

						if (m_tempDelegate != null)
						{
							m_tempDelegate();
							m_tempDelegate = null;
						}
					} break;
			}
		}
	}

	/// <summary>
	/// Button handler for the timeout popup: clears the crash-popup flag and auto-stay counter so
	/// NetManager can retry and show a popup again later.
	/// </summary>
	public void EventStayFunction(params object[] _arglist)
	{
		NetManager.Instance.m_bIsShowNetworkCrashPopup = false;
		NetManager.Instance.m_shAutoStayCount = 0;
		NetManager.Instance.EventStay();
	}

	/// <summary>
	/// Button handler for the error popup: clears the flag and the reconnect counter, then starts a
	/// reconnection with a 5-second argument.
	/// </summary>
	public void EventRetryFunction(params object[] _arglist)
	{
		NetManager.Instance.m_bIsShowNetworkCrashPopup = false;
		NetManager.Instance.m_shAutoReconnectCount = 0;

		NetManager.Instance.StartCoroutineReconnection(5.0f);
	}

	private void getConfigInfoFromCDN()
	{
		// Seconds since the Unix epoch, added as the t parameter so the request URL changes every
		// second.
		long epochTimestamp = (long)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
		string strURL		= string.Format("{0}&code=config&t={1}", m_strCDN_UrlPath, epochTimestamp);
		
		NetManager.Instance.addDownloadFile(strURL, "config", recvFucntion, ShowFileDownloadErrorPopup, ShowFileDownloadTimeOutPopup);
		// Error and timeout replies go to the two popup handlers below; a successful reply goes to
		// recvFucntion under the "config" key.
		NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
	}

	/// <summary>
	/// Builds its URL from region and build folder only, without the language and platform parts of
	/// m_strCDN_UrlPath, for example "cdn/Live&amp;code=allow_webview_domain&amp;t=...".
	/// </summary>
	private void getGALogDenyListFromCDN()
	{
		string strMarket = string.Empty;
		if (SDKManager.getInstance.getCountryCode().ToLower() == "jp")
		{
			strMarket = "cdn_global";
		}
		else
		{
			strMarket = "cdn";
		}

		long epochTimestamp = (long)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
		string strURL = string.Format("{0}/{1}&code=allow_webview_domain&t={2}", strMarket, GetBuildVersionString(), epochTimestamp);

		NetManager.Instance.addDownloadFile(strURL, "allow_webview_domain", recvFucntion, ShowFileDownloadErrorPopup, ShowFileDownloadTimeOutPopup);
		NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
	}

	/// <summary>
	/// Applies each config entry in turn and stops after the first one whose update status is not
	/// UPDATE_ESSENTIAL. Later entries therefore override earlier ones only while those earlier
	/// ones were essential. With an empty list, the values left by ConfigInfo.Init are used.
	/// </summary>
	private void ProcessConfigData( List<object> list)
	{
		if (m_cConfigInfo == null)
			m_cConfigInfo = new ConfigInfo();
		m_cConfigInfo.Init();

		foreach (object item in list)
		{
			Dictionary<string, object> dic = item as Dictionary<string, object>;
			if (dic == null) continue;

			m_cConfigInfo.SetInfo(ref dic);

			if (m_cConfigInfo.m_eUpdateStatus != ConfigInfo.eUpdateStatus.UPDATE_ESSENTIAL)
			{
				break;
			}
		}

		Settings.GAME_SERVER_URL			= m_cConfigInfo.m_strServiceURL;
		SDKManager.getInstance.m_bEnableCoupon	= m_cConfigInfo.m_bEnableCoupon;
		// An empty zone falls back to "LIVE"; any zone other than LIVE turns on the development
		// chat setting.
		SDKManager.getInstance.SDK_ZONE			= (!string.IsNullOrEmpty(m_cConfigInfo.m_strSDKZone))?(m_cConfigInfo.m_strSDKZone):("LIVE");
		Settings.USE_CHATTING_DEV	= (SDKManager.getInstance.SDK_ZONE == "LIVE")?false:true;

		// The SDK zone is switched only when it differs from the one NMConfiguration already
		// reports.
		if (SDKManager.getInstance.SDK_ZONE != NMConfiguration.GetZone())
		{
			SDKManager.getInstance.setZone(SDKManager.getInstance.SDK_ZONE);
		}

		SingletonTemplate<IAPInstance>.Instance.SetZone(SDKManager.getInstance.SDK_ZONE);
		Settings.USE_FENRETO_API_USE_DEV	= SDKManager.getInstance.SDK_ZONE.Contains("VERIFY");

		NMConfiguration.SetUseLog(Settings.SHOW_REPORT);
		SDKManager.getInstance.createSession();

		// Local Push 처리
		ManagerBase<LocalPushManager>.getInstance().CancelLocalPush();

		//////////////////////////////////////////////////////////////////
		// check
		if (m_cConfigInfo.m_eUpdateStatus != ConfigInfo.eUpdateStatus.UPDATE_OFF)
		{
			m_bIsRecommendUpdatePass = false;
			
			// 리소스 다운로드
			StatusLoad();
			return;
		}

		if (m_cConfigInfo.m_eServerStatus == ConfigInfo.eServerStatus.STATUS_MAINTENANCE)
		{
			// 리소스 다운로드
			StatusLoad();
			return;
		}

		// 일부 통화에 대해서만 Stop 시킬수 있도록 한다.
		if (m_cConfigInfo.m_bGALogEnable)
		{
			// Random.Range with int bounds returns 1 to 100, so a frequency of 30 keeps logging on
			// for about 30 percent of sessions; a frequency of 0 always turns it off.
			m_cConfigInfo.m_bGALogEnable = (UnityEngine.Random.Range(1, 101) <= m_cConfigInfo.m_uiGALogFrequency);
			SingletonTemplate<GoogleAnalyticsManager>.Instance.SetLogEnable(m_cConfigInfo.m_bGALogEnable);

			if (m_cConfigInfo.m_bGALogEnable)
			{
				// GA 로그 차단 목록을 가져온다.
				getGALogDenyListFromCDN();
				// The delegate is left pending; the deny-list reply, or its failure handler, fires
				// it.
				return;
			}
		}

		if (m_tempDelegate != null)
		{
			m_tempDelegate();
			m_tempDelegate = null;
		}
	}

	/// <summary>
	/// [업데이트 시! 무조건! 무조건! 추가]
	/// 리소스 다운로드를 시작한다.
	/// </summary>
	public bool StartCDNDownload(bool _bDoGetVersionListData = true)
	{
		if (m_bStartIntroScene)
			return false;

		// 인트로 사운드로 바꾸기
		sAudioManager.getInstance().BGMPlay(COMMON_CONSTANT.INTRO_BGM, true, true);
		
		getVersionListDataFromCDN();
		return true;
	}

	private void getVersionListDataFromCDN()
	{
		long epochTimestamp = (long)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
		// Dots in the build version become underscores in the path, so "1.2.3" becomes "1_2_3".
		string strURL = string.Format("{0}&AfterCDN/{1}/data/releaseNotes.html&t={2}", m_strCDN_UrlPath, NativeUtils.GetBuildVersion().Replace('.', '_'), epochTimestamp);

		NetManager.Instance.addDownloadFile(strURL, "version_list", recvFucntion, ShowFileDownloadErrorPopup, ShowFileDownloadTimeOutPopup);
		NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
	}

	/// <summary>
	/// Fills the data-file and bundle tables from the version list. It returns false on the first
	/// entry with a null value or empty key, and entries already added stay in the tables. Keys
	/// other than the two known ones are ignored.
	/// </summary>
	private bool ProcessVersionListData(Dictionary<string, object> _dicList)
	{
		if (_dicList == null)
			return false;

		string strKey = string.Empty;

		foreach (var item in _dicList)
		{
			strKey = string.Empty;
			if (item.Key == null)									return false;
			strKey = item.Key;
			if (item.Value == null)									return false;
			if (strKey == null || strKey.Length <= 0)				return false;

			switch (item.Key)
			{
				case CONSTANT_NAME.DATA_INFO:
					{
						List<object> infoList = item.Value as List<object>;
						if (infoList == null) break;

						Dictionary<string, object> oneItemDic	= new Dictionary<string, object>();
						DataFileInfo oneInfo					= new DataFileInfo();

						foreach (var oneitem in infoList)
						{
							oneItemDic = oneitem as Dictionary<string, object>;
							if (oneItemDic == null) continue;

							oneInfo = new DataFileInfo();
							if (oneInfo.Set(ref oneItemDic) == false) continue;

							// When a file name repeats, the first entry is kept.
							if (!m_dicDataFile_List.ContainsKey(oneInfo.m_strFilename))
								m_dicDataFile_List.Add(oneInfo.m_strFilename, oneInfo);
						}
					} break;

				case CONSTANT_NAME.BUNDLE_INFO:
					{
						List<object> infoList = item.Value as List<object>;
						if (infoList == null) break;

						Dictionary<string, object> oneItemDic = new Dictionary<string, object>();
						AssetBundleRef oneInfo = new AssetBundleRef();

						foreach (var oneitem in infoList)
						{
							oneItemDic = oneitem as Dictionary<string, object>;
							if (oneItemDic == null) continue;

							oneInfo = new AssetBundleRef();
							if (oneInfo.Set(ref oneItemDic) == false) continue;

							// 등록
							m_strAssetBundleNameList.Add(oneInfo.m_strFilename);

							if (!m_dicAssetBundleList.ContainsKey(oneInfo.m_strFilename))
								m_dicAssetBundleList.Add(oneInfo.m_strFilename, oneInfo);
						}
					} break;
			}
		}

		return true;
	}

	/// <summary>
	/// Loads the local common-language JSON at most once, until the list is reset to null.
	/// "StringList.Loading" becomes the loading-tip list; every other key is stored as a string in
	/// StringsManager slot 0.
	/// </summary>
	private void GetEtcTextInfo()
	{
		if (m_strLoadingTextList != null) return;

		string strPath = string.Format("localize/localize_common_{0}", Settings.CLIENT_LANGUAGE);
		TextAsset txtAsset = Resources.Load<TextAsset>(strPath);

		if (txtAsset != null)
		{
			string strJSON = txtAsset.text.Trim();
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic = Common.Util.JSONDeserialize(strJSON) as Dictionary<string, object>;
			if (dic == null) return;

			if (m_strLoadingTextList != null) m_strLoadingTextList.Clear();
			else m_strLoadingTextList = new List<string>();

			string strKey = string.Empty;
			foreach (var item in dic)
			{
				if (item.Key == null) continue;
				strKey = item.Key;
				if (strKey == null || strKey.Length <= 0) continue;

				switch (item.Key)
				{
					case "StringList.Loading":   // "로딩 팁"
						{
							object objStringList	= item.Value;
							m_strLoadingTextList	= PacketStructures.getObjectStringList(ref objStringList);
						} break;

					default:
						{
							MultiTypeBaseListManager<StringsManager>.getInstance().setValue(0, item.Key.ToString(), item.Value.ToString());
						} break;
				}
			}
		}
	}

	// 리소스 버전을 확인한다.
	private void ResourceCheckProcess()
	{
		// Starts the patch scan as a coroutine so it can wait for Unity's cache to be ready.
		Coroutine cCoroutine = StartCoroutine(MakePatchList());
	}

	/// <summary>
	/// Queues every bundle and data file whose local CRC differs from the version list, and adds up
	/// their sizes. An empty local path counts as an error: the scan stops, no popup or scene
	/// change follows, and the loading indicator still closes. Only bundle mismatches set
	/// bIsNeedPatch.
	/// </summary>
	IEnumerator MakePatchList()
	{
		SingletonTemplate<LoadingInstance>.Instance.StartLoading("LocalPatch");
		while (Caching.ready == false) yield return null;

		m_dicDownloadList.Clear();
		m_dicDownloadCompletedList.Clear();

		bool bIsNeedPatch = false;
		bool bIsError = false;

		string strFilePath	= string.Empty;
		uint unCrcFile		= 0;

		// Bundle
		m_lDownloadFileSize = 0;

		foreach ( var item in m_dicAssetBundleList )
		{
			if( Common.Util.IsLocalizationFile(item.Key) ) 
			{
				// localize.data 와 같은 파일은 설정된 언어코드에 맞게끔 CDN 주소가
				// 바뀌어야 하는 경우가 생겨서 이를 처리하기 위함 )
				strFilePath = Common.Util.getDownloadDataPath( string.Format( "localize/{0}/{1}", Settings.CLIENT_LANGUAGE, item.Key ), null );
			}
			else
			{
				strFilePath = Common.Util.getDownloadDataPath(item.Key, null);
			}

			if (string.IsNullOrEmpty(strFilePath))
			{
				bIsError = true;
				break;
			}

			unCrcFile = Common.Util.GetFileCRC(strFilePath);
			if (item.Value.m_unCrc_File == unCrcFile)
				continue;

			Debug.Log("AssetBundle Not Found: " + item.Key);

			if (!m_dicDownloadList.ContainsKey(item.Key))
				m_dicDownloadList.Add(item.Key, true);

			bIsNeedPatch = true;
			m_lDownloadFileSize += (long)item.Value.m_unFileSize;
		}

		// DataFile
		foreach (var item in m_dicDataFile_List)
		{
			strFilePath = Common.Util.getDownloadDataPath(item.Key, null);
			if (string.IsNullOrEmpty(strFilePath))
			{
				bIsError = true;
				break;
			}

			unCrcFile = Common.Util.GetFileCRC(strFilePath);
			if (unCrcFile == item.Value.m_unCrc_File)
				continue;

			Debug.Log("Data File Not Found: " + item.Key + " , " + unCrcFile + " != " + item.Value.m_unCrc_File);

			if (!m_dicDownloadList.ContainsKey(item.Key))
				m_dicDownloadList.Add(item.Key, false);

			m_lDownloadFileSize += (long)item.Value.m_unFileSize;
		}

		if (bIsError == false)
		{
			Debug.Log("AssetBundle List Count" + m_dicDownloadList.Count.ToString());
			if (m_dicDownloadList.Count > 0)
			{
				// Looks for an active LoginPopup first, then falls back to the first LoginPopup
				// under AttachPanel, including inactive ones because GetComponentsInChildren is
				// called with true.
				LoginPopup cLoginPopup = UnityEngine.Object.FindObjectOfType<LoginPopup>() as LoginPopup;
				if( cLoginPopup != null)
				{
					cLoginPopup.OpenRecommendWifi(this, bIsNeedPatch);
				}
            	else
            	{
					GameObject cAttachPanel = (GameObject)GameObject.Find("AttachPanel");

					if( cAttachPanel != null )
					{
						LoginPopup[] cPopup = cAttachPanel.GetComponentsInChildren<LoginPopup>( true );

						if (cPopup != null && cPopup.Length > 0)
						{
							if (cPopup[0] != null)
							{
								cPopup[0].OpenRecommendWifi(this, bIsNeedPatch);
							}
							else
							{
								Debug.Log("Not Found Popup");
							}
						}
					}
            	}
			}
			else
			{
				// Nothing to download, so startup continues straight to login.
				SceneChange_Login();
			}
		}

		SingletonTemplate<LoadingInstance>.Instance.EndLoading("LocalPatch");
	}

	/// <summary>
	/// Returns null when the shared table is null or has no entry for the name.
	/// </summary>
	public DataFileInfo GetDataFileInfo(string key)
	{
		if (m_dicDataFile_List == null) return null;
		if (!m_dicDataFile_List.ContainsKey(key))
			return null;

		return m_dicDataFile_List[key];
	}

	public void LoginPopupWIFI_Download(bool _bUpdateAB_Info)
	{
		Coroutine cCoroutine = StartCoroutine(CleanCacheAndDownLoadData(_bUpdateAB_Info));
	}

	/// <summary>
	/// When the flag is true, Unity's whole asset-bundle cache is cleared before downloading. The
	/// counters are reset, and DownloadData runs over the current m_dicDownloadList.
	/// </summary>
	IEnumerator CleanCacheAndDownLoadData(bool _bUpdateAB_Info)
	{
		Debug.Log("LoginPopupWIFI_Download::_bUpdateAB_Info=" + _bUpdateAB_Info.ToString());
		if (_bUpdateAB_Info)
		{
			while (Caching.ready == false) yield return null;

			bool bResult = Caching.CleanCache();
			Debug.Log("Caching::CleanCache Done. DownloadStart!!");
		}

		m_nTotalDownCount	= m_dicDownloadList.Count;
		m_nNowDownCount		= 0;
		m_bDownloadStart	= true;
		m_nAutoRetryCount	= 0;
		Coroutine cCoroutine = StartCoroutine(DownloadData());
	}

	private void SceneChange_Login()
	{
		// Without a started download, the login scene begins loading bundles; during a download,
		// or in the intro scene (no LoginScript), the download scene is skipped instead.
		LoginScript cLoginScript = UnityEngine.Object.FindObjectOfType<LoginScript>() as LoginScript;
		if (!m_bDownloadStart && cLoginScript != null)
		{
			Debug.Log("!m_bDownloadStart : IntroScene -----> LoginScene");

			if (cLoginScript != null)
			{
				Coroutine cCoroutine = StartCoroutine(cLoginScript.StartBundleLoading());
			}
		}
		else
		{
			// 다운로드 진행중에 씬 전환.
			CDNDownloadScript cDownloadScript = UnityEngine.Object.FindObjectOfType<CDNDownloadScript>() as CDNDownloadScript;
			if (cDownloadScript != null)
			{
				cDownloadScript.skipScene();
			}
		}

		// Set on both branches.
		m_bFromIntroScene = true;
	}

	public void CallLoadingData()
	{
		StartCoroutine(LoadingData());
	}

	/// <summary>
	/// Needs m_cConfigInfo to be set already, which ProcessConfigData does before calling this; an
	/// empty path only logs an error and the delegate never fires.
	/// </summary>
	public void StatusLoad()
	{
		if (m_cConfigInfo.m_strStatusPopupPath != null && m_cConfigInfo.m_strStatusPopupPath.Length > 0)
		{
			GetStatusInfoData(m_cConfigInfo.m_strStatusPopupPath);
		}
		else
		{
			Debug.LogError("PopupDefine.JSON 경로가 잘못됨");
		}
	}

	public void GetStatusInfoData(string _strFilePath)
	{
		// Cleared so the status branch of recvFucntion builds fresh settings from the new reply.
		m_cStatusPopupSettingsInfo = null;

		long epochTimestamp = (long)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
		_strFilePath = string.Format("{0}&t={1}", _strFilePath, epochTimestamp);

		NetManager.Instance.addDownloadFile(_strFilePath, "status", recvFucntion, ShowFileDownloadErrorPopup, ShowFileDownloadTimeOutPopup);
		NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
	}

	/// <summary>
	/// Clears the polling flag before handling an error or timeout, so the timeout handler runs
	/// once per failure rather than on every fixed step.
	/// </summary>
	void FixedUpdate()
	{
		if (m_bCDN_ProgressStart)
		{
			if (m_cCDN_Progress != null && m_remoteFile != null)
			{
				if (m_remoteFile.hasError || m_remoteFile.hasTimeOut)
				{
					m_bCDN_ProgressStart = false;
					ResFileDownloadTimeOutProcess();
					return;
				}

				m_cCDN_Progress.SetNowProgress(m_remoteFile.progress);
			}
		}
	}

	#region [Popup Methoid]
	/// <summary>
	/// An index past the end wraps around: with 5 tips, index 7 shows tip 2. Nothing is shown when
	/// no tips could be loaded.
	/// </summary>
	public void ShowLoadingText(int _nIndex = 0)
	{
		if (m_strLoadingTextList == null)
		{
			GetEtcTextInfo();
		}

		if (m_strLoadingTextList == null || m_strLoadingTextList.Count <= 0)
		{
			return;
		}

		if (m_strLoadingTextList.Count <= _nIndex)
			_nIndex %= m_strLoadingTextList.Count;

		SingletonTemplate<LoadingInstance>.Instance.m_cLoading.ShowLoadingText(m_strLoadingTextList[_nIndex]);
	}

	/// <summary>
	/// Does nothing when there is nothing to download or no popup. Otherwise it remembers the popup
	/// for OnDownload and shows the confirm text with the cancel button hidden.
	/// </summary>
	public void ShowResourceDownloadPopup(LoginPopup _cPopup)
	{
		if (m_dicDownloadList.Count > 0)
		{
			if (_cPopup != null)
			{
				m_cLoginPopup = _cPopup;

				string strText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Intro_Resource_Download_Mutiple");

				m_cLoginPopup.gameObject.SetActive(true);

				_cPopup.Show_WifiText(false, strText, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Confirm"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("CANCEL"), OnDownload, OnCancel);
				_cPopup.ShowCancelBtn(false);
			}
		}
	}

	/// <summary>
	/// Sets the crash-popup flag before opening so other error handlers stay quiet. The CRC and
	/// memory cases offer a restart, the script mismatch case exits, and an unknown type resets the
	/// flag without a popup.
	/// </summary>
	public void ShowCrashPopup(eCrashType _eType)
	{
		NetManager.Instance.m_bIsShowNetworkCrashPopup = true;
		switch (_eType)
		{
			case eCrashType.eCrashType_MissMach_Script_Bundle:
				{
					UIPopup_Default cCrashPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, string.Empty, true, string.Empty, true, true, false, "Common/popup_system", true);
					Debug.Log("UIPopup_Default Created with Create");

					if (cCrashPopup != null)
					{
						cCrashPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, Exit);
						cCrashPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "OK", null, null, null);
					}

					// 로딩씬 강제로 끄기
					SingletonTemplate<LoadingInstance>.Instance.AllEndLoading(false);
				} break;

			case eCrashType.eCrashType_Crc_Missing:
				{
					string strText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Bundle_Download_Crash");

					Debug.Log("UI_Manager.Instance.GetOpenDefaultPopup");
					UIPopup_Default cCrashPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Crc_Missing", true, strText, false, true, true, "Common/popup_error", true);

					if (cCrashPopup != null)
					{
						cCrashPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventRestart);
						cCrashPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "RESTART", null, null, null);
					}

					// 로딩씬 강제로 끄기
					SingletonTemplate<LoadingInstance>.Instance.AllEndLoading(false);
				} break;

			case eCrashType.eCrashType_NotEnough_CachingMemory:
				{
					string strText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Bundle_Download_Crash");

					UIPopup_Default cCrashPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Notenought memory caching", true, strText, false, true, true, "Common/popup_error", true);

					if (cCrashPopup != null)
					{
						cCrashPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventRestart);
						cCrashPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "RESTART", null, null, null);
					}

					// 로딩씬 강제로 끄기
					SingletonTemplate<LoadingInstance>.Instance.AllEndLoading(false);
				} break;

			default:
				NetManager.Instance.m_bIsShowNetworkCrashPopup = false;
				return;
		}
	}

	/// <summary>
	/// A failed deny-list download is passed over so startup goes on; any other failure shows a
	/// retry popup and marks NetManager as disconnected.
	/// </summary>
	private void ShowFileDownloadErrorPopup(string _strErrCode)
	{
		if (NetManager.Instance.IsRequestPacket("allow_webview_domain"))
		{
			FailDownloadGALogDenyList();
		}
		else
		{
			NetManager.Instance.m_bIsShowNetworkCrashPopup = true;
			UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NetworkError!!", true, CDN_Constant.DATA_DOWN_ERROR_TEXT, true, true, true, "Common/popup_nonetwork", true);
			if (cPopup != null)
			{
				cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "TRY AGAIN", null, null, null);
				cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventRetryFunction);
			}

			NetManager.Instance.m_bIsConnected = false;
		}
	}

	/// <summary>
	/// Same as the error handler, except the popup button keeps the current request through
	/// EventStayFunction instead of reconnecting.
	/// </summary>
	private void ShowFileDownloadTimeOutPopup()
	{
		if (NetManager.Instance.IsRequestPacket("allow_webview_domain"))
		{
			FailDownloadGALogDenyList();
		}
		else
		{
			NetManager.Instance.m_bIsShowNetworkCrashPopup = true;
			UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NetworkError!!", true, CDN_Constant.DATA_DOWN_ERROR_TEXT, true, true, true, "Common/popup_nonetwork", true);
			if (cPopup != null)
			{
				cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "TRY AGAIN", null, null, null);
				cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventStayFunction);
			}

			NetManager.Instance.m_bIsConnected = false;
		}
	}

	private void FailDownloadGALogDenyList()
	{
		// 로그 차단 목록 다운로드 실패시에는 로그를 보지 못해도 그냥 넘어가는 것으로..
		// 아이폰 패치 관련해서 여러가지 오류 코드가 발견됨..
		GoogleAnalyticsManager.Instance.Init();

		bool bResult = NetManager.Instance.reset();

		if (m_tempDelegate != null)
		{
			m_tempDelegate();
			m_tempDelegate = null;
		}
	}

	/// <summary>
	/// 리소스 다운로드 타임아웃에 대한 예외처리
	/// </summary>
	private void ResFileDownloadTimeOutProcess()
	{
		if (NetManager.Instance.m_bIsShowNetworkCrashPopup)
		{
			return;
		}

		if (m_nAutoRetryCount >= 3)
		{
			NetManager.Instance.m_bIsShowNetworkCrashPopup = true;
			UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);

			UIPopup_Local cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
			if (cPopup)
			{
				cPopup.m_strSoundKey = "Button_Popup_Reconnection";
			}

			UIPopup_Default cIPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, string.Empty, true, string.Empty, true, true, false, "Common/popup_system", true);
			// Uses cIPopup without a null check, unlike the other popups here.
			cIPopup.SetPopupInfos<IServerTimeOut>(IServerTimeOut.eServerTimeOutType.ESTT_ERROR_CDN_RES_FILE_RECONNECTION);
			m_nAutoRetryCount = 0;
		}
		else
		{
			ReConnectResFileDownload();
		}
	}

	/// <summary>
	/// After a 2-second wait, drops files already completed from the download list, so DownloadData
	/// fetches only the remaining ones, and then counts the retry.
	/// </summary>
	IEnumerator ReConnectResFileDownloadRequest()
	{
		yield return new WaitForSeconds(2.0f);

		Dictionary<string, bool>.Enumerator it_Completed = m_dicDownloadCompletedList.GetEnumerator();
		while (it_Completed.MoveNext())
		{
			if (m_dicDownloadList.ContainsKey(it_Completed.Current.Key))
			{
				m_dicDownloadList.Remove(it_Completed.Current.Key);
				Debug.Log("Removed Resource At CompleteDic: " + it_Completed.Current.Key);
			}
			else
			{
				Debug.Log("RecomDic Not Found Resource CompleteDic: " + it_Completed.Current.Key);
			}
		}

		m_bDownloadStart = true;
		Coroutine cCoroutine = StartCoroutine(DownloadData());

		m_nAutoRetryCount++;
	}

	public void ReConnectResFileDownload()
	{
		Coroutine cCoroutine = StartCoroutine(ReConnectResFileDownloadRequest());
	}

	/// <summary>
	/// Unloads every loaded bundle with all its objects and clears each reference before the game
	/// restarts.
	/// </summary>
	private void EventRestart(params object[] _arglist)
	{
		NetManager.Instance.m_bIsShowNetworkCrashPopup = false;

		// 에셋번들 Size가 늘어나는게 문제가 있었다.
		Dictionary<string, AssetBundleRef>.Enumerator it = m_dicAssetBundleList.GetEnumerator();
		while (it.MoveNext())
		{
			if (it.Current.Value.m_cAssetBundle == null)
			{
				continue;
			}

			it.Current.Value.m_cAssetBundle.Unload(true);
			it.Current.Value.m_cAssetBundle = null;
		}

		SingletonTemplate<SceneManager>.Instance.RestartGame();
	}

	/// <summary>
	/// Expects a bool at index 0 and passes it on as the cache-clearing flag of
	/// LoginPopupWIFI_Download. A storage size of 0 or less skips the space check. If the
	/// low-storage popup cannot be opened, the download goes ahead anyway.
	/// </summary>
	private void OnDownload(params object[] _argList)
	{
		if (_argList == null)
			return;

		if (_argList[0] == null)
			return;

		long lStorageSize = NativeUtils.getAvailableStorageSize();
		if (lStorageSize > 0 && lStorageSize < m_lDownloadFileSize)
		{
			Debug.Log("Not Enough Device Storage Size!!" + m_lDownloadFileSize + " >= " + NativeUtils.getAvailableStorageSize());
			NetManager.Instance.m_bIsShowNetworkCrashPopup = true;

			UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "GS_POPUP_003", true, string.Empty, true, true, false, "Common/popup_system", true);
			if (cPopup != null)
			{
				cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "RESTART", null, null, null);
				cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventRestart);
				cPopup.m_dgSetClose = EventRestart;
				return;
			}
		}

		if (m_cLoginPopup != null)
		{
			m_cLoginPopup.m_gObjUI.SetActive(false);
		}

		// CopyRight Text 끄기
		LoginScript cLoginScript = UnityEngine.Object.FindObjectOfType<LoginScript>() as LoginScript;
		if (cLoginScript != null)
		{
			cLoginScript.SetCopyRightAndVersion(false);
		}

		GameObject cAttachPanel = (GameObject)GameObject.Find("AttachPanel");
		if (cAttachPanel != null)
		{
			UnityEngine.Object kObj = Resources.Load("popup_ui3");

			GameObject kPopupObj = kObj as GameObject;

			if (kPopupObj != null)
			{
				// Setting transform.parent keeps the world transform, so the prefab's local
				// position, rotation and scale are saved before and restored after reparenting.
				GameObject kInstanceObj = (GameObject)UnityEngine.Object.Instantiate(kPopupObj) as GameObject;
				if (kInstanceObj != null)
				{
					// DepthSetting 때문에 따로 구현
					kInstanceObj.tag = "ui3";

					Vector3 kPos = kInstanceObj.transform.localPosition;
					Quaternion kRot = kInstanceObj.transform.localRotation;
					Vector3 kScale = kInstanceObj.transform.localScale;

					if (cAttachPanel != null)
					{
						kInstanceObj.transform.parent = cAttachPanel.transform;
					}

					kInstanceObj.transform.localPosition = kPos;
					kInstanceObj.transform.localRotation = kRot;
					kInstanceObj.transform.localScale = kScale;
				}
			}
		}

		bool bWiFiCheck = (bool)_argList[0];

		LoginPopupWIFI_Download(bWiFiCheck);

		// Google Analytics 리소스 다운로드 클릭 로그 추가
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("_gaLogEvent_PopupResourceDownload_Ingame"
																	, "_gaLogEvent_PopupResourceInGameDownload"
																	, NativeUtils.getDownloadPath(null)
																	, 1
																	, false);
	}

	private void OnCancel(params object[] _argList)
	{
		Common.Util.KillApplication();
	}

	private void OnMoveToUpdate( params object[] _argList )
	{
		Debug.Log("OnMoveToUpdate!!");

		if (m_cNotiPopup != null)
		{
			m_cNotiPopup.ClosePopup();
		}
	}

	/// <summary>
	/// Marks the recommended update as passed and goes on to the version-list request, which leads
	/// to the patch check.
	/// </summary>
	private void OnSkipUpdate( params object[] _argList )
	{
		Debug.Log("OnSkipUpdate!!");

		if (m_cNotiPopup != null)
		{
			m_cNotiPopup.ClosePopup();
		}

		m_bIsRecommendUpdatePass = true;

		// 리소스 다운로드
		getVersionListDataFromCDN();
	}

	private void OnServerCheck( params object[] _argList )
	{
		Debug.Log("OnServerCheck!!");
		Application.Quit();
	}

	private void Exit(params object[] _arglist)
	{
		Common.Util.KillApplication();
	}

#endregion

	/// <summary>
	/// Returns null for a key out of range, a key whose index has no name yet, or a name that has
	/// no entry; an entry whose bundle is not loaded also gives null.
	/// </summary>
	public AssetBundle getAssetBundle(eASSETBUNDLE_KEY _eKeyType)
	{
		string strKeyValue = getAssetBundleKey(_eKeyType);
		if (strKeyValue == null || strKeyValue.Length <= 0)
			return null;
		
		if (m_dicAssetBundleList.ContainsKey(strKeyValue))
		{
			return m_dicAssetBundleList[strKeyValue].m_cAssetBundle;
		}

		return null;
	}

	/// <summary>
	/// Maps a key to the bundle name at the same index. For example, E_AB_FONT (7) gives the eighth
	/// name the version list registered, and is null if fewer than eight were registered.
	/// </summary>
	private string getAssetBundleKey( eASSETBUNDLE_KEY _eKeyType )
	{
		if ((int)_eKeyType < 0 || (int)_eKeyType >= (int)eASSETBUNDLE_KEY.E_AB_MAX)
			return null;


		if (m_strAssetBundleNameList == null)
			return null;

		if (m_strAssetBundleNameList.Count <= (int)_eKeyType)
			return null;

		return m_strAssetBundleNameList[(int)_eKeyType];
	}

	/// <summary>
	/// Unloads each loaded bundle with all its objects, but leaves the references set; Init and
	/// OnDestroy clear the dictionary right after.
	/// </summary>
	public void UnLoadAll()
	{
		Dictionary<string, AssetBundleRef>.Enumerator it = m_dicAssetBundleList.GetEnumerator();
		while (it.MoveNext())
		{
			if (it.Current.Value.m_cAssetBundle == null)
			{
				continue;
			}

			it.Current.Value.m_cAssetBundle.Unload(true);
		}
	}

	/// <summary>
	/// By default only the bundle itself is released and assets already loaded from it stay. The
	/// reference is cleared so getAssetBundle then returns null.
	/// </summary>
	public void Unload(eASSETBUNDLE_KEY _eType, bool allObjects = false)
	{
		string strKeyValue = getAssetBundleKey(_eType);
		if (strKeyValue == null || strKeyValue.Length <= 0)
			return;
				
		AssetBundleRef			ref_bundle;
		if (m_dicAssetBundleList.TryGetValue(strKeyValue, out ref_bundle))
		{
			if (ref_bundle == null || ref_bundle.m_cAssetBundle == null)
				return;

			ref_bundle.m_cAssetBundle.Unload(allObjects);
			ref_bundle.m_cAssetBundle = null;
		}
	}

	/// <summary>
	/// Sets the download list and loading tips to null instead of emptying them; Init builds them
	/// again and GetEtcTextInfo reloads the tips.
	/// </summary>
	public void ClearGameEnterValues()
	{
		if (m_dicDownloadList != null)
		{
			m_dicDownloadList.Clear();
			m_dicDownloadList = null;
		}

		if (m_strLoadingTextList != null)
		{
			m_strLoadingTextList.Clear();
			m_strLoadingTextList = null;
		}
	}

	/// <summary>
	/// Folder name under the CDN path for each build type; NONE, CONFIRM and any other value use
	/// "Test".
	/// </summary>
	public static string GetBuildVersionString()
	{
		switch (Settings.BUILD_VER_TYPE)
		{
			case eBUILD_VER_TYPE.EB_VER_LIVE: return "Live";
			case eBUILD_VER_TYPE.EB_VER_QA_DEV: return "Test";
			case eBUILD_VER_TYPE.EB_VER_QA_NEO: return "Test_Neo";
			case eBUILD_VER_TYPE.EB_VER_QA_FENRETO: return "Test_Fenreto";
			case eBUILD_VER_TYPE.EB_VER_QA_CORP: return "Test_Corp";
			case eBUILD_VER_TYPE.EB_VER_QA_LOCALIZING: return "Localize";
		}

		return "Test";
	}

	/// <summary>
	/// 몇가지 Static 데이터들 Clear !!
	/// </summary>
	public void ClearAllData()
	{
		InvenItemManager.getInstance().clearValues();
		InvenHeroManager.getInstance().clearValues();
		ItemManager.getInstance().clearValues();
		SkillManager.getInstance().clearValues();
		ChatManager.Instance.Init(new object[0]);
		StringsManager.getInstance().clearValues();
		ResourceManager.getInstance().clearValues();
		HeroManager.getInstance().clearValues();
		MonsterManager.getInstance().clearValues();
		StageManager.getInstance().clearValues();
		RewardManager.getInstance().clearValues();
		ExpManager.getInstance().clearValues();
		StatusManager.getInstance().clearValues();
		CraftManager.getInstance().clearValues();
		AchievementManager.getInstance().clearValues();
		ShopDataManager.getInstance().clearValues();
		AIPatternManager.getInstance().clearValues();
		CostManager.getInstance().clearValues();
		GuildManager.getInstance().clearValues();
		BanNameManager.getInstance().clearValues();
		EventBuffManager.getInstance().clearValues();
		LoadingTipManager.getInstance().clearValues();
		RewardManager.getInstance().clearValues();
		MainRobbyUnlockManager.getInstance().clearValues();
		WeekRaidManager.getInstance().clearValues();
		JewelSlotManager.getInstance().clearValues();
		ItemGainInfoManager.getInstance().clearValues();
		StageDialogManager.getInstance().clearValues();
		GachaInfoManager.getInstance().clearValues();
		ArenaRewardDataManager.getInstance().clearValues();
		InviteRewardDataManager.getInstance().clearValues();
		AdviceManager.getInstance().clearValues();
		SkuDummyListManager.getInstance().clearValues();
		UIPost.clearValues();

		ClearGameEnterValues();
		System.GC.Collect();
	}

	/// <summary>
	/// A null bundle dictionary means teardown already ran, so it returns early. Otherwise it
	/// unloads the bundles before releasing the tables, and it releases the static data-file table
	/// that Init builds again later.
	/// </summary>
	void OnDestroy()
	{
		if (m_dicAssetBundleList == null)
			return;

		UnLoadAll();
		m_dicAssetBundleList.Clear();
		ClearGameEnterValues();

		if (m_cConfigInfo != null)
		{
			m_cConfigInfo.Init();
			m_cConfigInfo = null;
		}

		Common.Util.Del<string, DataFileInfo>(ref m_dicDataFile_List);
		Common.Util.Del<string, AssetBundleRef>(ref m_dicAssetBundleList);
		Common.Util.Del<UIPopupBase>(ref m_cNotiPopup);

		m_dicDownloadList			= null;
		m_dicDownloadCompletedList	= null;

		Common.Util.Del<RemoteFile>(ref m_remoteFile);
		Common.Util.Del<WWW>(ref m_wwwProgress);

		m_strLoadingTextList		= null;

		Common.Util.Del<CDN_Progress>(ref m_cCDN_Progress);
		Common.Util.Del<StatusPopupSettingsInfo>(ref m_cStatusPopupSettingsInfo);
	}
}
