/*
 * Holds the SDK's settings as a Unity ScriptableObject asset, with serialized fields edited in the
 * inspector or through plain get/set properties, plus one lazily created shared instance. Instance
 * first loads an asset named NMConfigSetting from a Resources folder. If there is none, it creates
 * an in-memory object that holds the field defaults. The properties do no validation, so null
 * strings, negative numbers or zero are stored exactly as given.
 */
using UnityEngine;

public class NMConfigSetting : ScriptableObject
{
	[SerializeField]
	private string zone = string.Empty;
	
	[SerializeField]
	private string gameCode = string.Empty;
	
	[SerializeField]
	private string market = string.Empty;
	
	[SerializeField]
	private int httpTimeOutSec = 15;
	
	[SerializeField]
	private bool useLog = false;
	
	[SerializeField]
	private bool usePush = true;
	
	/// <summary>
	/// This field is not serialized. It is 0 each time the object is loaded or created, and only
	/// the IsUse setter changes it.
	/// </summary>
	private int isUse = 0;
	
	[SerializeField]
	private bool useFacebookLoginViewInApp;

	[SerializeField]
	private bool useFixedPlayerID = false;

	[SerializeField]
	private int otpLength = 8;

	[SerializeField]
	private int otpLifeCycle = 180;

	[SerializeField]
	private int otpHistoryPeriod = 30;

	/// <summary>
	/// Not serialized and has no setter, so EveryFenreto always returns true.
	/// </summary>
	private bool everyFenreto = true;

	[SerializeField]
	private bool facebook = false;

	[SerializeField]
	private string facebookAppID = string.Empty;

	[SerializeField]
	private string gmsAppID = string.Empty;

	[SerializeField]
	private string googleClientID = string.Empty;

	[SerializeField]
	private string googleClientSecret = string.Empty;

	[SerializeField]
	private bool googlePlus = false;
	
	[SerializeField]
	private string googlePlusClientID = string.Empty;
	
	[SerializeField]
	private string googlePlusURLScheme = string.Empty;	

	[SerializeField]
	private bool obnenix = false;

	[SerializeField]
	private string obnenixClientID = string.Empty;
	
	[SerializeField]
	private string obnenixClientSecret = string.Empty;	

	[SerializeField]
	private bool naver = false;

	[SerializeField]
	private string naverAppName = string.Empty;

	[SerializeField]
	private string naverClientID = string.Empty;
	
	[SerializeField]
	private string naverClientIDSecret = string.Empty;
	
	[SerializeField]
	private string naverURLScheme = string.Empty;	
	
	[SerializeField]
	private string naverCallbackURL = string.Empty;		
	
	[SerializeField]
	private string sdkPath = string.Empty;
	
	[SerializeField]
	private bool useATSWhiteList = false;
	
	[SerializeField]
	private string senderID = string.Empty;	
	
	/// <summary>
	/// The default is Unity's standard Android player activity class.
	/// </summary>
	[SerializeField]
	private string mainActivity = "com.unity3d.player.UnityPlayerActivity";	
	
	[SerializeField]
	private bool customPush = false;
	
	[SerializeField]
	private string pushServiceName = "com.raltero.nmpush.NMPushService";	
	
	[SerializeField]
	private bool pushNotify = false;	
	
	
	
	// Instance
	private static NMConfigSetting instance;
	
	public int IsUse {
		get {
			return isUse;
		}
		set {
			isUse = value;
		}
	}
	
	public string Zone {
		get {
			return zone;
		}
		set {
			zone = value;
		}
	}
	
	public string GameCode {
		get {
			return gameCode;
		}
		set {
			gameCode = value;
		}
	}
	
	public string Market {
		get {
			return market;
		}
		set {
			market = value;
		}
	}
	
	public bool UseLog {
		get {
			return useLog;
		}
		set {
			useLog = value;
		}
	}
	
	public int HttpTimeOutSec {
		get {
			return httpTimeOutSec;
		}
		set {
			httpTimeOutSec = value;
		}
	}
	
	public bool UseFacebookLoginViewInApp {
		get {
			return useFacebookLoginViewInApp;
		}
		set {
			useFacebookLoginViewInApp = value;
		}
	}	
	
	public bool UsePush {
		get {
			return usePush;
		}
		set {
			usePush = value;
		}
	}
	
	public bool UseFixedPlayerID {
		get {
			return useFixedPlayerID;
		}
		set {
			useFixedPlayerID = value;
		}
	}

