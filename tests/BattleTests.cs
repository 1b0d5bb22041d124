/*
 * Plays the battle scenes end to end through a Session that takes typed commands (waits, taps on
 * named objects, holds at screen points, keys, drags) and returns the text they produce.
 * Assertions read both that text and game state such as PlayerPrefs and the controllers' static
 * instances. Small helpers chain the usual paths: reaching the stage pane, clearing the tutorial,
 * winning level 1, and restarting from the pause window. Each test opens its own Session in a
 * using block so it is disposed when the test ends. The one test that needs saved progress passes
 * false, sets PlayerPrefs, and only then calls Program.Start.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The battle (jobs 8 to 15), driven from the menu through example/'s scenes with typed commands.
/// Level 1 sends three zombies, one every 1.5 s, from 6 to 12 units ahead; a hold on the right third
/// of the screen fires at them. The wave manager comes 1 s after the last tutorial tap.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// The trailing space lets a hold length be appended, so Fire + "4" becomes "hold 1200 360 4".
    /// </summary>
    const string Fire = "hold 1200 360 ";

    /// <summary>From the start to the stages pane, tapping as a user does.</summary>
    static string ToStages(Session s)
    {
        // The first wait lets the loading screen pass. Play, Normal and two Nexts then walk Game
        // Modes, Weapons and Genetic to reach Stages, the same path MenuTests checks pane by pane.
        return s.Do("wait 3", "tap Play", "tap Normal", "tap Next", "tap Next");
    }

    /// <summary>Taps through the five tutorial steps and waits until the wave manager is there.</summary>
    static string SkipTutorial(Session s)
    {
        return s.Do("tap Tutorial", "tap Tutorial", "tap Tutorial", "tap Tutorial", "tap Tutorial", "wait 1");
    }

    /// <summary>Plays level 1 of a first game to a win: tutorial, then firing until the window opens.</summary>
    static string WinLevelOne(Session s)
    {
        // Four seconds of fire clears level 1's three zombies, and the 1.5 s wait gives the win
        // window time to open. The returned string is the joined output of every step.
        return s.Do("tap Stage1") + SkipTutorial(s) + s.Do(Fire + "4", "wait 1.5");
    }

    /// <summary>Leaves the game through the pause window and starts level 1 again.</summary>
    static string QuitAndReplay(Session s)
    {
        // Each call starts one more game; the offer and rating tests count games this way.
        return s.Do("key Escape", "tap Menu", "tap Stage1");
    }

    /// <summary>Waits in steps of a quarter second, at most the given time, until the condition holds.</summary>
    static bool Until(Session s, System.Func<bool> condition, float seconds)
    {
        // The condition is checked before each quarter-second wait and once more at the end. A
        // limit of 10 allows at most 40 waits, and a condition that already holds returns true
        // with no wait at all.
        for (float t = 0; t < seconds && !condition(); t += 0.25f)
            s.Do("wait 0.25");
        return condition();
    }

    /// <summary>The share of a bar's fill left, as the player sees it (the scene's fill is 2 wide).</summary>
    static float Fill(BarController bar)
    {
        // A full bar has a scale of 2 and gives 1, and an empty bar gives 0.
        return bar.fill.transform.localScale.x / 2;
    }

    [Fact]
    public void FirstGameShowsTheTutorialThenGrenadeAndGunKillTheWaves()
    {
        using var s = new Session();
        ToStages(s);
        // The tutorial text only shows because this is a first game: the tutorial pref has not
        // been set to 1 yet.
        Assert.Contains("text Tutorial Text: STAMINA: if you run out of it, / you will lose", s.Do("tap Stage1", "show"));

        // Two zombies are out 1.7 s after the wave manager comes; the grenade takes both.
        SkipTutorial(s);
        string grenade = s.Do("wait 1.2", "tap Grenade", "show");
        Assert.DoesNotContain("Tutorial", grenade);
        Assert.Contains("text Enemy Left: Enemies left: 1", grenade);
        // The grenade countdown starts just after the throw; the later check of 1 to 58 shows it
        // has moved on but not finished.
        Assert.Contains("text Grenade Time: 59 s.", grenade);
        Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.tutorial));

        string shot = s.Do(Fire + "2", "show");
        Assert.Contains("text Enemy Left: Enemies left: 0", shot);
        // A clip no longer at 30 proves the two seconds of fire spent ammo.
        Assert.DoesNotContain("text Gun Clip: 30", shot);
        // This reads the number before the first space of the text, such as 57 from "57 s.".
        Assert.InRange(int.Parse(GameInterface.instance.grenadeTimeText.text.Split(' ')[0]), 1, 58);
    }

    [Fact]
    public void ZombiesThatReachThePlayerTakeArmorThenHealthAndTheLossWindowOpens()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        SkipTutorial(s);
        GameInterface game = GameInterface.instance;

        // Armor drops first while health stays full, which shows that hits take armor before
        // health.
        Assert.True(Until(s, () => Fill(game.armorBar) < 1, 10));
        Assert.Equal(1, Fill(game.healthBar));
        Assert.True(game.leftBlood.blood.gameObject.activeSelf || game.rightBlood.blood.gameObject.activeSelf);

        // Health only starts to fall once armor has reached zero.
        Assert.True(Until(s, () => Fill(game.healthBar) < 1, 10));
        Assert.Equal(0, Fill(game.armorBar));

        Assert.True(Until(s, () => game.looseWindowNormal.activeSelf, 20));
        string loss = s.Do("show");
        Assert.Contains("text Loss Window Title: YOU LOSE", loss);
        Assert.Contains("button Restart", loss);
        // A loss saves no progress, so the level pref stays at 0.
        Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.level));
    }

    [Fact]
    public void EscapePausesTheGameAndResumesItAndPauseLeadsToTheMenu()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        SkipTutorial(s);
        // The position is recorded to prove that zombies freeze during the pause.
        Vector3 before = GameObject.Find("Zombie1").transform.position;

        // While paused, a one-second hold of fire and a one-second wait change nothing: the clip
        // stays full and Zombie1 stays put.
        string paused = s.Do("key Escape", Fire + "1", "wait 1", "show");
        Assert.Contains("text Pause Title: PAUSE", paused);
        Assert.Contains("button Resume", paused);
        Assert.Contains("text Gun Clip: 30", paused);
        Assert.Equal(before, GameObject.Find("Zombie1").transform.position);

        // A second Escape resumes the game, and the same hold now spends ammo.
        string resumed = s.Do("key Escape", Fire + "0.5", "show");
        Assert.DoesNotContain("PAUSE", resumed);
        Assert.DoesNotContain("text Gun Clip: 30", resumed);

        // The pause window's Menu button leaves the battle. Level 1 is still unwon, so it is the
        // selected stage.
        string menu = s.Do("tap Resume", "key Escape", "show", "tap Menu", "show");
        Assert.Contains("Scene menu loaded", menu);
        Assert.Contains("text Stage1 mark: selected", menu);
    }

    [Fact]
    public void WinningLevelOneSavesItOpensTheWinWindowAndTheMapShowsStageTwo()
    {
        using var s = new Session();
        ToStages(s);
        string win = WinLevelOne(s) + s.Do("show");
        Assert.Contains("text Win Window Title: YOU WIN", win);
        Assert.Contains("button Next", win);
        // Winning level 1 saves 1 as the level reached.
        Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.level));

        // Map returns to the menu, where the next unplayed stage is selected and the won one is
        // marked done.
        string map = s.Do("tap Map", "wait 0.5", "show");
        Assert.Contains("Scene menu loaded", map);
        Assert.Contains("text Stage2 mark: selected", map);
        Assert.Contains("text Stage1 mark: done", map);
    }

    [Fact]
    public void SurvivalStoresTheScoreSignedOutAndSendsItSignedIn()
    {
        using var s = new Session();
        // This is the same path as ToStages but with Survival in place of Normal.
        s.Do("wait 3", "tap Play", "tap Survival", "tap Next", "tap Next");
        SkipTutorial(s);
        // Three seconds of fire scores some points before the zombies win.
        s.Do(Fire + "3");
        GameInterface game = GameInterface.instance;
        // The window's Start, a frame after it opens, stores or sends the score.
        Assert.True(Until(s, () => game.looseWindowSurvival.activeSelf, 40));
        s.Do("wait 0.1");
        int score = PlayerPrefs.GetInt(Global.PlayerPrefsName.score);
        // In the first game the score is kept in PlayerPrefs and shown in the window.
        Assert.True(score > 0);
        Assert.Contains("text Score: Your score: " + score, s.Do("show"));

        // After Leaderboards has been tapped, the second game's score goes out through GPS rather
        // than into PlayerPrefs, so the stored score stays the first one.
        Assert.Contains("GPS: leaderboard shown", s.Do("tap Leaderboards"));
        s.Do("tap Restart");
        // Restart builds a new game, so the interface instance must be read again.
        game = GameInterface.instance;
        s.Do(Fire + "3");
        // Points are read as soon as firing stops, and the sent score must equal them.
        int points = PlayerController.instance.points;
        Assert.True(Until(s, () => game.looseWindowSurvival.activeSelf, 40));
        s.Do("wait 0.1");
        Assert.Contains("GPS: score " + points + " sent", s.Output);
        Assert.Equal(score, PlayerPrefs.GetInt(Global.PlayerPrefsName.score));
    }

    [Fact]
    public void TheOneTimeOfferComesOnTheFourthGameBeforeTheMap()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        // Together with the first Stage1 tap, these three restarts make the fourth game.
        QuitAndReplay(s);
        QuitAndReplay(s);
        QuitAndReplay(s);
        SkipTutorial(s);
        s.Do(Fire + "4", "wait 1.5");

        // Map opens the offer in place of the menu, and the win window is gone.
        string offer = s.Do("tap Map", "show");
        Assert.Contains("text Offer Price: $4.99", offer);
        Assert.Contains("button Buy", offer);
        Assert.DoesNotContain("YOU WIN", offer);
        Assert.Contains("Scene menu loaded", s.Do("tap Close", "wait 0.5"));
    }

    [Fact]
    public void AnInterstitialFollowsAnOddGameButNoneOnceAdsAreBoughtOff()
    {
        // Two separate using blocks dispose the first Session before the second starts, so each
        // begins from its own state.
        using (var s = new Session())
        {
            ToStages(s);
            // The first game counts as odd, so an in-game interstitial follows the win.
            Assert.Contains("MoPub: interstitial in-game shown", WinLevelOne(s));
        }
        using (var s = new Session())
        {
            // With this flag set, purchases succeed instead of logging "not paid", as MenuTests
            // shows.
            Unibiller.paidByTest = true;
            s.Do("wait 3", "tap Play", "tap Normal", "tap Gun buy", "tap Bought OK", "tap Next", "tap Next");
            // Buying the gun turns ads off.
            Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.noAds));
            string win = WinLevelOne(s) + s.Do("show");
            Assert.Contains("YOU WIN", win);
            Assert.DoesNotContain("interstitial in-game shown", win);
        }
    }

    [Fact]
    public void TheRatingPromptComesAfterTheSecondGameAndAnAnswerIsStored()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        // QuitAndReplay starts the second game, and the prompt appears once that game is won.
        string second = QuitAndReplay(s) + SkipTutorial(s) + s.Do(Fire + "4", "wait 1.5");
        Assert.Contains("Rating: dialog shown", second);
        Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.rated));
        // Even a "No" answer counts, and it is stored as 1.
        s.Do("rate No");
        Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.rated));
    }

    [Fact]
    public void AVideoUnlockedGunGivesGunTwoAndVideoHealthOneAndAHalf()
    {
        using var s = new Session();
        ToStages(s);
        WinLevelOne(s);
        Assert.Contains("text Purchase Name: Assault Rifle", s.Do("show"));
        // Three Purchase taps move the offer on from the rifle to Extra Health, and a fourth takes
        // that too.
        string videos = s.Do("tap Purchase", "tap Purchase", "tap Purchase", "show");
        Assert.Contains("text Purchase Name: Extra Health", videos);
        s.Do("tap Purchase");

        string next = s.Do("tap Next", "show");
        Assert.Contains("Scene sc2 loaded", next);
        // Both video unlocks carry into level 2: the clip holds 40 and gun2 is present.
        Assert.Contains("text Gun Clip: 40", next);
        Assert.NotNull(GameObject.Find("gun2"));
        Assert.Equal(150, PlayerController.instance.GetHP());
    }

    [Fact]
    public void WhilePausedNoZombieHitsThePlayer()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        SkipTutorial(s);
        // Unpaused, armor falls within ten seconds (as the armor-and-health test shows), so eight
        // seconds of pause is a real test; the armor must still read 25.
        s.Do("key Escape", "wait 8");
        Assert.Equal(25, PlayerController.instance.GetArmor());
    }

    [Fact]
    public void RadarShowsTheZombiesAndAfterLookingAwayTheGunMissesThenReloads()
    {
        using var s = new Session();
        ToStages(s);
        s.Do("tap Stage1");
        SkipTutorial(s);
        s.Do("wait 1");
        // There is one non-null radar dot for each enemy in the wave's list.
        Assert.Equal(WavesController.instance.enemyList.Count, System.Array.FindAll(Navigator.dots, d => d != null).Length);

        float yaw = PlayerController.instance.transform.eulerAngles.y;
        // Dragging from the left edge to the middle of the screen turns the player more than 30
        // degrees.
        s.Do("drag 0 360 to 850 360");
        Assert.True(PlayerController.instance.transform.eulerAngles.y > yaw + 30);
        // With the player turned away, 6.5 s of fire empties the clip, and all three zombies are
        // still left.
        string empty = s.Do(Fire + "6.5", "show");
        Assert.Contains("text Gun Clip: 0", empty);
        Assert.Equal(3, WavesController.instance.GetEnemyLeftCount());
        // Two seconds later the clip has reloaded to 30.
        Assert.Contains("text Gun Clip: 30", s.Do("wait 2", "show"));
    }

    [Fact]
    public void LateLevelsGetFogRainAndTheirColourAndWideScreensPushTheSidesOut()
    {
        using var s = new Session(false);
        // These prefs are written before Program.Start, so the start reads level 21 and treats the
        // tutorial as done.
        PlayerPrefs.SetInt(Global.PlayerPrefsName.level, 21);
        PlayerPrefs.SetInt(Global.PlayerPrefsName.tutorial, 1);
        Program.Start();
        // The first Stage21 tap selects the stage and the second plays it.
        s.Do("wait 3", "tap Play", "tap Normal", "tap Next", "tap Next", "tap Stage21", "tap Stage21");
        GameInterface game = GameInterface.instance;
        Assert.True(GameObject.Find("Rain") != null && GameObject.Find("Flare") != null);
        // The expected colour is written as 0 to 255 channel values divided by 255.
        Assert.Equal(new Color(109f / 255f, 125f / 255f, 133f / 255f), game.sandbaxRenderer.material.color);
        Assert.True(game.fadeController.gameObject.activeSelf);
        // The fade object is gone by 2.1 s.
        s.Do("wait 2.1");
        Assert.False(game.fadeController.gameObject.activeSelf);

        // 16:9 is wider than the 4:3 design by (16/9 - 4/3) x the camera's half-height of 5.
        Assert.Equal(ScreenRatio.Ratio169, Device.ScreenAspect);
        // The numbers work out as (1.778 - 1.333) x 5 = 2.22, compared to two decimal places.
        Assert.Equal(-2.22f, GameObject.Find("Left Side").transform.localPosition.x, 2);
        Assert.Equal(2.22f, GameObject.Find("Right Side").transform.localPosition.x, 2);
    }
}
