/*
 * Holds editor configuration values that are copied once from NMConfigSetting.Instance when the
 * singleton is first built, and that can then be changed through setters without touching the
 * source settings. Later changes to NMConfigSetting are not picked up, because the constructor
 * reads it only once. The chosen language is stored as a short code in PlayerPrefs under one key,
 * and each setter that writes the key then tells NMEditorSessionManager.
 */
using UnityEngine;

public class NMEditorConfigurationManager {
	/// <summary>
	/// Created on first read of Instance and reused for every later read.
	/// </summary>
	private static NMEditorConfigurationManager instance;
	
	#region values

	private string gameCode;
	
	private string zone;

	private bool useLog;

	private string market;

	private int httpTimeOutSec;

	private int maxGameLogDataCount;

	private int sendGameLogDataIntervalMin;

	private bool useHeartBeat;

	private bool useFacebookLoginViewInApp;

	private string regionMode;

	private bool usePush;

	private bool useFixedPlayerId;

	#endregion
	
	/// <summary>
	/// Private, so Instance is the only way to get an object; it takes a snapshot of each setting.
	/// </summary>
	private NMEditorConfigurationManager() {
		this.gameCode = NMConfigSetting.Instance.GameCode;
		this.zone = NMConfigSetting.Instance.Zone;
		this.market = NMConfigSetting.Instance.Market;
		this.useLog = NMConfigSetting.Instance.UseLog;
		this.httpTimeOutSec = NMConfigSetting.Instance.HttpTimeOutSec;
		this.maxGameLogDataCount = NMConfigSetting.Instance.MaxGameLogDataCount;
		this.sendGameLogDataIntervalMin = NMConfigSetting.Instance.SendGameLogDataIntervalMin;
		this.useFacebookLoginViewInApp = NMConfigSetting.Instance.UseFacebookLoginViewInApp;
		this.regionMode = NMConfigSetting.Instance.RegionMode;
		this.usePush = NMConfigSetting.Instance.UsePush;
		this.useFixedPlayerId = NMConfigSetting.Instance.UseFixedPlayerID;
		// Heartbeat is not read from the settings and always starts off; only the UseHeartBeat
		// setter can turn it on.
		this.useHeartBeat = false;
	}
	
	public static NMEditorConfigurationManager Instance {
		get {
			// The first call builds the object, and with it the settings snapshot; later calls
			// return the same object.
			if (instance == null) {
				instance = new NMEditorConfigurationManager();
			}
			
			return instance;
		}
	}
	
	#region properties
	
	public string GameCode {
		get {
			return this.gameCode;
		}
		set {
			this.gameCode = value;
		}
	}
	
	public string Zone {
		get {
			return this.zone;
		}
		set {
			this.zone = value;
		}
	}

	public string Market {
		get {
			return this.market;
		}
		set {
			this.market = value;
		}
	}

	public bool UseLog {
		get {
			return this.useLog;
		}
		set {
			this.useLog = value;
		}
	}

	public int HttpTimeOutSec {
		get {
			return this.httpTimeOutSec;
		}
		set {
			this.httpTimeOutSec = value;
		}
	}

	public int MaxGameLogDataCount {
		get {
			return this.maxGameLogDataCount;
		}
		set {
			this.maxGameLogDataCount = value;
		}
	}

	public int SendGameLogDataIntervalMin {
		get {
			return this.sendGameLogDataIntervalMin;
		}
		set {
			this.sendGameLogDataIntervalMin = value;
		}
	}

	public bool UseHeartBeat {
		get {
			return this.useHeartBeat;
		}
		set {
			this.useHeartBeat = value;
		}
	}

	public bool UseFacebookLoginViewInApp {
		get {
			return this.useFacebookLoginViewInApp;
		}
		set {
			this.useFacebookLoginViewInApp = value;
		}
	}

	public string RegionMode {
		get {
			return this.regionMode;
		}
		set {
			this.regionMode = value;
		}
	}

	public bool UsePush {
		get {
			return this.usePush;
		}
		set {
			this.usePush = value;
		}
	}

	public bool UseFixedPlayerID {
		get {
			return this.useFixedPlayerId;
		}
		set {
			this.useFixedPlayerId = value;
		}
	}

	#endregion

	/// <summary>
	/// Maps the stored code to an enum value with exact, case-sensitive matches. For example, a
	/// stored "zh_cn" gives SimplifiedChinese, but "ZH_CN", "zh-cn" or a missing key fall through
	/// to None.
	/// </summary>
	public NMLanguage GetLanguage() {
		string languageValue = PlayerPrefs.GetString(NMEditorConstants.KEY_LANGUAGE);

		if (languageValue.Equals("ko")) {
			return NMLanguage.Korean;	
		} else if (languageValue.Equals("ja")) {
			return NMLanguage.Japanese;
		} else if (languageValue.Equals("en")) {
			return NMLanguage.English;
		} else if (languageValue.Equals("th")) {
			return NMLanguage.Thai;
		} else if (languageValue.Equals("zh_cn")) {
			return NMLanguage.SimplifiedChinese;
		} else if (languageValue.Equals("zh_tw")) {
			return NMLanguage.TraditionalChinese;
		} else if (languageValue.Equals("tr")) {
			return NMLanguage.Turkish;
		} else if (languageValue.Equals("ar")) {
			return NMLanguage.Arabic;
		}

		return NMLanguage.None;
	}

	public void SetLanguage(NMLanguage language) {
		// A language with no branch below, such as None, keeps the empty code. GetLanguage then
		// reads it back as None.
		string setLanguageValue = string.Empty;
		
		if (language == NMLanguage.Korean) {
			setLanguageValue = "ko";
		} else if (language == NMLanguage.Japanese) {
			setLanguageValue = "ja";
		} else if (language == NMLanguage.English) {
			setLanguageValue = "en";
		} else if (language == NMLanguage.Thai) {
			setLanguageValue = "th";
		} else if (language == NMLanguage.SimplifiedChinese) {
			setLanguageValue = "zh_cn";
		} else if (language == NMLanguage.TraditionalChinese) {
			setLanguageValue = "zh_tw";
		} else if (language == NMLanguage.Turkish) {
			setLanguageValue = "tr";
		} else if (language == NMLanguage.Arabic) {
			setLanguageValue = "ar";
		}

		PlayerPrefs.SetString(NMEditorConstants.KEY_LANGUAGE, setLanguageValue);

		// Runs after the PlayerPrefs write, so the new code is already stored when the session
		// manager is told.
		NMEditorSessionManager.Instance.SetLanguage();
	}

	/// <summary>
	/// Returns the raw stored code, even one that GetLanguage would map to None.
	/// </summary>
	public string GetCustomLanguage() {
		return PlayerPrefs.GetString(NMEditorConstants.KEY_LANGUAGE);
	}

	/// <summary>
	/// Stores any code unchecked. A code outside GetLanguage's list, such as "fr", reads back as
	/// None there but unchanged from GetCustomLanguage.
	/// </summary>
	public void SetCustomLamguage(string languageCode) {
		PlayerPrefs.SetString(NMEditorConstants.KEY_LANGUAGE, languageCode);

		NMEditorSessionManager.Instance.SetLanguage();
	}
}
