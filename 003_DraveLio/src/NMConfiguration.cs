/// <summary>
/// Static access to the native plugin's settings. Every member first checks
/// BribeZa.Instance.Controller. While it is null, getters return a default (null, false, 0 or
/// NMLanguage.None) and setters silently drop the value. A setting made before the controller
/// exists is therefore lost and has to be applied again later.
/// </summary>
public class NMConfiguration
{
	/// <summary>
	/// The version string comes from the native side through BribeZaController.
	/// </summary>
	public static string GetSDKVersion()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getSDKVersion();
	}

	public static string GetUnityPluginVersion()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		// BribeZa.Version is a managed value that does not depend on the controller, yet the check
		// above still makes this null until the controller exists.
		return BribeZa.Version;
	}

	public static string GetGameCode()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getGameCode();
	}

	public static void SetGameCode(string gameCode)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// The game code goes to the native side as given, and no null or format check happens on
		// this side.
		BribeZaController.nm_configuration_setGameCode(gameCode);
	}

	public static string GetZone()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getZone();
	}

	public static void SetZone(string zone)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setZone(zone);
	}

	public static string GetMarket()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getMarket();
	}

	public static void SetMarket(string market)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setMarket(market);
	}

	/// <summary>
	/// False means either that no controller exists yet or that the native side reports logging
	/// off, and the result alone can't tell which.
	/// </summary>
	public static bool GetUseLog()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}
		
		return BribeZaController.nm_configuration_getUseLog();
	}

	public static void SetUseLog(bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setUseLog(use);
	}

	/// <summary>
	/// A 0 here can mean no controller or a 0 timeout from the native side, and callers can't tell
	/// the two apart from the value.
	/// </summary>
	public static int GetHttpTimeOutSec()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}
		
		return BribeZaController.nm_configuration_getHttpTimeOutSec();
	}

	public static void SetHttpTimeOutSec(int sec)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setHttpTimeOutSec(sec);
	}

	/// <summary>
	/// Never reaches the native side: it returns 0 with or without a controller.
	/// </summary>
	[System.Obsolete()]
	public static int GetMaxGameLogDataCount ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}

		// No effect for this platform.
		return 0;
	}

	[System.Obsolete()]
	public static void SetMaxGameLogDataCount (int count)
	{
		// The count is dropped whether or not a controller exists.
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		// No effect for this platform.
	}

	[System.Obsolete()]
	public static int GetSendGameLogDataIntervalMin ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}

		// No effect for this platform.
		return 0;
	}

	[System.Obsolete()]
	public static void SetSendGameLogDataIntervalMin (int min)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		// No effect for this platform.
	}

	/// <summary>
	/// Returns false before the controller exists and true after, so the answer depends only on
	/// controller readiness and never on SetGlobalGame, which stores nothing.
	/// </summary>
	[System.Obsolete()]
	public static bool IsGlobalGame ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}
		
		// No effect for this platform.
		return true;
	}

	[System.Obsolete()]
	public static void SetGlobalGame (bool isGlobalGame)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// No effect for this platform.
	}

	[System.Obsolete()]
	public static bool GetUseHeartBeat ()
	{
		// False comes back in both branches, so SetUseHeartBeat has no effect on it.
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}

		// No effect for this platform.
		return false;
	}

	[System.Obsolete()]
	public static void SetUseHeartBeat (bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		// No effect for this platform.
	}

	/// <summary>
	/// Not marked obsolete but still fixed: it returns true once the controller exists, whatever
	/// SetUseFacebookLoginViewInApp was given, and it logs through UnityEngine.Debug.Log, not
	/// NMLog.
	/// </summary>
	public static bool GetUseFacebookLoginViewInApp ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}
		UnityEngine.Debug.Log("No effect for this platform.");
		
		return true;
	}

	public static void SetUseFacebookLoginViewInApp (bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		// Only logs, and the value of use is not stored anywhere.
		UnityEngine.Debug.Log("No effect for this platform.");
	}

	/// <summary>
	/// Null comes back both before and after the controller exists.
	/// </summary>
	[System.Obsolete()]
	public static string GetRegionMode ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}

		// No effect for this platform.
		return null;
	}

	[System.Obsolete()]
	public static void SetRegionMode (string regionMode)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		// No effect for this platform.
	}

	public static NMLanguage GetLanguage ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return NMLanguage.None;
		}

		// Casting an int to an enum doesn't validate it, so a native value with no matching
		// NMLanguage member passes through as an unnamed NMLanguage value.
		return (NMLanguage)BribeZaController.nm_configuration_getLanguage();
	}

	public static void SetLanguage (NMLanguage language)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		// The enum's integer value goes to the native side, and GetLanguage casts back the same
		// way, so both directions share one numbering.
		BribeZaController.nm_configuration_setLanguage((int)language);
	}

	public static string GetCustomLanguage ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getCustomLanguage();
	}

	public static void SetCustomLanguage (string customLanguage)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setCustomLanguage(customLanguage);
	}

	public static bool GetUsePush ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}
		
		return BribeZaController.nm_configuration_getUsePush();
	}

	public static void SetUsePush (bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setUsePush(use);
	}

	public static bool GetUseFixedPlayerID ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}
		
		return BribeZaController.nm_configuration_getUseFixedPlayerID();
	}

	public static void SetUseFixedPlayerID (bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setUseFixedPlayerID(use);
	}

	/// <summary>
	/// This returns 0 before the controller exists, which a caller could mistake for a configured
	/// length of 0.
	/// </summary>
	public static int GetOTPLength()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}
		
		return BribeZaController.nm_configuration_getOTPLength();
	}
	
	public static void SetOTPLength(int OTPLength)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// There is no range check on this side, so a value of 0 or -1 reaches the native side
		// unchanged.
		BribeZaController.nm_configuration_setOTPLength(OTPLength);
	}
	
	public static int GetOTPLifeCycle()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}
		
		return BribeZaController.nm_configuration_getOTPLifeCycle();
	}
	
	public static void SetOTPLifeCycle(int OTPLifeCycle)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// The value is passed through unchecked, like the other OTP setters.
		BribeZaController.nm_configuration_setOTPLifeCycle(OTPLifeCycle);
	}
	
	public static int GetOTPHistoryPeriod()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return 0;
		}
		
		return BribeZaController.nm_configuration_getOTPHistoryPeriod();
	}
	
	public static void SetOTPHistoryPeriod(int OTPHistoryPeriod)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// The period is handed on without validation, so a negative value reaches the native side
		// as is.
		BribeZaController.nm_configuration_setOTPHistoryPeriod(OTPHistoryPeriod);
	}
	
	/// <summary>
	/// This class has no matching getter, so the value can be written here but not read back
	/// through it.
	/// </summary>
	public static void SetUseChannelConnectionModified(bool use)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		BribeZaController.nm_configuration_setUseChannelConnectionModified(use);
	}	

	public static bool GetIsHiddenNoticeTitleBar ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return false;
		}

		// False is also what comes back before the controller exists, so it can't confirm that the
		// title bar is shown.
		return BribeZaController.nm_configuration_getIsHiddenNoticeTitleBar();
	}

	public static void SetIsHiddenNoticeTitleBar (bool isHidden)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}

		BribeZaController.nm_configuration_setIsHiddenNoticeTitleBar(isHidden);
	}

	public static string GetLocalizedLevel ()
	{
		if (BribeZa.Instance.Controller == null)
		{
			return null;
		}
		
		return BribeZaController.nm_configuration_getLocalizedLevel();
	}

	public static void SetLocalizedLevel (string localizedLevel)
	{
		if (BribeZa.Instance.Controller == null)
		{
			return;
		}
		
		// The string is passed through unchanged, and a null value is not filtered here.
		BribeZaController.nm_configuration_setLocalizedLevel(localizedLevel);
	}

}
