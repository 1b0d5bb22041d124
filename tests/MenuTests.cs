/*
 * Drives the start screen and the menu panes through a Session's typed commands. Checks use the
 * returned text and saved state such as PlayerPrefs, the controllers' instances and Host's quit
 * flag. EmptyLevels registers sc1 to sc10 as scenes that build nothing, so tapping into a level
 * only has to load one. X formats numbers with the invariant culture, so a point typed into a
 * command always uses a dot. Tests that need saved progress create the Session with false, set
 * PlayerPrefs, then call Program.Start; Unibiller.paidByTest turns purchases from unpaid to paid.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the menu (jobs 1 to 7 and 16), driven through example/'s scenes with typed
/// commands. The first video is ready about 6.5 s after the start (3 s after the entry ad).
/// </summary>
public class MenuTests
{
    // The battle scenes have their own tests; here a level only has to be asked for.
    static void EmptyLevels()
    {
        // These are registered after the Session exists but before any level is tapped; in the
        // stages test this comes after Program.Start.
        for (int i = 1; i <= 10; i++)
            Host.RegisterScene("sc" + i, () => { });
    }

    static string X(float value)
    {
        // For example, 0.5 stays "0.5" and never becomes "0,5" under a comma culture.
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Fact]
    public void StartShowsLoadingDotsThenTheMenuWithTheEntryAd()
    {
        using var s = new Session();
        // Loading starts with one dot and shows three after 0.4 s, and a Play tap during loading
        // does not open Game Modes.
        Assert.Contains("text Loading text: Loading.", s.Do("show"));
        string loading = s.Do("wait 0.4", "tap Play", "show");
        Assert.Contains("text Loading text: Loading...", loading);
        Assert.DoesNotContain("Game Modes", loading);

        // By three seconds the loading text is gone and the entry interstitial has been shown.
        string menu = s.Do("wait 3", "show");
        Assert.Contains("MoPub: interstitial entry shown", menu);
        Assert.DoesNotContain("Loading text", menu);
        Assert.False(MenuController.instance.collider.activeSelf);
        Assert.Contains("text Pane name: Game Modes", s.Do("tap Play", "show"));
    }

    [Fact]
    public void PanesGoForwardAndBackAndEscapeOnTheMainPaneAsksToQuit()
    {
        using var s = new Session();
        EmptyLevels();
        s.Do("wait 3");
        Assert.Contains("text Pane name: Game Modes", s.Do("tap Play", "show"));
        Assert.Contains("text Pane name: Weapons", s.Do("tap Normal", "show"));
        Assert.Contains("text Pane name: Genetic", s.Do("tap Next", "show"));
        Assert.Contains("text Pane name: Stages", s.Do("tap Next", "show"));
        // Back and Escape both step one pane backwards, and two more Escapes reach the main pane
        // with its Play button.
        Assert.Contains("text Pane name: Genetic", s.Do("tap Back", "show"));
        Assert.Contains("text Pane name: Weapons", s.Do("key Escape", "show"));
        Assert.Contains("button Play", s.Do("key Escape", "key Escape", "show"));
        Assert.Contains("text Pane name: Settings", s.Do("tap Settings", "show"));
        Assert.Contains("GPS: leaderboard shown", s.Do("tap Back", "tap Leaderboards"));

        string quit = s.Do("key Escape", "show");
        Assert.Contains("text Popup question: Are you sure you want to quit?", quit);
        Assert.Contains("text Left button text: YES", quit);
        Assert.Contains("text Right button text: NO", quit);
        // While the quit popup is up, tapping Play does not open a pane.
        Assert.DoesNotContain("Game Modes", s.Do("tap Play", "show"));
        // NO closes the popup without quitting, and YES then quits.
        Assert.DoesNotContain("Popup question", s.Do("tap Right button", "show"));
        Assert.False(Host.quit);
        Assert.Contains("Application quit", s.Do("key Escape", "tap Left button"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void SurvivalIsMarkedAndLeavingTheGeneticPaneStartsSc1()
    {
        using var s = new Session();
        EmptyLevels();
        // Survival opens the Weapons pane, and Back shows Game Modes with only Survival marked.
        string modes = s.Do("wait 3", "tap Play", "tap Survival", "tap Back", "show");
        Assert.Contains("text Survival selected: selected", modes);
        Assert.DoesNotContain("Normal selected", modes);
        // Survival, Next, Next goes Weapons, then Genetic, then straight into sc1, skipping
        // Stages.
        Assert.Contains("Loading scene sc1", s.Do("tap Survival", "tap Next", "tap Next"));
        Assert.True(Global.survival);
    }

    [Fact]
    public void SlidersStoreAndApplyMusicSoundAndSensitivity()
    {
        using var s = new Session();
        s.Do("wait 3", "tap Settings");
        // The bars run from x -3 to 3: 748 px is x 1.5 (three quarters), 0 px clamps to the left end.
        string settings = s.Do("drag Music knob to 748 504", "drag Sound knob to 0 396", "drag Sensitivity knob to 1270 288", "show");
        // Here 748 px is x 1.5 on the bar, which gives 0.75.
        Assert.Equal(0.75f, PlayerPrefs.GetFloat(Global.PlayerPrefsName.musicVolume), 2);
        // The menu music's source plays at the stored 0.75 times 0.25, which is 0.1875.
        Assert.Equal(0.1875f, MenuController.instance.GetComponent<AudioSource>().volume, 2);
        // The default of 1 makes this check fail if the key was never written.
        Assert.Equal(0f, PlayerPrefs.GetFloat(Global.PlayerPrefsName.soundVolume, 1));
        Assert.Equal(0f, TouchButtonSound.instance.GetComponent<AudioSource>().volume);
        // At 1270 px the knob sits at the far right, which gives the top value of 10.
        Assert.Equal(10, PlayerPrefs.GetInt(Global.PlayerPrefsName.lookSensitive));
        Assert.Contains("text Sensitivity value: 10", settings);
    }

    [Fact]
    public void SensitivityKnobTappedInPlaceKeepsItsValue()
    {
        using var s = new Session();
        Assert.Contains("text Sensitivity value: 5", s.Do("wait 3", "tap Settings", "show"));
        Assert.Contains("text Sensitivity value: 5", s.Do("tap Sensitivity knob", "show"));
        // The default of 5 lets this pass whether the tap writes 5 or writes nothing.
        Assert.Equal(5, PlayerPrefs.GetInt(Global.PlayerPrefsName.lookSensitive, 5));
    }

    [Fact]
    public void VideoUnlockStoresItsTimeAndShowsTheCountdown()
    {
        using var s = new Session();
        // The seven-second wait passes the point where the first video is ready, so the video
        // plays and the grenade is granted.
        string bought = s.Do("wait 7", "tap Armory", "tap Grenade video", "show");
        Assert.Contains("MoPub: video video shown", bought);
        Assert.Contains("text Bought top: You receive Quick Grenade", bought);
        Assert.Contains("text Bought bottom: for 10 minutes", bought);
        // The unlock stores a time string, which must not be empty.
        Assert.NotEqual("", PlayerPrefs.GetString(Global.PlayerPrefsName.grenadeTime));

        string shop = s.Do("tap Bought OK", "wait 2", "show");
        Assert.DoesNotContain("Bought top", shop);
        // The countdown starts from ten minutes, so after about two seconds it reads 09:5x.
        Assert.Contains("text Grenade countdown: 09:5", shop);
        // Only the grenade is unlocked: its price is still shown, and the gun still offers a
        // video.
        Assert.Contains("text Grenade price: $0.99", shop);
        Assert.Contains("text Gun video label: Watch a video to unlock", shop);
    }

    [Fact]
    public void ShopWithoutVideoOrInternetShowsItsPopups()
    {
        using var s = new Session();
        // After only three seconds no video is ready yet, so the video tap shows a popup.
        Assert.Contains("text Popup text: No video available", s.Do("wait 3", "tap Armory", "tap Gun video", "show"));
        Assert.DoesNotContain("Popup text", s.Do("tap Popup OK", "show"));
        // With the network off, buying health shows the no-internet popup instead of going to
        // Unibill.
        Assert.Contains("text Popup text: No internet connection", s.Do("net off", "tap Next", "tap Health buy", "show"));
        Assert.Contains("text Pane name: Weapons", s.Do("key Escape", "key Escape", "show"));
    }

    [Fact]
    public void PurchaseUnpaidChangesNothingAndPaidUnlocksForever()
    {
        using var s = new Session();
        string unpaid = s.Do("wait 3", "tap Armory", "tap Gun buy", "show");
        // An unpaid purchase only logs the item and price; the gun pref stays 0 and no bought
        // window opens.
        Assert.Contains("Unibill: Gun ($1.99) not paid", unpaid);
        Assert.DoesNotContain("Bought top", unpaid);
        Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.gun));

        Unibiller.paidByTest = true;
        Assert.Contains("text Bought bottom: forever", s.Do("tap Gun buy", "show"));
        string shop = s.Do("tap Bought OK", "show");
        Assert.Contains("text Gun owned: OWNED", shop);
        Assert.DoesNotContain("Gun price", shop);
        // A paid gun also writes the no-ads pref.
        Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.noAds));
    }

    [Fact]
    public void PurchaseBarOffersAVideoThenComesBackWithTheNextOffer()
    {
        using var s = new Session();
        Transform bar = null;
        Assert.Contains("text Bar bottom: ASSAULT RIFLE", s.Do("wait 7", "tap Play", "wait 1", "show"));
        bar = GameObject.Find("Purchase bar").transform;
        // The bar is on screen at x 0 once the first video is ready.
        Assert.Equal(0f, bar.position.x, 2);

        Assert.Contains("text Bought top: You receive Assault Rifle", s.Do("tap Purchase bar", "wait 1", "show"));
        // After the tap the bar has slid to x -14, and the rifle's unlock time is saved.
        Assert.Equal(-14f, bar.position.x, 2);
        Assert.NotEqual("", PlayerPrefs.GetString(Global.PlayerPrefsName.gunTime));

        // After OK the bar comes back to x 0 with the next offer.
        Assert.Contains("text Bar bottom: QUICK GRENADE", s.Do("tap Bought OK", "wait 1", "show"));
        Assert.Equal(0f, bar.position.x, 2);
    }

    [Fact]
    public void StagesFollowSavedProgressAndTheSelectedOnePlaysItsScene()
    {
        using var s = new Session(false);
        PlayerPrefs.SetInt(Global.PlayerPrefsName.level, 3);
        Program.Start();
        EmptyLevels();
        string stages = s.Do("wait 3", "tap Play", "tap Normal", "tap Next", "tap Next", "show");
        // With level 3 saved, stages 1 to 3 read done, 4 is selected, and 5 is locked with no
        // number shown.
        Assert.Contains("text Stage3 mark: done", stages);
        Assert.Contains("text Stage4 mark: selected", stages);
        Assert.Contains("text Stage5 mark: locked", stages);
        Assert.DoesNotContain("Stage5 number", stages);

        // Tapping the locked Stage5 changes nothing, while Stage2 takes the selection; Stage4,
        // which was selected, now reads done.
        stages = s.Do("tap Stage5", "tap Stage2", "show");
        Assert.Contains("text Stage2 mark: selected", stages);
        Assert.Contains("text Stage4 mark: done", stages);
        Assert.Contains("text Stage5 mark: locked", stages);
        // A second tap on the selected stage loads its scene, and the stored index is one less
        // than the stage number.
        Assert.Contains("Loading scene sc2", s.Do("tap Stage2"));
        Assert.Equal(1, Global.currentLevelIndex);
        Assert.False(Global.survival);
    }

    [Fact]
    public void StageOfferBuysAndMovesToTheNextOffer()
    {
        using var s = new Session();
        Unibiller.paidByTest = true;
        string offer = s.Do("wait 3", "tap Play", "tap Normal", "tap Next", "tap Next", "show");
        Assert.Contains("text Stage offer name: Assault Rifle", offer);
        Assert.Contains("text Stage offer price: $1.99", offer);
        // With paid purchases on, the offer is bought for good, and after OK the pane shows the
        // next offer.
        Assert.Contains("text Bought bottom: forever", s.Do("tap Stage offer", "show"));
        offer = s.Do("tap Bought OK", "show");
        Assert.Contains("text Stage offer name: Quick Grenade", offer);
        Assert.Contains("text Pane name: Stages", offer);
    }

    [Fact]
    public void TextsByKeyCursorKeysKeepAwakeAndButtonBounce()
    {
        using var s = new Session();
        Assert.Contains("text Gun video label: Watch a video to unlock", s.Do("wait 3", "tap Armory", "show"));
        bool cursor = Screen.showCursor, locked = Screen.lockCursor;
        // The H and L keys flip the cursor's visibility and its lock.
        s.Do("key H", "key L");
        Assert.NotEqual(cursor, Screen.showCursor);
        Assert.NotEqual(locked, Screen.lockCursor);
        // Pausing and resuming the app release and then acquire the keep-awake lock.
        Assert.Contains("KeepAppOnUnity.release()", s.Do("app pause"));
        Assert.Contains("KeepAppOnUnity.acquire()", s.Do("app resume"));

        // Spot gives the screen point of the named object, and X keeps the numbers in invariant
        // form in the command.
        Vector2 spot = Commands.Spot("Gun buy");
        Transform button = GameObject.Find("Gun buy").transform;
        // Mid-press the button shrinks to between 0.9 and 0.99 of its size, and half a second
        // later it is back to 1.
        s.Do("hold " + X(spot.x) + " " + X(spot.y) + " 0.05", "wait 0.05");
        Assert.InRange(button.localScale.x, 0.9f, 0.99f);
        s.Do("wait 0.5");
        Assert.Equal(1f, button.localScale.x);
    }
}
