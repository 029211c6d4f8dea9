/*
 * Static configuration read by the platform adapters: feature switches, ad network and store
 * identifiers, product IDs, and a screen-size test.
 */
using UnityEngine;

public class PlatformData
{

    public static bool EnableNotifications = false;
    public static bool EnableMoreGames = false;
    /// <summary>
    /// Returned by the Google Play core adapter's GetStoreLink.
    /// </summary>
    public static string StoreLink = string.Empty;


    public static bool EnableIAPs = false;
    public static bool EnableLeaderboards = false;
    public static bool EnableAchievements = false;
    public static bool EnableCloud = false;


    //Fullscreen ads
    public static string ChartboostAppID = "";
    public static string ChartboostAppSignature = "";

    //UnityAds - flurry for statistics
    public static string FlurryApiKey = "";
    /// <summary>
    /// Passed to Advertisement.Initialize by the Unity Ads adapter's Init.
    /// </summary>
    public static string UnityAdAppID = "YOUR_UNITY_ADS_GAME_ID";

    //AppLovin
    public static string AppLovin_SdkKey = "";

    public static bool EnableFacebook = false;

    //IAPs
    public static string[] IAPs = new string[] {
		"noads",
        "doublecash",
		"iappack1",
        "iappack2",
        "iappack3",
        "iappack4",
		"premium"
	};

    //PublicKey
    public static string PublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";


    //ADMOB
    public static string AdmobInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    public static string AdmobRewarded = "YOUR_ADMOB_REWARDED_UNIT_ID";

    //Google Play Game Services
    public static string[] Leaderboards = new string[] {
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
    };

    public static string[] Achievements = new string[] {
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
    };

    /// <summary>
    /// True when the physical diagonal is at least 6 inches, computed as the pixel diagonal divided
    /// by dots per inch. For example, 1920x1080 gives about 2203 pixels, which is 5.5 inches at 400
    /// dpi (false) and 7.3 inches at 300 dpi (true).
    /// </summary>
    public static bool IsBigScreen
    {
        get
        {
            // Unity reports dpi as 0 when it cannot determine it, and returning false here also
            // avoids dividing by zero.
            if (Screen.dpi == 0f)
            {
                return false;
            }

            float width = Screen.width;
            float height = Screen.height;
            float diag = Mathf.Sqrt(width * width + height * height);
            float size = diag/Screen.dpi;
            return size >= 6f;
        }
    }
}
