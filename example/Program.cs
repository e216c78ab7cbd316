// The host's part: plays the game's scenes on the stand-in engine as Unity would on a device,
// calls the menu's public methods as its buttons do, runs frames and taps as a player would, and
// prints what the game code did, read back from the objects. Lines marked "log:" are the
// stand-ins' own log lines.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the scenes as a fixed script of host actions and prints what it reads back. PlayerPrefs,
/// static fields and Debug.Lines carry over from step to step, so each step sees what the earlier
/// ones stored.
/// </summary>
public static class Program
{
    /// <summary>
    /// Name of the clip WatchMusic last printed, so that it prints only changes; it starts null,
    /// which differs from "none", so the first call always prints.
    /// </summary>
    private static string lastMusic;

    public static int Main()
    {
        Step("1. First menu load: a new player on a tall 16:9 screen");
        // 1136 / 640 = 1.775, at least 1.7, so DTUtility.IsTallScreen is true and isTablet is
        // false for this load.
        Screen.width = 1136;
        Screen.height = 640;
        // Set by hand to the menu's index 0 before the load. PlayStoryboard and RunUntilLevelAsked
        // loop only while it stays 0, so a change to it is what ends them.
        Application.loadedLevel = Scenes.MainMenuScene;
        // The returned script is kept so that its MainMenu field, and later its StartCoroutine,
        // refer to this load's objects.
        MainMenuCameraScript menu = Scenes.LoadMainMenu();
        Show("target frame rate", Application.targetFrameRate);
        Show("music playing", Music());
        Show("Filcher, hacker portraits x (moved for the tall screen)", Pos("portrait_crapsworth").x + ", " + Pos("portrait_hacker_off").x);
        Show("offline and Facebook buttons active", menu.MainMenu.FindChild("button_playoffline").gameObject.activeInHierarchy + ", " + menu.MainMenu.FindChild("button_fblogin").gameObject.activeInHierarchy);
        Show("wide storyboard background in use", GameObject.Find("bg_scene_wide") != null);
        ShowLevels();

        Step("Options from the main menu, then closed");
        MainMenuCameraScript.ShowOptionsScreen(false);
        // The options screen was built at z -1000, so comparing its z before and after the hide
        // shows whether each call moved it.
        Show("options z, main menu", Pos("options_screen").z + ", " + Pos("main_menu"));
        MainMenuCameraScript.HideOptionsScreen();
        Show("options z, main menu", Pos("options_screen").z + ", " + Pos("main_menu"));

        Step("Credits shown, then hidden");
        MainMenuCameraScript.ShowCreditsScreen();
        // Fetched once and read again after the hide, so both prints come from the same component.
        Animation cameraAnimation = Get<Animation>("Main Camera");
        Show("credits panel on, credits animation playing", Get<UIPanel>("credits_menu").enabled + ", " + cameraAnimation.isPlaying);
        // The stand-in's Animation moves nothing, so the host moves the camera as the clip would.
        Camera.mainCamera.transform.position = new Vector3(0, -2000, -10);
        // Frames pass between show and hide, so the hide comes while the credits clip has had time
        // to run.
        Engine.Frame(50);
        MainMenuCameraScript.HideCreditsScreen();
        Show("credits panel on, animation playing, camera", Get<UIPanel>("credits_menu").enabled + ", " + cameraAnimation.isPlaying + ", " + Camera.mainCamera.transform.position);

        Step("Music toggled off, then on; power-up info toggled; each on the next fixed step");
        MainMenuCameraScript.ToggleMusic();
        Engine.Frame();
        // MusicOn reads PlayerPrefs: it is true exactly when the musicOff key is absent.
        Show("music on, playing", DTUtility.MusicOn + ", " + Music());
        MainMenuCameraScript.ToggleMusic();
        Engine.Frame();
        Show("music on, playing", DTUtility.MusicOn + ", " + Music());
        MainMenuCameraScript.TogglePowerUpInfo();
        // No frame is run before this read, unlike the music toggles above.
        Show("power-up info on", DTUtility.PowerUpInfoOn);
        MainMenuCameraScript.TogglePowerUpInfo();
        Show("power-up info on", DTUtility.PowerUpInfoOn);

        Step("Rating popup shown, then hidden");
        MainMenuCameraScript.ShowRatingPopup();
        Show("popup y, main menu x", Pos("rating_popup").y + ", " + Pos("main_menu").x);
        MainMenuCameraScript.HideRatingPopup();
        Show("popup y, main menu x", Pos("rating_popup").y + ", " + Pos("main_menu").x);

        Step("The intro cinematic, tapping at each wait; the first play then starts Zucati");
        MainMenuCameraScript.ShowCinematic();
        // The storyboard was built at y -150, and the main menu at x 0, so these values show how
        // far ShowCinematic moved them.
        Show("storyboard y, main menu x", Pos("storyboard").y + ", " + Pos("main_menu").x);
        PlayStoryboard();
        // Runs once PlayStoryboard has seen Application.loadedLevel leave 0.
        ShowLoading();

        Step("The loader scene");
        Scenes.LoadLoader();
        // The cast names the level when the index is a GameLevel value: 3 prints "3 (Zucati)",
        // while an index outside 3 to 5 prints as a bare number.
        Show("level asked for", Application.loadedLevel + " (" + (LevelSettings.GameLevel)Application.loadedLevel + ")");

        Step("2. A level scene, paused");
        Scenes.LoadLevel();
        // Game time stops at scale 0, so gameTime sampled here lets the next print show how far
        // Time.time moved over 25 frames, next to the animation's progress.
        Time.timeScale = 0f;
        float gameTime = Time.time;
        ZeroAnimation hand = Get<ZeroAnimation>("tutorial_hand");
        hand.PlayAnimation("tutorial_point");
        Engine.Frame(25);
        Show("time scale, game time moved, animation normalized time", Time.timeScale + ", " + (Time.time - gameTime) + ", " + Get<Animation>("tutorial_hand")["tutorial_point"].normalizedTime);
        hand.StopAnimation();
        Show("animation playing after StopAnimation", Get<Animation>("tutorial_hand").isPlaying);
        hand.PlayAnimation("tutorial_point");
        // Sent as a pool would send it on despawn, after the animation was started again, so the
        // print shows what that message alone does.
        GameObject.Find("tutorial_hand").SendMessage("OnDespawned");
        Show("animation playing after the pool's OnDespawned", Get<Animation>("tutorial_hand").isPlaying);

        Step("The unpause, check-in, leaderboard and More Games buttons clicked");
        // Set true first, so the print after the click shows whether the click cleared it.
        PauseIcon.InsidePauseIcon = true;
        GameObject.Find("button_unpause").SendMessage("OnClick");
        Show("time scale, inside pause icon", Time.timeScale + ", " + PauseIcon.InsidePauseIcon);
        GameObject.Find("button_checkin").SendMessage("OnClick");
        GameObject.Find("button_leaderboard").SendMessage("OnClick");
        GameObject.Find("button_more_games").SendMessage("OnClick");

        Step("Gameplay: achievements past their thresholds, each reported once");
        // Cleared first so the counts below start from nothing.
        AchievementHelper.ClearAchievements();
        AchievementHelper.SuitKilled();
        AchievementHelper.SuitKilled();
        AchievementHelper.JuggleAchievements(12);
        AchievementHelper.SupertankKilled();
        AchievementHelper.SupertankKilled();
        AchievementHelper.UseNerdSupersmash();
        AchievementHelper.UseNerdSupersmash();
        AchievementHelper.UseNerdSupersmash();
        // Sixteen grabs, one call each.
        for (int i = 0; i < 16; i++) { AchievementHelper.HealthPackGrabbed(); }
        // Enum.GetValues yields Zucati, OWS and NYSE (3, 4, 5) in that order.
        foreach (LevelSettings.GameLevel level in Enum.GetValues(typeof(LevelSettings.GameLevel))) { AchievementHelper.TankMePassed(level); }
        // Counts every unlock call logged since the run began, not only those from this step.
        Show("unlock calls so far", Debug.Lines.Count(l => l.StartsWith("HeyzapLib.unlockAchievement")));
        AchievementHelper.ClearAchievements();
        Console.WriteLine("  ClearAchievements, then another suit (the lifetime count goes on, so first blood is sent again):");
        AchievementHelper.SuitKilled();

        Step("Score report");
        // The score goes in as a string.
        HeyZapHelper.ReportScore("1250000");

        Step("Tutorials");
        Show("SetTutorialToWatched(Suits)", Tutorials.SetTutorialToWatched(Tutorials.TutorialType.Suits));
        Show("Suits watched, its index", Tutorials.WatchedSuitsTutorial + ", " + Tutorials.GetTutorialIndex(Tutorials.TutorialType.Suits));
        Show("SetTutorialToWatched(None)", Tutorials.SetTutorialToWatched(Tutorials.TutorialType.None));
        Tutorials.ResetTutorials();
        Show("Suits watched after ResetTutorials", Tutorials.WatchedSuitsTutorial);

        Step("Touch input on a frame with two new touches, one held and one cancelled");
        // Four touches in one frame: two Began, one Stationary and one Canceled. Only phase is set
        // on each.
        Input.touches = new[] { Touch(TouchPhase.Began), Touch(TouchPhase.Began), Touch(TouchPhase.Stationary), Touch(TouchPhase.Canceled) };
        Engine.Frame();
        Show("began, stayed, ended, number began", InputHelper.AnyTouchHasBegan() + ", " + InputHelper.AnyTouchHasStayed() + ", " + InputHelper.AnyTouchHasEnded() + ", " + InputHelper.NumberOfTouchesBegan());
        // Emptied afterwards so later frames see no touch.
        Input.touches = new Touch[0];

        Step("The level finished: high scores stored, Wall St. Station unlocked");
        // Storing a Zucati high score makes LevelSettings.IsFirstPlay false, because it tests only
        // whether that key exists.
        LevelSettings.ZucottiHighScore = 1250000;
        LevelSettings.OWSUnlocked = true;
        LevelSettings.OwsHighScore = 1000000;
        Show("Zucati, OWS high scores", LevelSettings.ZucottiHighScore + ", " + LevelSettings.OwsHighScore);

        Step("3. Second menu load on a 3:2 screen: the HeyZap ad at start fails, AppFlood shows instead");
        // 960 / 640 = 1.5: below 1.7, so not tall, and above 1.4, so not a tablet either.
        Screen.width = 960;
        Application.loadedLevel = Scenes.MainMenuScene;
        // LoadLowered clears the engine and builds a new camera, so the old script reference
        // points at the previous scene. Reassigning it matters for StartCoroutine later.
        menu = Scenes.LoadMainMenu();
        ShowLevels();

        Step("The cinematic, skipped: a later play shows level select");
        MainMenuCameraScript.ShowCinematic();
        // Ten frames pass before the skip, so FinishCinematic is called partway through the
        // storyboard.
        Engine.Frame(10);
        MainMenuCameraScript.FinishCinematic();
        Engine.Frame();
        Show("storyboard y, level select z, score scroller shown", Pos("storyboard").y + ", " + Pos("level_select_menu").z + ", " + Get<Renderer>("score_scroller").enabled);
        Show("music playing", Music());

        Step("Level select's back button, then level select again");
        MainMenuCameraScript.HideLevelSelectScreen();
        Engine.Frame();
        Show("main menu, level select z, music playing", Pos("main_menu") + ", " + Pos("level_select_menu").z + ", " + Music());
        MainMenuCameraScript.ShowCinematic();
        MainMenuCameraScript.FinishCinematic();
        Engine.Frame();
        Show("level select z, music playing", Pos("level_select_menu").z + ", " + Music());

        Step("Wall St. Station selected");
        // OWS has the value 4, so by the enum's rule its slot is 4 − 3 = 1. The prints read
        // thumbnails 1 and 2 and nav dot 3.
        MainMenuCameraScript.SetSelectedLevel(LevelSettings.GameLevel.OWS);
        Show("level name", Get<UILabel>("level_name_text").text);
        Show("thumbnail scales", GameObject.Find("level_screen_1").transform.localScale + ", " + GameObject.Find("level_screen_2").transform.localScale);
        Show("nav dot 3 scale, alpha", GameObject.Find("nav_dot_3").transform.localScale + ", " + Get<UISprite>("nav_dot_3").color.a);

        Step("Options from level select, then closed: level select comes back");
        MainMenuCameraScript.ShowOptionsScreen(true);
        Show("options z, level select", Pos("options_screen").z + ", " + Pos("level_select_menu"));
        MainMenuCameraScript.HideOptionsScreen();
        Show("options z, level select", Pos("options_screen").z + ", " + Pos("level_select_menu"));

        Step("Wall St. Station started");
        // Started on this load's menu component, so the frames run by RunUntilLevelAsked are what
        // advance the coroutine.
        menu.StartCoroutine(MainMenuCameraScript.StartSelectedLevel());
        RunUntilLevelAsked();
        ShowLoading();
        Scenes.LoadLoader();
        Show("level asked for", Application.loadedLevel + " (" + (LevelSettings.GameLevel)Application.loadedLevel + ")");

        Step("4. Third menu load with all three levels 3-starred: ads are defeated");
        LevelSettings.ZucottiHighScore = 1500000;
        LevelSettings.OwsHighScore = 3500000;
        LevelSettings.NYSEUnlocked = true;
        LevelSettings.NyseHighScore = 8000000;
        // Marks where this load's log lines begin, so the count below includes only ad calls made
        // during this load.
        int linesBefore = Debug.Lines.Count;
        Application.loadedLevel = Scenes.MainMenuScene;
        Scenes.LoadMainMenu();
        ShowLevels();
        Show("ads defeated, ad calls at this start", DTUtility.AreAdsDefeated + ", " + Debug.Lines.Skip(linesBefore).Count(l => l.StartsWith("HeyzapLib.showInterstitialAd") || l.StartsWith("AppFlood.ShowFullScreen")));

        Console.WriteLine();
        Console.WriteLine("The run is over.");
        return 0;
    }

