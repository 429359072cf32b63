// Stand-in for the Google Analytics V4 Unity plugin (GoogleAnalyticsV4 component): session, screen and event hits are logged to the console.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        Console.WriteLine("[GoogleAnalytics stand-in] session start");
    }

    public void LogScreen(string title)
    {
        Console.WriteLine("[GoogleAnalytics stand-in] screen: {0}", title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Console.WriteLine("[GoogleAnalytics stand-in] event: category={0} action={1} label={2} value={3}",
            eventCategory, eventAction, eventLabel, value);
    }
}
