// Stand-in for the Crittercism crash-reporting SDK (CrittercismConfig, CrittercismAndroid, CrittercismIOS): Init and its settings are logged to the console.
using System;

public class CrittercismConfig
{
    public bool LogcatReportingEnabled { get; private set; }
    public string CustomVersionName { get; private set; }

    public void SetLogcatReportingEnabled(bool enabled)
    {
        LogcatReportingEnabled = enabled;
    }

    public void SetCustomVersionName(string versionName)
    {
        CustomVersionName = versionName;
    }

    internal static void LogInit(string platform, string appId, CrittercismConfig config)
    {
        Console.WriteLine("[Crittercism stand-in] {0} Init app={1} logcat={2} version={3}", platform, appId,
            config != null && config.LogcatReportingEnabled, config != null ? config.CustomVersionName : null);
    }
}

public static class CrittercismAndroid
{
    public static void Init(string appID, CrittercismConfig config)
    {
        CrittercismConfig.LogInit("Android", appID, config);
    }
}

public static class CrittercismIOS
{
    public static void Init(string appID, CrittercismConfig config)
    {
        CrittercismConfig.LogInit("iOS", appID, config);
    }
}
