using UnityEngine;

public class LikeButton : MonoBehaviour {
    string ios_app_bundle = string.Empty;
    string wp_app_bundle = string.Empty;

    string android_market_app_url = "market://details?id=";
    string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
    string wp_market_app_url = "ms-windows-store:navigate?appid=";


    public void Action()
    {
        Application.OpenURL(GetAppMarketURL(GetAppBundle()));
    }

    public string GetAppBundle()
    {
        string app_bundle = string.Empty;
        switch (GetPlatform())
        {
            case 0:
                app_bundle = Application.bundleIdentifier;
                break;
            case 1:
                app_bundle = ios_app_bundle;
                break;
            case 2:
                app_bundle = wp_app_bundle;
                break;
        }
        return app_bundle;
    }

    public string GetAppMarketURL(string app_alias)
    {
        string market_url = string.Empty;
        switch (GetPlatform())
        {
            case 0:
                market_url = android_market_app_url + app_alias;
                break;
            case 1:
                market_url = ios_market_app_url + app_alias;
                break;
            case 2:
                market_url = wp_market_app_url + app_alias;
                break;
        }
        return market_url;
    }

    int GetPlatform()
    {
        int platform = 0;
#if UNITY_IPHONE
            platform = 1;
#elif UNITY_EDITOR
            platform = 0;
#endif
        return platform;
    }  
}