    /// <summary>
    /// Plays the storyboard frame by frame, tapping once while the first speech types and at each
    /// wait, until the level is asked for.
    /// </summary>
    private static void PlayStoryboard()
    {
        // The Teletype and the speech UILabel sit on the same object; Teletype writes into that
        // label.
        Teletype teletype = Get<Teletype>("speech_text");
        UILabel speech = Get<UILabel>("speech_text");
        UILabel speaker = Get<UILabel>("speech_name_text");
        UISprite arrow = Get<UISprite>("button_advance_icon");
        bool tappedWhileTyping = false;
        bool loadingShown = false;
        // Starts empty so the first finished paragraph always prints. Teletype.ClearText sets the
        // mode back to WaitingToStart, so an empty label never counts as Finished.
        string lastSpeech = string.Empty;
        // The 10000-frame cap ends the loop even if no level is ever asked for.
        for (int frame = 0; frame < 10000 && Application.loadedLevel == Scenes.MainMenuScene; frame++)
        {
            Engine.Frame();
            WatchMusic();
            // Only one tap is made while typing, on the first paragraph that types; the print
            // shows the mode right after that tap.
            if (!tappedWhileTyping && teletype.TypingMode == Teletype.TypingStatus.Typing)
            {
                tappedWhileTyping = true;
                MainMenuCameraScript.AdvanceStory();
                Console.WriteLine("  tap while typing \"" + speech.text + "\": still " + teletype.TypingMode);
            }
            // The text comparison prints each finished paragraph once, not again on every frame it
            // stays Finished.
            if (teletype.TypingMode == Teletype.TypingStatus.Finished && speech.text != lastSpeech)
            {
                lastSpeech = speech.text;
                Console.WriteLine(string.Format("  t={0:0.00}s {1} {2}", Time.time, speaker.text, speech.text));
                Console.WriteLine("    portraits x: Filcher " + Pos("portrait_crapsworth").x + ", hacker " + Pos("portrait_hacker_off").x + " (" + Get<UISprite>("portrait_hacker_off").spriteName + "), Einstein " + Pos("portrait_einstein").x + ", Egghead " + Pos("portrait_egghead").x + "; text panel x " + Pos("TextPanel").x);
            }
            // A visible advance arrow is taken as a wait, so the host taps on each frame it is
            // shown.
            if (arrow.enabled)
            {
                MainMenuCameraScript.AdvanceStory();
                Console.WriteLine("  tap: arrow " + (arrow.enabled ? "still shown" : "hidden"));
            }
            // The loading screen was built at y 1338; reaching y 408 is taken as it being on
            // screen, and the flag keeps this print to one.
            if (!loadingShown && Pos("loading_screen").y == 408)
            {
                loadingShown = true;
                Console.WriteLine(string.Format("  t={0:0.00}s the storyboard is over: storyboard y {1}, TitanPowerUp playing {2}, loading screen shown", Time.time, Pos("storyboard").y, GameObject.Find("TitanPowerUp").GetComponent<AudioSource>().isPlaying));
            }
        }
    }

