/*
 * Drives the login scene: Start sets up the title art and network and shows the terms-of-service
 * view. That view's callback starts a chain of SDK delegates (server check, sign-in, storage
 * permission on Android 23 and up, auto-login) that ends in the account info UI. Data loading runs
 * separately from StartDownLoad: CONFIRM builds go to StartBundleLoading, which starts
 * AfterBundleLoadingFunction. That coroutine waits for AssetBundleManager, opens the SQLite
 * database, then starts DownLoadData to queue the XML files for parsing. m_bDoLoading and
 * m_nProgressValue are shared with Update, which forwards progress to the loading screen while the
 * flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Common;

public class LoginScript : MonoBehaviour {

	/// <summary>
	/// Inspector default; Awake overwrites it with Settings.BUILD_VER_TYPE when the scene was not
	/// reached from the intro scene. The loading paths below read Settings.BUILD_VER_TYPE, not this
	/// field.
	/// </summary>
	public AssetBundleManager.eBUILD_VER_TYPE m_eBUILD_VER_TYPE = AssetBundleManager.eBUILD_VER_TYPE.EB_VER_QA_DEV;
	/// <summary>
	/// Copied into Settings.USE_DIALOG_IN_GAME by StartBundleLoading, together with the coupon flag
	/// below.
	/// </summary>
	public bool m_bUseDialogInGame = false;
    public bool m_bUseCouponFunction = false;
	/// <summary>
	/// Passed as the first argument of ParseList in DownLoadData.
	/// </summary>
	private readonly bool IS_DECRYPTOR = true;		//XML파일 암호화 복호화 true로 강제 적용

	public bool FORCE_PERFORM_MEET = false;

	/// <summary>
	/// DownLoadData walks this array by position. Its first 19 slots go to the strings parser and
	/// the last seven to the resource parser, so the order and the count of 26 must stay in step
	/// with the AddXMLParser calls there.
	/// </summary>
	private readonly string[] STR_DOWNLOAD_FILENAME_XML = {
		"Strings.xml",
		"Strings_ko-kr.xml",
		"Strings_en-us.xml",
		"Strings_ja-jp.xml",
		"Strings_tr-tr.xml",
		"Strings_de-de.xml",
		"Strings_zh-cn.xml",
		"Strings_zh-tw.xml",
		"Strings_ru-ru.xml",
		"Strings_fr-fr.xml",
		"Strings_in-id.xml",
		"Strings_it-it.xml",
		"Strings_th-th.xml",
		"Strings_pt-pt.xml",
		"Strings_es-es.xml",
		"Strings_vi-vi.xml",
		"Strings_nl-nl.xml",
		"Strings_no-no.xml",
		"Strings_ar-ar.xml",
		"Strings_msl-my.xml",
		"Strings_sv-se.xml",
		"Strings_da-dk.xml",
		"Strings_pl-pl.xml",
		"Strings_th-th.xml",
		"Resources.xml",
		"Resources.xml",
	};




	/// <summary>
	/// Reset to 0 before each loading stage and pushed to the loading screen by Update while
	/// m_bDoLoading is true.
	/// </summary>
	[HideInInspector]	public int m_nProgressValue;

	public UILabel	m_lblLoadDataName;		
	public UILabel	m_lblVersion;	

	public GameObject	m_gObjCopyRignt;
	public GameObject	m_gObjTouchTheScreen;	

	/// <summary>
	/// Gate for Update, set only by AfterBundleLoadingFunction: true while it waits for bundles,
	/// false once DownLoadData has been started.
	/// </summary>
	bool m_bDoLoading = false;
	/// <summary>
	/// Entering this scene without first passing the intro scene sends the player back to
	/// Scene_Intro_2016. The persistent DontDestroyInstance is initialised only when
	/// AssetBundleManager reports the intro came first.
	/// </summary>
	void Awake() 
	{ 
		m_bDoLoading = false;
		if( AssetBundleManager.Instance.m_bFromIntroScene == false )
        {
			m_eBUILD_VER_TYPE = Settings.BUILD_VER_TYPE;
			Application.LoadLevel("Scene_Intro_2016");
		} else
        {
			SingletonTemplate<DontDestroyInstance>.Instance.Init();
		}
       
	}

    public UITexture m_texTitleBI;
	// Use this for initialization
    IEnumerator Start()
    {
		SetTitleTexture();

		
		
        SingletonTemplate<NetworkInstance>.Instance.Init();
		SendLog.SendEventLog(string.Format("LOGIN_IN_ZONE_{0}",SendLog.GetServerZone()));

        // Start does not continue the login itself: CheckServerStatus runs only when the SDK
        // invokes this delegate, and it is what starts the sign-in chain.
        SDKManager.getInstance.SetTermsOfServiceDelegate(CheckServerStatus);
        SDKManager.getInstance.showTermsOfServiceView();

        SetCopyRightAndVersion(true);
        m_lblVersion.text = string.Format("v {0}", NativeUtils.GetBuildVersion());
        Debug.Log("TimeZone : " + NativeUtils.getTimeZone() );
        yield break;
    }

    public IEnumerator StartBundleLoading()
    {
        SetCopyRightAndVersion(true);

        // CONFIRM builds skip the bundle loading call and load only the Common audio category;
        // every other build type has AssetBundleManager load its data.
        if (Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_CONFIRM)        {
			AssetBundleManager.Instance.CallLoadingData();
		}else
		{
			sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Common);
		}
		
		
		
        // Started without waiting, so the settings copy and community init below run in the same
        // frame while the coroutine is still polling for the download to end.
        Coroutine StartLoadingProcess = StartCoroutine( AfterBundleLoadingFunction() );
       
		



		Settings.USE_DIALOG_IN_GAME = m_bUseDialogInGame;
        Settings.COUPON_FUNCTION_ON = m_bUseCouponFunction;
		SingletonTemplate<CommunityInstance>.Instance.Init();
        yield break;
    }

    void Update()
    {
        if (m_bDoLoading == false)
        {
            return;
        }
        SingletonTemplate<LoadingInstance>.Instance.SetProgress(m_nProgressValue);
    }

	void CheckServerStatus(params object[] _arglist)
	{
		// On false the method stops here; StartSignIn is handed to LoginInstance as the callback
		// and is not called by this method. On true, sign-in starts at once.
		if( SingletonTemplate<LoginInstance>.Instance.CheckServerStatus(StartSignIn) == false)
		{
			return;
		}
		StartSignIn();
    }

	IEnumerator AfterBundleLoadingFunction()
	{
        // Turning the flag on lets Update forward progress during the bundle wait.
        m_bDoLoading = true;
        m_nProgressValue = 0;

		/***
		 * Bundle Load 가 다 끝나고 난 이후부터 작업해야 할 것
		 * @Start
		 * */
		if(Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_CONFIRM)        {
			SingletonTemplate<LoadingInstance>.Instance.StartLoading(eLoadingType.LT_PROGRESS_ASYNC, eLoadingType.LT_UNIT_ANIMATION);
		}

		// Polls once per frame until AssetBundleManager flags the download as done; there is no
		// timeout.
		while( !AssetBundleManager.Instance.m_bEndDownloaded )
		{
			yield return 0;
		}

        // After a crash the coroutine ends with m_bDoLoading still true, so the database and XML
        // steps do not run.
        if(AssetBundleManager.Instance.m_eCrashType != AssetBundleManager.eCrashType.eCrashType_None)
        {
            yield break;
        }
		
		
		const string strDBFileName = "BugRaid.sqlite";
        bool bFromStreamingAssetsPath = false;
        // When no file info is found the flag stays false, so SQLiteManager is told the database
        // is not in StreamingAssets.
        var info = AssetBundleManager.Instance.GetDataFileInfo(strDBFileName);
        if (info != null)
        {
            bFromStreamingAssetsPath = info.m_bFromStreamingAssetsPath;
        }

		SQLiteManager.getInstance.Init(strDBFileName, bFromStreamingAssetsPath);
		
		m_nProgressValue = 0;
		Coroutine StartParsingHSPD = StartCoroutine( DownLoadData() );
       
		// DownLoadData yields a frame before any work, so this flag turns false before the XML
		// parsing runs, and Update stops forwarding progress from then on.
		m_bDoLoading = false;
        
		//[NGUITools] 사용시 Awake가 그려지지 않는 Script 에 대한 Font 재등록 요청.					

        if (TutorialManager.Instance == null)
        {
            // Without a tutorial manager, two label prefabs from the UI contents bundle are loaded
            // under the Doubleclick2play object, if the scene has one.
            var gOtm = GameObject.Find("Doubleclick2play");
            if (gOtm != null)
            {
                GameObject gTouchLabel = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gOtm, "TutorialLabel_TouchScreen", "TouchScreenLabel", false);
                GameObject gDoubleClickLabel = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gOtm, "TutorialLabel_DoubleClick_ko_kr", "TouchScreenLabel", false);
            }
        }




        if (SingletonTemplate<DontDestroyInstance>.Instance != null)
        {
            var font = Common.Util.ConvertLocalFont(SingletonTemplate<DontDestroyInstance>.Instance.gameObject);
        }

        yield return null;
	}
    /// <summary>
    /// Returns true for any name that lacks the underscore form ko_kr and false for one that
    /// contains it. DownLoadData sends a false result to the bundled Localization folder.
    /// </summary>
    bool IsLocalizationFile(int _nIdx)
    {
        if (STR_DOWNLOAD_FILENAME_XML[_nIdx].Contains("ko_kr") == false)
        {
            return true;
        }
        return false;
    }

    IEnumerator DownLoadData()
    {
        yield return 0;

        m_nProgressValue = 0;


        string strXMLFileName = string.Empty;        
        int nIndex = 0;

        string[] strXMLDownloadNames = new string[STR_DOWNLOAD_FILENAME_XML.Length];

        
        ParserListManager downLoadList = gameObject.AddComponent<ParserListManager>();
        for (nIndex = 0; nIndex < STR_DOWNLOAD_FILENAME_XML.Length; ++nIndex)
        {
			
			// CONFIRM builds keep the bare file name; other builds resolve a full path for each
			// slot.
			if( Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_CONFIRM)            {
				if(IsLocalizationFile(nIndex) == false)
				{
					strXMLFileName = string.Format("Localization/{0}", STR_DOWNLOAD_FILENAME_XML[nIndex]);
					strXMLDownloadNames[nIndex] = Common.Util.getStreamingAssetsDataPath(strXMLFileName);
				}
				else
				{
					// For Korean clients the file is read from StreamingAssets/Localization.
					if(Settings.CLIENT_LANGUAGE == COMMONTYPE.eLangCode.ko.ToString())
					{
						strXMLFileName = string.Format("Localization/{0}", STR_DOWNLOAD_FILENAME_XML[nIndex]);
						strXMLDownloadNames[nIndex] = Common.Util.getStreamingAssetsDataPath(strXMLFileName);
					}
					else
					{
						// Other languages read from a folder three levels above
						// Application.dataPath, named after the language in lower case with
						// underscores turned to hyphens. A language value of en_US, for instance,
						// gives {dataPath}/../../../en-us/Strings_de-de.xml for the de-de slot.
						strXMLDownloadNames[nIndex] = string.Format("{0}/../../../{1}/{2}", Application.dataPath, Settings.CLIENT_LANGUAGE.ToString().ToLower().Replace('_', '-'), STR_DOWNLOAD_FILENAME_XML[nIndex]);
					}
				}
			}else            {
				strXMLDownloadNames[nIndex] = STR_DOWNLOAD_FILENAME_XML[nIndex];
			}
			

			
        }

		StringsParser stringsParser = new StringsParser();
        ResourceParser resourceParser = new ResourceParser();
        

        int nResourceIndex = 0;
        // nResourceIndex walks the path array in order, so slots 0 to 18 go to stringsParser with
        // indexes 0 to 18. Adding or removing an array entry shifts every later slot, and the
        // array must hold at least 26 names or the last calls run past its end.
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 0);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings_ko-kr.xml", 1);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 2);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 3);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 4);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 5);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 6);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 7);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 8);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 9);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 10);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 11);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 12);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 13);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 14);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 15);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 16);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 17);
        downLoadList.AddXMLParser(stringsParser, strXMLDownloadNames[nResourceIndex++], "Strings.xml", 18);
            
        // Slots 19 to 25 go to resourceParser under the name Resources.xml, with their own indexes
        // 0 to 6.
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 0);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 1);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 2);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 3);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 4);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 5);
        downLoadList.AddXMLParser(resourceParser, strXMLDownloadNames[nResourceIndex++], "Resources.xml", 6);
        
		Debug.Log("GAME DATA DOWN START---"  );        
        // The progress int is passed by value, so the parser receives its current number, 0 here,
        // not a link to the field.
        downLoadList.ParseList(IS_DECRYPTOR, m_nProgressValue);

        AssetBundleManager.Instance.ClearGameEnterValues();
		Debug.Log("GAME DATA DOWN END---"  );        
    }

	public void SetCopyRightAndVersion(bool _bShow)
	{
		m_gObjCopyRignt.SetActive(_bShow);
		m_lblVersion.gameObject.SetActive(_bShow);
	}
    
	/// <summary>
	/// Entry point for data loading. CONFIRM builds go straight to StartBundleLoading here, while
	/// other builds hand off to AssetBundleManager's CDN download.
	/// </summary>
	public void StartDownLoad() 	
	{
        if ( Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_CONFIRM)        {
			bool bCheckNetWork = AssetBundleManager.Instance.StartCDNDownload();		
		}else        {
			Debug.Log("Country Code : " + NativeUtils.getCountryCode());
			Coroutine StartLoadingProcess = StartCoroutine(StartBundleLoading());
		}
		
	}

    /// <summary>
    /// Registers the next step before calling SignIn, so a successful sign-in continues in
    /// CheckExternalStoragePerrmission.
    /// </summary>
    void StartSignIn(params object[] _arglist)
    {
        SDKManager.getInstance.SetSuccessDelegate(CheckExternalStoragePerrmission);
        SDKManager.getInstance.SignIn();
    }

    void CheckExternalStoragePerrmission(params object[] _arglist)
    {
        // Below Android API level 23 there is no runtime permission request, so auto-login starts
        // directly. From 23 up, this method only asks for external storage read access and does
        // not call StartAutoLogin itself.
        if( NativeUtils.getAndroidOsVersion() < 23)
        {            
            StartAutoLogin();
            return;
        }
        SDKManager.getInstance.RequestPermission(SDKManager.eAndroidPermission.READ_EXTERNAL_STORAGE_PERMISSION);
    }

    public void StartAutoLogin() { 
        // A stored isLogIn of 0, also the result when the key was never set, means no earlier
        // auto-login. Outside the cn country code this tries Google; in cn, and on later launches,
        // it goes straight to the account UI.
        if( PlayerPrefs.GetInt("isLogIn") == 0 )
        {
            if (SDKManager.getInstance.getCountryCode().ToLower() != "cn")
                StartGoogleAutoLogin();
            else
                ShowAccountInfoUI();
            return;
        }
        ShowAccountInfoUI();
    }

    void StartGoogleAutoLogin(params object[] _arglist)
    {
        // The flag is written before the connect call, so later launches skip Google auto-login
        // whether or not this connection succeeds.
        PlayerPrefs.SetInt("isLogIn", 1);
        SDKManager.getInstance.SetSuccessDelegate(ShowAccountInfoUI);
        SDKManager.getInstance.ConnectToChannel(NMChannel.GooglePlus);
    }

	void ShowAccountInfoUI(params object[] _arglist)
    {
        // Does nothing when no UIAccountInfo is in the scene.
        UIAccountInfo accountInfo = FindObjectOfType<UIAccountInfo>() as UIAccountInfo;
        if (accountInfo != null)
        {
            accountInfo.Init();      
        }
    }

	/// <summary>
	/// Loads the title texture for the client language and sets its height by screen shape. The
	/// blend factor is the screen ratio's distance above 4:3 divided by the span from 4:3 to 16:9,
	/// which Mathf.Lerp maps between y -229 and -170. A 16:9 screen gives (1.778-1.333)/0.444 = 1,
	/// so y is -170, and 4:3 gives -229. Lerp clamps the factor, so wider screens stay at -170 and
	/// narrower ones at -229.
	/// </summary>
	void SetTitleTexture()
	{
		if( m_texTitleBI == null)
		{
			return;
		}

		Texture texTitle = Resources.Load(string.Format("LoginScene/BI_text_{0}/BI_text_{0}",Settings.CLIENT_LANGUAGE),typeof(Texture)) as Texture;
		
		if( texTitle != null)
		{
			float fDefault = 4.0f/3.0f;
			float fTexSize = 16.0f/9.0f;

			float fPhoneRatio = (float)Screen.width / (float)Screen.height;
			fPhoneRatio -= fDefault;
			fTexSize -= fDefault;

			fDefault = 0;
			float fRatio = 0;

			if( fPhoneRatio != 0 )
			{
				fRatio = fPhoneRatio / fTexSize;
			}
			
			{
				float fResult = Mathf.Lerp(-229,-170,fRatio);
				m_texTitleBI.transform.localPosition = new Vector3(m_texTitleBI.transform.localPosition.x,fResult,m_texTitleBI.transform.localPosition.z);
			}

			m_texTitleBI.mainTexture = texTitle;
		}
	}

	/// <summary>
	/// Set when the player leaves for the intro scene through OnViewIntro; being static, it keeps
	/// its value across the scene change.
	/// </summary>
	static public bool m_bIntroSceneView = false;
	void OnViewIntro(GameObject _gObjsender)
	{
		if( _gObjsender != null)
		{
			_gObjsender.SetActive(false);
		}

		m_bIntroSceneView = true;
		SingletonTemplate<SceneManager>.Instance.LoadLevel("Scene_Intro_2016", 1);
	}

	void OnDestroy()
	{
		
        // Each serialized reference is passed by ref to Util.Del when this object is destroyed.
        Util.Del(ref m_lblLoadDataName);
		Util.Del(ref m_lblVersion);
		Util.Del(ref m_gObjCopyRignt);
		Util.Del(ref m_gObjTouchTheScreen);
        Util.Del(ref m_texTitleBI);
        
	}
}
