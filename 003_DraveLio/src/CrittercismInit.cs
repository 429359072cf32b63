using UnityEngine;

public class CrittercismInit : MonoBehaviour {

	private static string CrittercismAndroidAppID = "<CRITTERCISM_ANDROID_APP_ID>";
	private static string CrittercismIOSAppID = "<CRITTERCISM_IOS_APP_ID>";

	void Awake()
	{
		CrittercismConfig cConfig = new CrittercismConfig();
		cConfig.SetLogcatReportingEnabled(true);
		cConfig.SetCustomVersionName(NativeUtils.GetBuildVersion());

#if UNITY_ANDROID
		CrittercismAndroid.Init(CrittercismAndroidAppID, cConfig);
#elif UNITY_IOS
		CrittercismIOS.Init(CrittercismIOSAppID, cConfig);
#else
		CrittercismAndroid.Init(CrittercismAndroidAppID, cConfig);
#endif
		Destroy(this);
	}
}