    private static void RunUntilLevelAsked()
    {
        // Same exit as PlayStoryboard, with a cap of 1000 frames.
        for (int frame = 0; frame < 1000 && Application.loadedLevel == Scenes.MainMenuScene; frame++)
        {
            Engine.Frame();
            WatchMusic();
        }
    }

    private static void ShowLoading()
    {
        Show("loading screen y, level select z, tip", Pos("loading_screen").y + ", " + Pos("level_select_menu").z + ", " + Get<UILabel>("loading_tip_text").text);
        Show("level asked for (the loader scene), level it will load", Application.loadedLevel + ", " + DTUtility.LevelToLoad);
    }

    private static void ShowLevels()
    {
        for (int i = 1; i <= 3; i++)
        {
            UILabel label = Get<UILabel>("level_" + i + "_text");
            // Lists the enabled star sprites by name, e.g. "1star 3star" when only those two are
            // enabled; the list is empty when none are.
            string stars = string.Join(" ", new[] { "1star", "2star_left", "2star_right", "3star" }.Where(s => Get<exSprite>("level_screen_" + i + "_" + s).enabled));
            // Double newlines in the level label become spaces so each level prints on one line.
            Show("level " + i, label.text.Replace("\n\n", " ") + " " + label.color + "; stars [" + stars + "]; lock " + Get<UISprite>("level_screen_" + i + "_lock").enabled + "; thumbnail " + Get<UISprite>("level_screen_" + i).color + ", collider " + Get<Collider>("level_screen_" + i).enabled);
        }
        Show("ads defeated", DTUtility.AreAdsDefeated);
    }

    private static void WatchMusic()
    {
        // Prints only when the playing clip's name, or "none", differs from the last one printed.
        string music = Music();
        if (music != lastMusic)
        {
            Console.WriteLine(string.Format("  t={0:0.00}s music: {1}", Time.time, music));
            lastMusic = music;
        }
    }

    private static string Music()
    {
        // The menu music plays on the camera's AudioSource; "none" stands for not playing.
        AudioSource source = Get<AudioSource>("Main Camera");
        return source.isPlaying ? source.clip.name : "none";
    }

    private static Touch Touch(TouchPhase phase)
    {
        return new Touch { phase = phase };
    }

    private static T Get<T>(string name) where T : Component
    {
        // Looks up by name in whatever scene was loaded last, so each lookup refers to the current
        // load's object.
        return GameObject.Find(name).GetComponent<T>();
    }

    private static Vector3 Pos(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    private static void Step(string title)
    {
        Console.WriteLine();
        Console.WriteLine("== " + title);
    }

    private static void Show(string what, object value)
    {
        Console.WriteLine("  " + what + ": " + value);
    }
}
