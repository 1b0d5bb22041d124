/*
 * Decides when to show the rate dialog: TryShowing calls Show only when Global.gameCount is 2 or 6
 * and the rated preference is not 1, and Show hands off to RatingAndroid and returns its result.
 */
using UnityEngine;


public static class RatingManager {
    const string prefsKey = "Rate";

    public static bool hasPlayedAGame;

    static bool hasLaunchedEnoughTimes = false;
    public static bool hasRatedThisSession = false;

    static string shopType = "AND";
    static string samsungProductID = string.Empty;
    static string manualMarketLink = string.Empty;

    public static void Init() {
        InitPlugin();
        // The stored count drops by one per Init until it reaches 0, e.g. 3 becomes 2; at 0 or
        // below it is written back unchanged and hasLaunchedEnoughTimes is set.
        int launchTimes = PlayerPrefs.GetInt(prefsKey, 0);
        // Decrement launch times, so managed app can show dialog after specified count sessions
        if (launchTimes <= 0) {
            hasLaunchedEnoughTimes = true;
        } else {
            launchTimes--;
        }
        PlayerPrefs.SetInt(prefsKey, launchTimes);
    }

    public static bool TryShowing() {
        bool rated = PlayerPrefs.GetInt(Global.PlayerPrefsName.rated, 0) == 1;
        if (Global.gameCount == 2 || Global.gameCount == 6) {
            if (!rated) {
                return Show();
            }
        }

        return false;
    }

    static void InitPlugin() {
    }

    public static bool Show()
    {
        bool shown = false;
		// A manual store link, when set, takes priority over the shop type and product id.
		if (string.IsNullOrEmpty(manualMarketLink)) {
			shown = RatingAndroid.Show(shopType, samsungProductID);
		} else {
			shown = RatingAndroid.ShowWithManualLink(manualMarketLink);
		}
		return shown;
    }
}
