/*
 * Wraps a single Android Java class whose static methods supply device data, store paths,
 * clipboard, toasts, permission requests, game services, analytics logs and security checks. A
 * nested holder creates that class on first use and keeps it in static fields shared by every
 * call. Each bridge method reaches the class through the holder, then calls one named Java static
 * method, passing its arguments in order and returning the result. Shorter names forward to those
 * bridge methods unchanged, while some path and feature helpers answer locally from Unity, the
 * file system or fixed values without calling Java.
 */
using System;
using System.IO;
using UnityEngine;


/// <summary>
/// Every member is static, so callers never create this class; the bridge methods below all go
/// through JavaClass.Instance.
/// </summary>
public class NativeUtils
{
	// Native Class Name
	public class JavaClass
	{
		// 네이티브 아카이브 경로
		protected static string JAVA_CLASS_NAME = null;
		
		private static object OBJ_LOCK = new object();
		
		// Android 클래스
		private static NativeUtils.JavaClass m_cInstance = null;
		private static AndroidJavaClass m_cActivityClass = null;
		
		/// <summary>
		/// Returns the shared Java class handle, creating it first if it is still null, for example
		/// after the finalizer below has cleared it.
		/// </summary>
		public AndroidJavaClass getJavaClass
		{
			get
			{
				if( m_cActivityClass == null )
				{
					bool bInit = init();
				}
				
				return m_cActivityClass;
			}
		}
		
		/// <summary>
		/// On finalization, both static references are cleared, so the next read of Instance or
		/// getJavaClass builds them again.
		/// </summary>
		~JavaClass()
		{
			if( m_cInstance != null )
			{
				m_cInstance = null;
			}
			
			if( m_cActivityClass != null )
			{
				m_cActivityClass = null;
			}
		}
		
		/// <summary>
		/// Replaces the static handle each time it is called. A C# new expression never yields
		/// null, so this returns true unless the constructor throws.
		/// </summary>
		public bool init()
		{
			m_cActivityClass = new AndroidJavaClass( "com.jallavo.lib.Sipipasta" );
			
			return m_cActivityClass != null;
		}
		
		// 싱글톤 인스턴스
		public static NativeUtils.JavaClass Instance
		{
			// The first read creates the holder and calls init; later reads return that same
			// object while the static field stays set.
			get
			{
				if( m_cInstance == null )
				{
					m_cInstance = new NativeUtils.JavaClass();
					bool bInit = m_cInstance.init();
				}
				return m_cInstance;
			}
		}
	}
	
