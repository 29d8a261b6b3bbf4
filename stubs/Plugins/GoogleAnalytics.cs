// Stand-in for the Google Analytics plug-in (GoogleAnalytics): own code written from AnalyticsManager's calls.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// This stub sends nothing to Google: each hit only goes to Host.Emit, while the plug-in sends
    /// it to Google Analytics.
    /// </summary>
    public void LogScreen(string title)
    {
        Host.Emit("analytics", "google screen " + title);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        string hit = "google event " + category + " " + action;
        if (!string.IsNullOrEmpty(label))
            hit += " label=" + label;
        Host.Emit("analytics", hit + " value=" + value);
    }
}
