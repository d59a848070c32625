/*
 * The game's jobs, played as the example plays them: level 0 started through the engine stand-in's
 * Host and driven by touches, taps and frames; each test checks what the player sees or what the
 * game keeps. Then the rules that the jobs rest on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.States;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)] // the engine stand-in is static

public class GameTests
{
    /// <summary>
    /// Runs before each test, so every test starts from a fresh device: no saved keys, an English
    /// system language and chance seeded with 7, so that picks such as backgrounds and stages
    /// repeat from run to run. LANG is set again here because some tests change it, and otherwise
    /// the next test would inherit their language.
    /// </summary>
    public GameTests ()
    {
        PlayerPrefs.DeleteAll (); // what the device keeps
        Environment.SetEnvironmentVariable ("LANG", "en_US.UTF-8");
        LanguageManager.Instance.ChangeLanguage ("en"); // as a fresh start has it
        UnityEngine.Random.seed = 7;
    }

    private static void StartToMenu ()
    {
        Host.Start (Level.Build);
        // The menu appears between 2.9 s and 3.1 s after the start, as the first test checks, so
        // 3.2 s is just past it.
        Host.Wait (3.2f); // past the logo
    }

    private static T Get<T> (string name) where T : Component
    {
        return GameObject.Find (name).GetComponent<T> ();
    }

    /// <summary>
    /// The GUI call of the last frame with that text or texture, or null.
    /// </summary>
    private static Drawing Drawn (string shown)
    {
        return Host.Drawn.FirstOrDefault (drawing => drawing.text == shown || drawing.texture == shown);
    }

    private static void Tap (string shown)
    {
        Rect button = Drawn (shown).rect;
        Host.Click (button.x + button.width / 2, button.y + button.height / 2);
    }

    /// <summary>
    /// The screen is 2/3 of the layout on both axes (720/1080 = 1280/1920), so TapHome's (540,
    /// 1728) becomes a click at (360, 1152).
    /// </summary>
    private static void TapLayout (float x, float y) // a point of the 1080x1920 layout
    {
        Host.Click (x * 2 / 3, y * 2 / 3);
    }

    private static void TapHome ()
    {
        TapLayout (540, 1728);
    }

    /// <summary>
    /// Starts a round and drags the player to (10, 10), out of every obstacle's way.
    /// </summary>
    private static ObstacleController PlayHidden ()
    {
        StartToMenu ();
        // The player is grabbed at the screen centre. The move of 1280 pixels on each axis is 10
        // world units, because the camera fits 10 units into the 1280-pixel height, which gives
        // 128 pixels a unit.
        Host.Touch (360, 640);
        Host.Move (1640, -640);
        return Get<ObstacleController> ("ObstaclePrefab");
    }

    private static void PlayAndLose ()
    {
        Host.Touch (360, 640);
        Host.Release ();
        Host.Wait (1); // the results panel has slid in
    }

    /// <summary>
    /// Seeds chance so that the next Random.Range (min, max) gives wanted.
    /// </summary>
    private static void SeedFor (int min, int max, int wanted)
    {
        // Tries seeds 0, 1, 2 and so on. The seed that gives wanted has already had its first draw
        // used by the loop's test, so it is set once more to restart its sequence. The loop never
        // ends if wanted lies outside [min, max).
        int seed = 0;
        for (UnityEngine.Random.seed = seed; UnityEngine.Random.Range (min, max) != wanted; UnityEngine.Random.seed = ++seed)
        {
        }
        UnityEngine.Random.seed = seed;
    }

    private static void RunUntil (Func<bool> done, float seconds)
    {
        // One frame is 1/60 s, so for example 10 seconds allows up to 600 frames. The loop stops
        // early once done holds, and the assert after it fails the test if done still does not
        // hold when the frames run out.
        for (int frames = (int)(seconds * 60); frames > 0 && !done (); frames--)
        {
            Host.Frame ();
        }
        Assert.True (done ());
    }

    [Fact]
    public void StartShowsTheLogoTriesSignInThenOpensTheMenu ()
    {
        Host.Start (Level.Build);
        Host.Frame ();
        Rect logo = Drawn ("alnemexLogo").rect;
        Assert.Equal (720f, logo.width, 0.01f); // the 1080x1920 layout on a 720x1280 screen
        Assert.Equal (1280f, logo.height, 0.01f);
        Assert.Contains ("Authorization: False", Host.Log);
        Host.Wait (2.9f);
        Assert.DoesNotContain ("Main Menu", Host.Log);
        Host.Wait (0.2f);
        Assert.Contains ("Main Menu", Host.Log);
    }

    [Fact]
    public void TheMenuShowsABackgroundAndTheHelpPictureLoadsAnAdAndQuits ()
    {
        StartToMenu ();
        Assert.Contains (Get<GUITexture> ("BackgroundSpace").texture.name, new[] { "BG/1", "BG/2" });
        Assert.NotNull (Drawn ("Localization/en/Help.Key"));
        Assert.Contains ("Ads: load interstitial YOUR_INTERSTITIAL_ID", Host.Log);
        Tap ("Quit");
        Assert.True (Host.Quit);
    }

    [Fact]
    public void TheFbFlagAddsThreeBackgrounds ()
    {
        StartToMenu ();
        BGChanger changer = Get<BGChanger> ("BackgroundSpace");
        // 60 calls of SetBG are enough to see every background the changer can choose. The set of
        // distinct r values is sorted, so the result can be compared as an exact array.
        Func<int[]> picked = () => Enumerable.Range (0, 60).Select (i => { changer.SetBG (); return changer.r; }).Distinct ().OrderBy (r => r).ToArray ();
        Assert.Equal (new[] { 1, 2 }, picked ());
        PlayerPrefs.SetInt ("fb", 1);
        Assert.Equal (new[] { 1, 2, 3, 4, 5 }, picked ());
    }

    [Fact]
    public void ATouchOnThePlayerStartsARoundOfTwentyObstaclesAndMusic ()
    {
        List<GameObject> obstacles = PlayHidden ().obstacles;
        AudioSource music = Get<AudioSource> ("GameManager");
        music.volume = 0.1f; // as the results screen leaves it
        Assert.Single (obstacles);
        Assert.Matches ("^Audio: play Audio/[123]$", Host.Log.Single (line => line.StartsWith ("Audio: play")));
        Host.Wait (0.95f);
        // One obstacle comes at the touch and one more at each of 0.3, 0.6 and 0.9 s, which makes
        // 4 after 0.95 s.
        Assert.Equal (4, obstacles.Count); // 0.3 s apart
        // The volume starts at 0.1 and gains 0.3 × 0.95 ≈ 0.285, which gives about 0.385.
        Assert.InRange (music.volume, 0.35f, 0.45f); // fading in by 0.3 a second
        Host.Wait (6);
        Assert.Equal (20, obstacles.Count);
    }

    [Fact]
    public void ThePlayerFollowsTheFinger ()
    {
        StartToMenu ();
        // The grab is 10 pixels off the centre on each axis. The player still ends at exactly (1,
        // 1), so the drag keeps that offset instead of putting the player's centre under the
        // finger, which would shift it by 10/128 ≈ 0.08 units.
        Host.Touch (370, 650); // a little off the player's centre
        // The move is 128 pixels on each axis, which is one world unit.
        Host.Move (498, 522); // one world unit right and up
        Vector3 at = GameObject.Find ("Player").transform.position;
        Assert.Equal (1f, at.x, 0.001f);
        Assert.Equal (1f, at.y, 0.001f);
    }

    [Fact]
    public void ATouchBesideThePlayerNeitherStartsNorDrags ()
    {
        StartToMenu ();
        Host.Touch (420, 640);
        Host.Move (500, 640);
        Assert.DoesNotContain ("PLAYSTATE", Host.Log);
        Assert.Equal (0f, GameObject.Find ("Player").transform.position.x);
    }

    [Fact]
    public void ObstaclesThatGetPastThePlayerScore ()
    {
        ObstacleController obstacles = PlayHidden ();
        RunUntil (() => obstacles.obstacleStart != "top", 10);
        Assert.Equal (200f, Get<MainScore> ("ScoreCounter").mainScore, 0.01f); // 20 x speed 0.1 x 100
    }

    [Theory]
    [InlineData ("top", "Bot", 10f)]
    [InlineData ("top", "Top", 0f)]
    [InlineData ("bottom", "Top", 10f)]
    [InlineData ("left", "Right", 5f)]
    [InlineData ("right", "Left", 5f)]
    [InlineData ("topbottom", "Top", 5f)]
    [InlineData ("leftright", "Right", 2.5f)]
    public void AnObstacleEnteringAZoneScoresByStage (string stage, string zone, float points)
    {
        StartToMenu ();
        Get<ObstacleController> ("ObstaclePrefab").obstacleStart = stage;
        // A copy of the "Obstacle" object put on the zone's position is inside the zone on the
        // next frame. The points depend on both the stage and the zone: "top" scores at Bot but
        // not at Top, and the combined stages score less per zone.
        UnityEngine.Object.Instantiate (GameObject.Find ("Obstacle"), GameObject.Find (zone).transform.position, Quaternion.identity);
        Host.Frame ();
        Assert.Equal (points, Get<MainScore> ("ScoreCounter").mainScore, 0.001f);
    }

    [Fact]
    public void DestroyObstaclesLeavesNoObstacleInTheLevel ()
    {
        StartToMenu ();
        Host.Touch (360, 640);
        Host.Wait (1);
        ObstacleController obstacles = Get<ObstacleController> ("ObstaclePrefab");
        obstacles.DestroyObstacles ();
        Assert.Empty (obstacles.obstacles);
        Assert.Null (GameObject.Find ("Obstacle1"));
    }

    [Fact]
    public void TheStagesRunInTurnThenTheBossStageComesFaster ()
    {
        ObstacleController obstacles = PlayHidden ();
        List<string> stages = new List<string> { obstacles.obstacleStart };
        RunUntil (() =>
        {
            if (obstacles.obstacleStart != stages.Last ())
            {
                stages.Add (obstacles.obstacleStart);
            }
            return obstacles.stageDone;
        }, 60);
        Assert.Equal (new[] { "top", "bottom", "left", "right", "topbottom", "leftright", "top" }, stages);
        Assert.True (Get<BossScript> ("GameManager").bossStage);
        // After the first pass through the six stages, the speed is 1.5 times the 0.1 that the
        // scoring test relies on.
        Assert.Equal (0.15f, obstacles.speed, 0.001f);
    }

    [Fact]
    public void TheFourBossesComeInTurnAndTheObstaclesGoOnAfterEach ()
    {
        ObstacleController obstacles = PlayHidden ();
        // The fifth boss is Boss0 again, which shows that the order starts over after the fourth
        // boss.
        string[] bosses = { "Boss0", "Boss1", "maze(Clone)", "SelfDirected(Clone)", "Boss0" }; // rain, block, maze, shots, rain again
        foreach (string boss in bosses)
        {
            RunUntil (() => obstacles.stageDone, 60);
            // A short wait lets the boss appear before it is looked up.
            Host.Wait (0.1f);
            Assert.NotNull (GameObject.Find (boss));
            RunUntil (() => !obstacles.stageDone, 30);
            // After each boss the obstacles start again, and their newest one moves down within a
            // single frame.
            float y = obstacles.lastObstacle.transform.position.y;
            Host.Frame ();
            Assert.True (obstacles.lastObstacle.transform.position.y < y);
        }
    }

    [Fact]
    public void TheSelfDirectedShotsHeadForThePlayer ()
    {
        ObstacleController obstacles = PlayHidden ();
        // Sets the counter straight to the shots boss, the fourth in the order the previous test
        // checks.
        Get<BossScript> ("GameManager").bossNumber = 3;
        RunUntil (() => obstacles.stageDone, 60);
        Host.Wait (0.1f);
        Vector3 shot = GameObject.Find ("SelfDirected(Clone)").rigidbody.velocity;
        Assert.True (shot.x > 0 && shot.y < 0); // the player hides up and to the right
    }

    [Fact]
    public void AHitExplodesAndShowsTheResultsASecondLater ()
    {
        StartToMenu ();
        Host.Touch (360, 640);
        Get<ObstacleController> ("ObstaclePrefab").obstacles[0].transform.position = Vector3.zero; // onto the player
        Host.Frame ();
        Assert.Contains ("Audio: one shot Audio/explosion", Host.Log);
        Assert.NotNull (GameObject.Find ("Bang(Clone)"));
        // The results come between 0.9 s and 1.1 s after the hit.
        Host.Wait (0.9f);
        Assert.DoesNotContain ("LOST", Host.Log);
        Host.Wait (0.2f);
        Assert.Contains ("LOST", Host.Log);
    }

    [Fact]
    public void LiftingTheFingerEndsTheRoundAtOnce ()
    {
        StartToMenu ();
        Host.Touch (360, 640);
        Host.Release ();
        Assert.Contains ("LOST", Host.Log);
    }

    [Fact]
    public void TheResultsShowAndKeepTheScoreCountTheGameAndFadeOut ()
    {
        PlayHidden ();
        GUITexture background = Get<GUITexture> ("BackgroundSpace"); // the round's, which the results fade
        AudioSource music = Get<AudioSource> ("GameManager");
        RunUntil (() => Get<MainScore> ("ScoreCounter").mainScore > 0, 10);
        Host.Release ();
        // One obstacle that gets past at speed 0.1 is worth 0.1 × 100 = 10 points. It is also the
        // first score, so it becomes the best score, is reported and is saved.
        Assert.NotNull (Drawn ("Score: 10"));
        Assert.NotNull (Drawn ("Best: 10"));
        Assert.Contains ("Leaderboard: report 10 to YOUR_LEADERBOARD_ID", Host.Log);
        Assert.Equal (10f, PlayerPrefs.GetFloat ("BestScore"));
        Assert.Equal (1, PlayerPrefs.GetInt ("gamesPlayed"));
        Assert.Contains ("Ads: load banner YOUR_BANNER_ID", Host.Log);
        Assert.True (Drawn ("GUI/results").rect.y < 0); // the panel starts above the screen
        Host.Wait (3);
        Assert.Equal (400f, Drawn ("GUI/results").rect.y, 0.01f); // and slides in to 600 of the layout
        Assert.Equal (0f, background.color.a);
        // The music that was faded in for the round is faded down again and then paused.
        Assert.True (music.volume < 0.1f);
        Assert.Contains (Host.Log, line => line.StartsWith ("Audio: pause"));
    }

    [Fact]
    public void ABestScoreNotBeatenStaysAndIsNotReported ()
    {
        PlayerPrefs.SetFloat ("BestScore", 50);
        StartToMenu ();
        PlayAndLose ();
        // A best score of 50 beats the 0 from this round, so the best shown and saved stays 50 and
        // nothing is reported.
        Assert.NotNull (Drawn ("Best: 50"));
        Assert.DoesNotContain (Host.Log, line => line.StartsWith ("Leaderboard: report"));
        Assert.Equal (50f, PlayerPrefs.GetFloat ("BestScore"));
    }

    [Fact]
    public void TheResultsButtonsOpenTheLeaderboardShareAndGoHome ()
    {
        StartToMenu ();
        PlayAndLose ();
        TapLayout (306, 1428); // leaderboard
        Assert.Contains ("Leaderboard: show", Host.Log);
        TapLayout (764, 1428); // share
        Assert.Contains ("Open URL: http://twitter.com/intent/tweet?text=I+scored+0+points+dodging+the+light!&lang=en", Host.Log);
        Assert.Equal (1, PlayerPrefs.GetInt ("tw"));
        BossScript boss = Get<BossScript> ("GameManager");
        boss.bossNumber = 2; // as a round that reached the bosses leaves it
        boss.bossStage = true;
        // Random.Range (1, 21) gives 1 to 20, and only the value 1 shows the ad.
        SeedFor (1, 21, 1); // the one time in 20 that the ad shows
        TapHome ();
        Assert.Contains ("Ads: show interstitial YOUR_INTERSTITIAL_ID", Host.Log);
        Assert.Equal ("Main Menu", Host.Log.Last ());
        Assert.Equal (0, boss.bossNumber);
        Assert.False (boss.bossStage);
        // The Twitter share set the "tw" flag, which gives the player the GG2 material back in the
        // menu.
        Assert.Equal ("GG2", Get<Renderer> ("Player").material.name); // the share reward
    }

    [Fact]
    public void HomeWithoutTheAdStillReturnsToTheMenu ()
    {
        StartToMenu ();
        PlayAndLose ();
        // Any value other than 1 skips the ad, and Home still leads to the menu.
        SeedFor (1, 21, 2);
        TapHome ();
        Assert.DoesNotContain ("Ads: show interstitial YOUR_INTERSTITIAL_ID", Host.Log);
        Assert.Equal ("Main Menu", Host.Log.Last ());
        Assert.NotNull (Drawn ("Quit"));
    }

    [Theory]
    [InlineData ("en_US.UTF-8", "GUI/Share/Facebook", "https://www.facebook.com/alnemexstudios")]
    [InlineData ("ru_RU.UTF-8", "GUI/Share/VK", "http://vk.com/AlnemexStudios")]
    public void TheHintsInviteToShareOrToOpenTheSocialPage (string lang, string button, string page)
    {
        Environment.SetEnvironmentVariable ("LANG", lang);
        StartToMenu ();
        Host.Touch (360, 640);
        SeedFor (0, 3, 1); // the share hint
        Host.Release ();
        // The text is checked against the localized string, so the same check works for both
        // languages.
        Assert.Contains (Host.Drawn, drawing => drawing.text != null && drawing.text.Contains (LanguageManager.Instance.GetTextValue ("ShareResultVia.Key")));
        Host.Wait (1);
        TapHome ();
        Host.Touch (360, 640);
        SeedFor (0, 3, 2); // the social-page hint
        Host.Release ();
        Host.Wait (1);
        // The social page's button depends on the language: Facebook under English and VK under
        // Russian. Either one sets the "fb" flag.
        Tap (button);
        Assert.Contains ("Open URL: " + page, Host.Log);
        Assert.Equal (1, PlayerPrefs.GetInt ("fb"));
    }

    [Fact]
    public void SetFlagsHideTheHintOnLaterVisits ()
    {
        PlayerPrefs.SetInt ("fb", 1);
        PlayerPrefs.SetInt ("tw", 1);
        StartToMenu ();
        Host.Touch (360, 640);
        SeedFor (0, 3, 2);
        Host.Release ();
        // With both flags set, neither the hint nor its button is drawn, even when the social-page
        // hint is picked.
        Assert.Null (Drawn ("GUI/Share/Hint"));
        Assert.Null (Drawn ("GUI/Share/Facebook"));
    }

    [Theory]
    [InlineData ("Rate", 30)]
    [InlineData ("Later", 50)]
    [InlineData ("No", -1)]
    public void TheRateDialogComesAtThirtyGames (string button, int askAt)
    {
        // The round played below makes this the 30th game, so the dialog is missing from the first
        // menu and shown when Home is tapped.
        PlayerPrefs.SetInt ("gamesPlayed", 29);
        StartToMenu ();
        Assert.Null (Drawn ("Rate"));
        PlayAndLose ();
        TapHome ();
        Tap (button);
        RateAppScript rateApp = Get<RateAppScript> ("GameManager");
        Assert.Null (Drawn ("Rate"));
        // "Rate" leaves the threshold at 30, "Later" moves it 20 games on to 50, and "No" sets it
        // to -1.
        Assert.Equal (askAt, rateApp.gamesPlayedToShowDialog);
        Assert.Equal (button == "Rate", Host.Log.Any (line => line.StartsWith ("Open URL: http://play.google.com/store/apps/details?id=")));
    }

    [Fact]
    public void TheHelpAndAdScreensGoBackToTheMenu ()
    {
        StartToMenu ();
        Tap ("How to play");
        Assert.Null (Drawn ("Quit"));
        Tap ("Back");
        Assert.NotNull (Drawn ("Quit"));
        StateManager manager = Get<StateManager> ("GameManager");
        manager.SwitchState (new AdState (manager));
        // Drawn reads only the last frame's GUI calls, so one frame has to run before the new
        // state's Back button can be found.
        Host.Frame ();
        Tap ("Back");
        Assert.NotNull (Drawn ("Quit"));
    }

    [Theory]
    [InlineData ("ru_RU.UTF-8", "Выход", "Fonts/TRN")]
    [InlineData ("de_DE.UTF-8", "Quit", "Fonts/Tr2n")]
    public void TheSystemLanguagePicksTheTextsAndTheFont (string lang, string quit, string font)
    {
        Environment.SetEnvironmentVariable ("LANG", lang);
        StartToMenu ();
        // Russian gets its own text and the TRN font. German has no texts of its own here and
        // shows the English ones with the Tr2n font.
        Assert.NotNull (Drawn (quit));
        Assert.Equal (font, GUI.skin.font.name);
    }
}
