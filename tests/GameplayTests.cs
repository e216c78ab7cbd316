/*
 * Checks the level-scene scripts through what they leave behind: SDK calls read back from
 * Debug.Lines, flags, audio sources and the clocks. Each test starts from the reset device that
 * GameTest's constructor provides, with the level scene built on top. Most tests drive a counter
 * with a run of calls and assert how many matching log lines appear. Time is moved by setting
 * Time.time directly, or by running Engine.Frame.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Achievements, score, tutorials and the level scene's helpers, in the example's level scene.
/// </summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// The base constructor runs before this body, so the scene is built only after PlayerPrefs,
    /// clocks, log and achievement state are reset.
    /// </summary>
    public GameplayTests()
    {
        Scenes.LoadLevel();
    }

    /// <summary>
    /// Counts lines such as "HeyzapLib.unlockAchievement(h44)", which is how SdkLog writes that
    /// call. The closing parenthesis keeps one id from matching another it prefixes, so "Ra" would
    /// not count "Ra2".
    /// </summary>
    private static int Unlocked(string id)
    {
        return Logged("HeyzapLib.unlockAchievement(" + id + ")");
    }

    private static void Repeat(int times, Action action)
    {
        for (int i = 0; i < times; i++) { action(); }
    }

    /// <summary>
    /// Four calls unlock nothing, and seven unlock exactly once, so the threshold lies in the fifth
    /// to seventh call.
    /// </summary>
    [Fact]
    public void Achievements_ACounterPastItsThresholdUnlocksItsHeyZapIdOncePerSession()
    {
        Repeat(4, AchievementHelper.UseSupersmash);
        Assert.Equal(0, Unlocked("h44"));
        Repeat(3, AchievementHelper.UseSupersmash);
        Assert.Equal(1, Unlocked("h44"));
    }

    /// <summary>
    /// Each row makes threshold - 1 calls and expects no unlock, then one more call and exactly one
    /// unlock. For example, 99 CarSmashed calls give no "h4r", and the 100th gives one.
    /// </summary>
    [Theory]
    [InlineData("CarSmashed", 100, "h4r")]
    [InlineData("VehicleSmashed", 150, "Ra2")]
    [InlineData("CopPeppered", 50, "h4G")]
    [InlineData("CopKilled", 2000, "h42")]
    [InlineData("FoodFullHeal", 5, "Rar")]
    [InlineData("MagnetronVehicleSmashed", 20, "RaK")]
    [InlineData("DonutEaten", 100, "RaR")]
    [InlineData("LimoSmashed", 30, "RaM")]
    [InlineData("FlipCopCar", 20, "Ra9")]
    [InlineData("PersonSmashedInAir", 200, "RaV")]
    [InlineData("SportsCarSmashed", 5, "Rai")]
    [InlineData("SupertankKilled", 2, "Raf")]
    [InlineData("AddBatteryPersonKill", 50, "Ra8")]
    public void Achievements_EachCounterReportsAtItsThreshold(string gameEvent, int threshold, string id)
    {
        // CreateDelegate binds a parameterless static method of that name, and throws
        // ArgumentException if there is none. The three events whose methods take an argument are
        // wrapped in lambdas instead.
        Action happen = gameEvent == "CopPeppered" ? () => AchievementHelper.CopKilled(true)
            : gameEvent == "CopKilled" ? () => AchievementHelper.CopKilled(false)
            : gameEvent == "AddBatteryPersonKill" ? () => AchievementHelper.AddBatteryPersonKill(1)
            : (Action)Delegate.CreateDelegate(typeof(Action), typeof(AchievementHelper), gameEvent);
        Repeat(threshold - 1, happen);
        Assert.Equal(0, Unlocked(id));
        happen();
        Assert.Equal(1, Unlocked(id));
    }

    /// <summary>
    /// The civ tiers unlock at call 1000 and by call 3000, and the suit tiers at calls 1, 1000 and
    /// by 5000.
    /// </summary>
    [Fact]
    public void Achievements_TiersReportTheHighestReached()
    {
        Repeat(999, AchievementHelper.CivKilled);
        Assert.Equal(0, Unlocked("h4c"));
        AchievementHelper.CivKilled();
        Assert.Equal(1, Unlocked("h4c"));
        Repeat(2000, AchievementHelper.CivKilled);
        Assert.Equal(1, Unlocked("h4K"));

        AchievementHelper.SuitKilled();
        Assert.Equal(1, Unlocked("h49"));
        Repeat(999, AchievementHelper.SuitKilled);
        Assert.Equal(1, Unlocked("h4M"));
        Repeat(4000, AchievementHelper.SuitKilled);
        Assert.Equal(1, Unlocked("h4V"));

        // A juggle of 12 gives "h4o" but not "h4m", so a single call reports only the highest tier
        // it reaches, not every lower tier it passed.
        AchievementHelper.JuggleAchievements(4);
        Assert.Equal(0, Unlocked("h4m"));
        AchievementHelper.JuggleAchievements(12);
        Assert.Equal(1, Unlocked("h4o"));
        Assert.Equal(0, Unlocked("h4m"));
        AchievementHelper.JuggleAchievements(5);
        AchievementHelper.JuggleAchievements(15);
        AchievementHelper.JuggleAchievements(20);
        Assert.Equal(1, Unlocked("h4m"));
        Assert.Equal(1, Unlocked("h4k"));
        Assert.Equal(1, Unlocked("h4e"));
    }

    /// <summary>
    /// The third press at 11 s is more than 10 s after the first at 0 s, so nothing unlocks. The
    /// presses at 11, 15 and 21 s all fall within 10 s of 11, and by then the unlock is expected.
    /// </summary>
    [Fact]
    public void Achievements_NerdRageNeedsThreeSupersmashesWithinTenSecondsOfTheFirst()
    {
        AchievementHelper.UseNerdSupersmash();
        Time.time = 4f;
        AchievementHelper.UseNerdSupersmash();
        Time.time = 11f;
        AchievementHelper.UseNerdSupersmash();
        Assert.Equal(0, Unlocked("Rau"));
        Time.time = 15f;
        AchievementHelper.UseNerdSupersmash();
        Time.time = 21f;
        AchievementHelper.UseNerdSupersmash();
        Assert.Equal(1, Unlocked("Rau"));
    }

    /// <summary>
    /// After the miss, one smash at 0 s and nine at 3.5 s make ten, but they span more than 3 s.
    /// One more at 3.5 s gives ten within the window.
    /// </summary>
    [Fact]
    public void Achievements_PunchDrunkNeedsTenSmashesWithinThreeSeconds_AMissStartsTheCountAgain()
    {
        Repeat(9, AchievementHelper.PunchDrunkPersonSmashed);
        AchievementHelper.PunchDrunkMissed();
        AchievementHelper.PunchDrunkPersonSmashed();
        Assert.Equal(0, Unlocked("Rac"));
        Time.time = 3.5f;
        Repeat(9, AchievementHelper.PunchDrunkPersonSmashed);
        Assert.Equal(0, Unlocked("Rac"));
        AchievementHelper.PunchDrunkPersonSmashed();
        Assert.Equal(1, Unlocked("Rac"));
    }

    /// <summary>
    /// Zero wipes the 30 hits and the supersmash. The next 30 hits alone give nothing, and only a
    /// supersmash followed by a hit unlocks.
    /// </summary>
    [Fact]
    public void Achievements_PowerNapNeedsThirtyHitsAndASupersmash_ZeroClearsBoth()
    {
        Repeat(30, AchievementHelper.PowerNapHit);
        AchievementHelper.PowerNapSuperSmash();
        AchievementHelper.PowerNapZero();
        AchievementHelper.PowerNapHit();
        Assert.Equal(0, Unlocked("Rap"));
        Repeat(29, AchievementHelper.PowerNapHit);
        Assert.Equal(0, Unlocked("Rap"));
        AchievementHelper.PowerNapSuperSmash();
        AchievementHelper.PowerNapHit();
        Assert.Equal(1, Unlocked("Rap"));
    }

    [Fact]
    public void Achievements_HealthPacksAwardOnTheSixteenth_MissilesNotOnceTheGameIsOver()
    {
        Repeat(15, AchievementHelper.HealthPackGrabbed);
        Assert.Equal(0, Unlocked("RaN"));
        AchievementHelper.HealthPackGrabbed();
        Assert.Equal(1, Unlocked("RaN"));

        // While the game is over, ten missile hits unlock nothing, yet one hit afterwards unlocks.
        CameraScript.GameIsOver = true;
        Repeat(10, AchievementHelper.HitByMissile);
        Assert.Equal(0, Unlocked("Rat"));
        CameraScript.GameIsOver = false;
        AchievementHelper.HitByMissile();
        Assert.Equal(1, Unlocked("Rat"));
    }

    /// <summary>
    /// Zucati twice counts once, so OWS makes two distinct levels and NYSE the third.
    /// </summary>
    [Fact]
    public void Achievements_TankMePassedCountsDistinctLevels()
    {
        AchievementHelper.TankMePassed(LevelSettings.GameLevel.Zucati);
        AchievementHelper.TankMePassed(LevelSettings.GameLevel.Zucati);
        AchievementHelper.TankMePassed(LevelSettings.GameLevel.OWS);
        Assert.Equal(0, Unlocked("RaU"));
        AchievementHelper.TankMePassed(LevelSettings.GameLevel.NYSE);
        Assert.Equal(1, Unlocked("RaU"));
    }

    /// <summary>
    /// The second SuitKilled is reported, so the first call, made in the editor, did not mark the
    /// achievement as already sent.
    /// </summary>
    [Fact]
    public void Achievements_NothingIsSentInTheEditor_NorCountedAsSent()
    {
        Application.isEditor = true;
        AchievementHelper.SuitKilled();
        Assert.Equal(0, Unlocked("h49"));
        Application.isEditor = false;
        AchievementHelper.SuitKilled();
        Assert.Equal(1, Unlocked("h49"));
    }

    /// <summary>
    /// After the clear, one more supersmash does not reach the threshold, while the 100th car still
    /// unlocks. "h49" is sent a second time because the session's record of sent ids was cleared.
    /// </summary>
    [Fact]
    public void Achievements_ClearResetsTheGamesCountersAndSession_KeepsLifetimeOnes()
    {
        Repeat(4, AchievementHelper.UseSupersmash);
        Repeat(99, AchievementHelper.CarSmashed);
        AchievementHelper.SuitKilled();
        AchievementHelper.ClearAchievements();

        AchievementHelper.UseSupersmash();
        AchievementHelper.CarSmashed();
        AchievementHelper.SuitKilled();
        Assert.Equal(0, Unlocked("h44"));
        Assert.Equal(1, Unlocked("h4r"));
        Assert.Equal(2, Unlocked("h49"));
    }

    [Fact]
    public void HeyZap_SkipsTheAdOnlyOnTheVeryFirstCall_AndSendsEachAchievementsId()
    {
        HeyZapHelper.ShowAdIfNotFirstPlay();
        Assert.Equal(0, Logged("HeyzapLib.showInterstitialAd"));
        HeyZapHelper.ShowAdIfNotFirstPlay();
        HeyZapHelper.ShowAdIfNotFirstPlay();
        Assert.Equal(2, Logged("HeyzapLib.showInterstitialAd"));

        HeyZapHelper.CompleteAchievement(AchievementHelper.AchievementType._graphic_display);
        Assert.Equal(1, Unlocked("Ram"));
    }

    [Fact]
    public void ScoreReport_SubmitsTheScoreToTheLeaderboard_NotInTheEditor()
    {
        HeyZapHelper.ReportScore("1200");
        // SdkLog joins the arguments with ", ", giving the score, its display text and the
        // leaderboard id.
        Assert.Equal(1, Logged("HeyzapLib.submitScore(1200, 1200 points, fxR)"));
        Application.isEditor = true;
        HeyZapHelper.ReportScore("1300");
        // Still one line overall, so the editor call logged no submitScore at all.
        Assert.Equal(1, Logged("HeyzapLib.submitScore"));
    }

    [Fact]
    public void Tutorials_MarkWatchedWithTheirSounds_RejectNone_ResetClearsAll()
    {
        Assert.True(Tutorials.SetTutorialToWatched(Tutorials.TutorialType.Suits));
        Assert.True(Get<AudioSource>("SmashSuits").isPlaying);
        Assert.True(Tutorials.SetTutorialToWatched(Tutorials.TutorialType.Crates));
        Assert.True(Get<AudioSource>("UpgradeFound").isPlaying);
        Assert.True(Tutorials.SetTutorialToWatched(Tutorials.TutorialType.Shield));
        Assert.True(Tutorials.WatchedSuitsTutorial && Tutorials.WatchedCratesTutorial && Tutorials.WatchedShieldTutorial);
        Tutorials.WatchedEMPTutorial = true;

        Assert.False(Tutorials.SetTutorialToWatched(Tutorials.TutorialType.None));
        Assert.Equal(1, Logged("error: no tutorial key for: None"));

        Tutorials.ResetTutorials();
        Assert.False(Tutorials.WatchedSuitsTutorial || Tutorials.WatchedCratesTutorial || Tutorials.WatchedShieldTutorial || Tutorials.WatchedEMPTutorial);

        // Enum.GetValues returns the values sorted by their underlying number, so this pins each
        // value's index in that order, with -1 for the last.
        Assert.Equal(new[] { 0, 0, 1, 1, 0, 2, 3, 4, 5, -1 }, Array.ConvertAll(
            (Tutorials.TutorialType[])Enum.GetValues(typeof(Tutorials.TutorialType)), Tutorials.GetTutorialIndex));
    }

    [Fact]
    public void TouchInput_ReportsPhasesAndCountsTouchesThatBegan()
    {
        Assert.False(InputHelper.AnyTouchHasBegan() || InputHelper.AnyTouchHasStayed() || InputHelper.AnyTouchHasEnded());
        Input.touches = new[] { new Touch { phase = TouchPhase.Began }, new Touch { phase = TouchPhase.Stationary }, new Touch { phase = TouchPhase.Began } };
        Assert.True(InputHelper.AnyTouchHasBegan());
        Assert.True(InputHelper.AnyTouchHasStayed());
        Assert.False(InputHelper.AnyTouchHasEnded());
        Assert.Equal(2, InputHelper.NumberOfTouchesBegan());

        // A cancelled touch counts as ended.
        Input.touches = new[] { new Touch { phase = TouchPhase.Canceled } };
        Assert.True(InputHelper.AnyTouchHasEnded());
        Assert.Equal(0, InputHelper.NumberOfTouchesBegan());
    }

    [Fact]
    public void ZeroAnimation_AdvancesInRealTimeWhilePaused_StopAnimationAndOnDespawnedStopIt()
    {
        Time.timeScale = 0f;
        ZeroAnimation hand = Get<ZeroAnimation>("tutorial_hand");
        AnimationState state = Get<Animation>("tutorial_hand")["tutorial_point"];
        hand.PlayAnimation("tutorial_point");
        // With timeScale 0, Time.time stays at 0. Yet 25 frames of 0.02 real seconds (0.5 s) move
        // the clip to 0.25, so the state follows real time over a 2 s clip.
        Engine.Frame(25);
        Assert.Equal(0f, Time.time);
        Assert.Equal(0.25f, state.normalizedTime, 3);

        // Playing again restarts from zero: 10 frames (0.2 s) give 0.1, not 0.35.
        hand.PlayAnimation("tutorial_point");
        Engine.Frame(10);
        Assert.Equal(0.1f, state.normalizedTime, 3);

        // Animation.Stop zeroes normalizedTime and clears the playing clip, and the ten later
        // frames must not advance it again.
        hand.StopAnimation();
        Engine.Frame(10);
        Assert.False(Get<Animation>("tutorial_hand").isPlaying);
        Assert.Equal(0f, state.normalizedTime);

        hand.PlayAnimation("tutorial_point");
        // SendMessage calls the handler even when it is private.
        GameObject.Find("tutorial_hand").SendMessage("OnDespawned");
        Assert.False(Get<Animation>("tutorial_hand").isPlaying);
    }

    [Fact]
    public void Unpause_RunsTimeAgainAndLeavesThePauseIcon()
    {
        Time.timeScale = 0f;
        PauseIcon.InsidePauseIcon = true;
        // Engine.Call invokes with DoNotWrapExceptions, so an exception in the handler surfaces
        // here unwrapped.
        GameObject.Find("button_unpause").SendMessage("OnClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PauseIcon.InsidePauseIcon);
    }

    [Fact]
    public void SdkButtons_CallTheirSdksOnADevice_NotInTheEditor()
    {
        string[] calls = { "HeyzapLib.checkin()", "HeyzapLib.showLeaderboards()", "AppLift.AppBrain.GetAds().ShowOfferWall()" };
        // The counts stay at one after the editor pass, so no button calls its SDK in the editor.
        foreach (bool editor in new[] { false, true })
        {
            Application.isEditor = editor;
            GameObject.Find("button_checkin").SendMessage("OnClick");
            GameObject.Find("button_leaderboard").SendMessage("OnClick");
            GameObject.Find("button_more_games").SendMessage("OnClick");
            Assert.Equal(new[] { 1, 1, 1 }, Array.ConvertAll(calls, Logged));
        }
    }

    [Fact]
    public void GameCenter_AsksForSignInWhenItWakes_AndCarriesOnAfterAFailure()
    {
        // The sign-in is asked for while the scene is built, and the test passes only if the false
        // answer throws nothing and is requested exactly once.
        Assert.Equal(1, Logged("Social.localUser.Authenticate"));
    }

    [Fact]
    public void LevelLoader_LoadSafeGoesThroughTheLoaderScene_WhichFreesAssetsThenLoadsTheLevel()
    {
        // The safe load first asks for scene 2. The loader scene built next frees unused assets
        // and then asks for 4, the level passed in.
        DTUtility.LoadLevelSafe((int)LevelSettings.GameLevel.OWS);
        Assert.Equal(2, Application.loadedLevel);
        Scenes.LoadLoader();
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(new[] { "Application.LoadLevel(2)", "Resources.UnloadUnusedAssets()", "Application.LoadLevel(4)" },
            Debug.Lines.FindAll(line => line.StartsWith("Application") || line.StartsWith("Resources")).ToArray());
    }
}