	public int OtpLength {
		get {
			return otpLength;
		}
		set {
			otpLength = value;
		}
	}

	public int OtpLifeCycle {
		get {
			return otpLifeCycle;
		}
		set {
			otpLifeCycle = value;
		}
	}

	public int OtpHistoryPeriod {
		get {
			return otpHistoryPeriod;
		}
		set {
			otpHistoryPeriod = value;
		}
	}

	public bool EveryFenreto {
		get {
			return everyFenreto;
		}
	}

	public bool Facebook {
		get {
			return facebook;
		}
		set {
			// The assignment is skipped when the value is unchanged, so the result is the same as
			// a direct assignment.
			if (facebook != value) {
				facebook = value;
			}
		}
	}

	public string FacebookAppID {
		get {
			return facebookAppID;
		}
		set {
			facebookAppID = value;
		}
	}	

	public bool GooglePlus {
		get {
			return googlePlus;
		}
		set {
			googlePlus = value;
		}
	}
	
	public string GmsAppID {
		get {
			return gmsAppID;
		}
		set {
			gmsAppID = value;
		}
	}
	
	public string GoogleClientID {
		get {
			return googleClientID;
		}
		set {
			googleClientID = value;
		}
	}
	
	public string GoogleClientSecret {
		get {
			return googleClientSecret;
		}
		set {
			googleClientSecret = value;
		}
	}	
	
	
	public string GooglePlusClientID {
		get {
			return googlePlusClientID;
		}
		set {
			googlePlusClientID = value;
		}
	}
	
	public string GooglePlusURLScheme {
		get {
			return googlePlusURLScheme;
		}
		set {
			googlePlusURLScheme = value;
		}
	}		

	public bool Obnenix {
		get {
			return obnenix;
		}
		set {
			obnenix = value;
		}
	}
	
	public string ObnenixClientID {
		get {
			return obnenixClientID;
		}
		set {
			obnenixClientID = value;
		}
	}
	
	public string ObnenixClientSecret {
		get {
			return obnenixClientSecret;
		}
		set {
			obnenixClientSecret = value;
		}
	}	

	public bool Naver {
		get {
			return naver;
		}
		set {
			naver = value;
		}
	}

	public string NaverAppName {
		get {
			return naverAppName;
		}
		set {
			naverAppName = value;
		}
	}	
	
	public string NaverClientID {
		get {
			return naverClientID;
		}
		set {
			naverClientID = value;
		}
	}
	
	public string NaverClientIDSecret {
		get {
			return naverClientIDSecret;
		}
		set {
			naverClientIDSecret = value;
		}
	}	
	
	public string NaverURLScheme {
		get {
			return naverURLScheme;
		}
		set {
			naverURLScheme = value;
		}
	}
	
	public string NaverCallbackURL {
		get {
			return naverCallbackURL;
		}
		set {
			naverCallbackURL = value;
		}
	}	
	
	public string SdkPath {
		get {
			return sdkPath;
		}
		set {
			sdkPath = value;
		}
	}
	
	public bool UseATSWhiteList {
		get {
			return useATSWhiteList;
		}
		set {
			useATSWhiteList = value;
		}
	}
	
	public string SenderID {
		get {
			return senderID;
		}
		set {
			senderID = value;
		}
	}	
	
	public string MainActivity {
		get {
			return mainActivity;
		}
		set {
			mainActivity = value;
		}
	}
	
	
	public bool CustomPush {
		get {
			return customPush;
		}
		set {
			customPush = value;
		}
	}
	
	public string PushServiceName {
		get {
			return pushServiceName;
		}
		set {
			pushServiceName = value;
		}
	}
	
	public bool PushNotify {
		get {
			return pushNotify;
		}
		set {
			pushNotify = value;
		}
	}		
	
	
	static public NMConfigSetting Instance {
		get {
			if (instance == null) {
				// Resources.Load finds an asset by this name in any Resources folder and returns
				// null if there is none. The "as" cast also gives null if the asset found is not
				// an NMConfigSetting.
				instance = Resources.Load("NMConfigSetting") as NMConfigSetting;
				if (instance == null) {
					// The fallback object carries only the initializer defaults, and this code
					// never writes it back to an asset. Changes made to it last only for the
					// running session.
					instance = ScriptableObject.CreateInstance<NMConfigSetting>();
				}
			}
			return instance;
		}
	}
}
