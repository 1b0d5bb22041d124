/*
 * Holds game state as static fields that persist across scene loads, plus the PlayerPrefs key
 * names shared by the settings, shop, tutorial and score code.
 */
using UnityEngine;

public static class Global
{
	public static int currentLevelIndex;
	public static bool gameOver =  false;
	public static int maxLookSensitive = 10;
	public static bool survival = false;

	/// <summary>
	/// Ten minutes. In ResultWindow, an item's video offer becomes available again only when its
	/// stored time is more than this old.
	/// </summary>
	public static System.TimeSpan lockTime = new System.TimeSpan(0, 10, 0);
	public static bool mapFirst = false;
	public static bool gameModeFirst = false;
	public static bool pause = false;
	public static bool adAvailable = false;

	/// <summary>
	/// Polled by GameInterface.Loading; the loading label keeps animating until this becomes true.
	/// </summary>
	public static bool loaderDone = false;
	/// <summary>
	/// ResultWindow shows the one-time offer when this is 4 or 10 and an interstitial when it is
	/// odd.
	/// </summary>
	public static int gameCount = 0;
	public static bool justRated = false;

	public static class PlayerPrefsName
	{
		public static string lookSensitive = "lookSensitive";
		public static string musicVolume = "musicVolume";
		public static string soundVolume = "soundVolume";

		public static string gun = "gun";
		public static string gunTime = "gunTime";

		public static string grenade = "grenade";
		public static string grenadeTime = "grenadeTime";

		public static string health = "health";
		public static string healthTime = "healthTime";

		public static string armor = "armor";
		public static string armorTime = "armorTime";

		public static string buyAll = "buyAll";

		public static string level = "level";
		public static string score = "score";
		
		public static string rated = "rated";

		public static string noAds = "noAds";
		public static string tutorial = "tutorial";
	}
}