	/// <summary>
	/// The Java method name here differs from the C# name. The Java side must define a matching
	/// static method, or the call fails at run time.
	/// </summary>
	public static string getLanguageForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>("getLanguage", null);
	}
	
	public static void setPhoneInfo()
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic("setPhoneInfo", null);
	}
	
	public static bool GetUseSecurity()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<bool>("getUseSecurity", null);
	}
	
	public static string GetBuildVersionForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>("GetBuildVersion", null);
	}
	
	public static string GetCurrentAppVersionForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>("GetCurrentAppVersionID", null);
	}
	
	public static string GetLatestAppVersionForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>("GetLatestAppVersionID", null);
	}
	
	public static bool hasNewAppForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<bool>("HaNewApp", null);
	}
	
	public static string GetRegistrationIDForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>("GetRegistrationID", null);
	}
	
	/// <summary>
	/// Arguments go to Java in array order, so this single string becomes the Java method's only
	/// parameter.
	/// </summary>
	public static void copyToClipboardForAndroid( string _strValue )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "copyToClipboard", new object[]
		{
			_strValue
		} );
	}
	
	public static void showAchievementForAndroid()
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "showAchievement", null);
	}
	
	public static void showLeaderBoardForAndroid()
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "showLeaderBoard", null);
	}
	
	public static void showGoogleQuestsForAndroid()
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "showGoogleQuests", null );
	}
	
	public static void reportAchievementUnlockForAndroid( string _strValue )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "reportAchievementUnlock", new object[]
		{
			_strValue
		} );
	}
	
	/// <summary>
	/// The ID and then the count are passed in that order, so the Java method must take a string
	/// and then an int.
	/// </summary>
	public static void reportAchievementIncreaseForAndroid( string _strID, int _nIncreseCount )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "reportAchievementIncrease", new object[]
		{
			_strID,
			_nIncreseCount
		} );
	}
	
	public static void reportLeaderBoardForAndroid( string _strID, int _nScore )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "reportLeaderBoard", new object[]
		{
			_strID,
			_nScore
		} );
	}
	
    public static void reportGoogleEvent(string _strID, int _nIncreseCount)
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic("reportGoogleEvent", new object[]
		{
			_strID,
			_nIncreseCount
		});
	
	}

	public static string getFileDirPathForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "GetGameFileDir", null );
	}
	
	public static string getDataDirPathForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "GetGameDataDir", null );
	}
	
	public static string getCacheDirPathForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "GetGameCacheDir", null );
	}

	/// <summary>
	/// Passes the permission number first and the rationale text second, in the order the Java
	/// method expects.
	/// </summary>
	public static void requestPermission( int _nPermission, string _strRationale )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "requestPermission", new object[]
		{
			_nPermission, _strRationale
		} );
	}

	/// <summary>
	/// Three values go across in order: event name, float value and data string.
	/// </summary>
	public static void facebookEventLogForAndroid( string _strEventName, float _fValue, string _strData )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "setFaceBookEventLog", new object[]
		{
			_strEventName, _fValue, _strData
		} );
	}
	
	public static void facebookPurchaseLogForAndroid( float _fPrice, string _strCurrency, string _strData )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "setFaceBookPurchaseLog", new object[]
		{
			_fPrice, _strCurrency, _strData
		} );
	}
	
	/// <summary>
	/// Sends the user ID to Java and returns whatever string the Java method produces.
	/// </summary>
	public static string runSecureModuleForAndroid( string strUserId )
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "runSecureModuleForAndroid", new object[]
		{
			strUserId
		} );
	}

	public static void showToast( string strMessage )
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "ShowToast", new object[]
		{
			strMessage
		} );
	}	

	/// <summary>
	/// Reads a Java long, so the Java method has to return a 64-bit value for this typed call to
	/// match.
	/// </summary>
	public static long getTotalMemorySizeForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<long>( "getTotalMemorySizeForAndroid", null );
	}

	public static long getAvailableStorageSizeForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<long>( "getAvailableStorageSizeForAndroid", null );
	}

	public static string getDeviceKeyForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "getDeviceKeyForAndroid", null );
	}

	public static void detectAppFalsificationForAndroid()
	{
		NativeUtils.JavaClass.Instance.getJavaClass.CallStatic( "detectAppFalsification", null );
	}

	public static string getTimeZoneForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "getTimeZoneForAndroid", null );
	}

	/// <summary>
	/// Like the forwarders below, this simply delegates to its Android bridge method, so callers
	/// use the same name on every build.
	/// </summary>
	public static string getLanguage()
	{
		return getLanguageForAndroid();
	}

	public static string getCountryCodeForAndroid()
	{
		return NativeUtils.JavaClass.Instance.getJavaClass.CallStatic<string>( "getCountryCode", null );
	}

	public static string getCountryCode()
	{
		return getCountryCodeForAndroid();
	}

	public static string GetRegistrationID()
	{
		return GetRegistrationIDForAndroid();
	}

	public static string GetBuildVersion()
	{
		return GetBuildVersionForAndroid();
	}

	public static string GetCurrentAppVersionID()
	{
		return GetCurrentAppVersionForAndroid();
	}

	public static string GetLatestAppVersionID()
	{
		return GetLatestAppVersionForAndroid();
	}

	public static bool HaNewApp()
	{
		return hasNewAppForAndroid();
	}

	public static void copyToClipboard( string _strValue )
	{
		copyToClipboardForAndroid( _strValue );
	}

	/// <summary>
	/// The file name argument is ignored, so the result is always the Java data directory with no
	/// name joined to it.
	/// </summary>
	public static string getAppRootPath(string _strFileName = null)
	{
		return getDataDirPathForAndroid();
	}
	
	/// <summary>
	/// Comes from Unity rather than Java, and also ignores the file name argument.
	/// </summary>
	public static string getDownloadPath(string _strFileName = null)
	{
		return Application.persistentDataPath;
	}
	
	/// <summary>
	/// Adds a trailing slash so callers can append a file name directly: a streaming assets path P
	/// becomes "P/".
	/// </summary>
	public static string getStreamingAssetsPath(string _strFileName = null)
	{
		return string.Format("{0}/", Application.streamingAssetsPath);
	}
	
	/// <summary>
	/// Returns null without calling Java, so callers need to handle a missing path here and in
	/// getDocumentPath.
	/// </summary>
	public static string getLibraryPath(string _strFileName = null)
	{
		return null;
	}
	
	public static string getDocumentPath(string _strFileName = null)
	{
		return null;
	}
	
	public static string getCachePath(string _strFileName = null)
	{
		return getCacheDirPathForAndroid();
	}
	
	/// <summary>
	/// Checks the local file system directly with no Java call.
	/// </summary>
	public static bool fileExists(string _strPath)
	{
		// Tests for a regular file or a directory at the path.
		return File.Exists(_strPath) || Directory.Exists(_strPath);
	}
	
	public static bool fileRemove(string _strPath)
	{
		// Deletes the file at the path. Any failure throws instead of returning false, so true
		// is the only value returned.
		File.Delete(_strPath);
		return true;
	}
	
	// 게임 커뮤니티
	public static void connectGameCenter()
	{
		// leave empty!
	}
	
	public static void showAchievement()
	{
		showAchievementForAndroid();
	}
	
	public static void showLeaderBoard()
	{
		showLeaderBoardForAndroid();
	}
	
	public static void showGoogleQuests()
	{
		showGoogleQuestsForAndroid();
	}
	
	public static void reportAchievementUnlock( string _strID )
	{
		reportAchievementUnlockForAndroid( _strID );
	}
	
	/// <summary>
	/// Only the ID and increment reach Java; the total count parameter is accepted but never passed
	/// on.
	/// </summary>
	public static void reportAchievementIncrease( string _strID, int _nIncreseCount, int _nTotalCount = 1)
	{
		reportAchievementIncreaseForAndroid( _strID, _nIncreseCount );
	}
	
	public static void reportLeaderBoard( string _strID, int _nScore )
	{
		reportLeaderBoardForAndroid( _strID, _nScore );
	}

	public static void facebookEventLog( string _strEventName, float _fValue, string _strData )
	{
		facebookEventLogForAndroid( _strEventName, _fValue, _strData );
	}

	public static void facebookPurchaseLog( float _fPrice, string _strCurrency, string _strData )
	{
		facebookPurchaseLogForAndroid( _fPrice, _strCurrency, _strData );
	}

	public static string runSecureModule( string strUserId )
	{
		return runSecureModuleForAndroid( strUserId );
	}

	public static long getTotalMemorySize()
	{
		return getTotalMemorySizeForAndroid();
	}
	
	public static long getAvailableStorageSize()
	{
		return getAvailableStorageSizeForAndroid();
	}

	public static string getDeviceKey()
	{
		return getDeviceKeyForAndroid();
	}

	/// <summary>
	/// Always reports false; nothing is asked of the device.
	/// </summary>
	public static bool isForceTouch()
	{
		return false;
	}

	public static void detectAppFalsification()
	{
		detectAppFalsificationForAndroid();
	}

	/// <summary>
	/// Does nothing when called, like connectGameCenter.
	/// </summary>
	public static void vibrate()
	{
		// leave empty!
	}

	public static string getTimeZone()
	{
		return getTimeZoneForAndroid();
	}
	
	/// <summary>
	/// Reads the OS API level through raw JNI rather than the shared Java class, so it does not
	/// depend on the holder above.
	/// </summary>
	public static int getAndroidOsVersion ()
	{
		IntPtr versionClass = AndroidJNI.FindClass ("android/os/Build$VERSION");
		// Looks up the static field SDK_INT; the signature "I" marks it as a Java int.
		IntPtr versionSDKIntField = AndroidJNI.GetStaticFieldID (versionClass, "SDK_INT", "I");
		// Reads that static int field from the class, giving the device's API level as a plain
		// integer.
		int versionSDKInt = AndroidJNI.GetStaticIntField (versionClass, versionSDKIntField);
		
		return versionSDKInt;
	}
}
