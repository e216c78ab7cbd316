/*
 * Loads the main menu through Scenes.LoadMainMenu and checks what the menu scripts did, by reading
 * positions, labels, sprite and collider flags, music and logged calls. Each test first sets
 * static inputs such as Screen size, Application.isEditor and LevelSettings scores and unlocks.
 * Timed behaviour is moved forward by counting frames with Engine.Frame. Several tests load the
 * menu more than once to check state that carries across loads: the music setting, the
 * ads-defeated flag and the rule that the first load shows no ad.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, built with the example's scene method and played frame by frame.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Checks the four star sprites of one level screen in a fixed order and returns the names of
    /// the enabled ones. The result is therefore always an ordered subset, and an empty array when
    /// none are on. A two-star rating yields both halves without "1star".
    /// </summary>
    private static string[] StarsShown(int level)
    {
        return new[] { "1star", "2star_left", "2star_right", "3star" }
            .Where(star => Get<exSprite>("level_screen_" + level + "_" + star).enabled).ToArray();
    }

    [Fact]
    public void MenuStart_FindsItsUi_PlaysIntro_MovesPortraitsForTallScreens_StartsSdksWithoutAdFirstTime()
    {
        // Set before the load so that start-up sees the wider shape. On the default shape in the
        // next test the portrait sits at -909, so this width moves it 60 units further left.
        Screen.width = 1136;
        MainMenuCameraScript menu = Scenes.LoadMainMenu();

        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("menu_music_start", Music());
        Assert.Equal(-969f, Pos("portrait_crapsworth").x);
        Assert.Equal(1080f, Pos("portrait_egghead").x);
        // Both login-related buttons stay hidden after start-up.
        Assert.False(menu.MainMenu.FindChild("button_playoffline").gameObject.activeInHierarchy);
        Assert.False(menu.MainMenu.FindChild("button_fblogin").gameObject.activeInHierarchy);
        Assert.Null(GameObject.Find("bg_scene"));
        // Each SDK start call is logged once on the first load, and ads are enabled, but no
        // interstitial is requested. AdFallback shows that a second load does request one.
        Assert.Equal(1, Logged("HeyzapLib.load"));
        Assert.Equal(1, Logged("AppFlood.Initialize"));
        Assert.Equal(1, Logged("AppLift.AppBrain.Init"));
        Assert.Equal(1, Logged("HeyzapLib.enableAds"));
        Assert.Equal(0, Logged("HeyzapLib.showInterstitialAd"));
    }

    [Fact]
    public void ScreenShape_OnlyTallScreensMovePortraits_TabletsAndTallOnesUseTheWideBackground()
    {
        Scenes.LoadMainMenu();
        // The default screen shape leaves the portrait unmoved and uses bg_scene rather than
        // bg_scene_wide.
        Assert.Equal(-909f, Pos("portrait_crapsworth").x);
        Assert.NotNull(GameObject.Find("bg_scene"));
        Assert.Null(GameObject.Find("bg_scene_wide"));

        // A 4:3 tablet shape also leaves the portrait at -909 but drops bg_scene, like the tall
        // screen above.
        Screen.width = 1024;
        Screen.height = 768;
        Scenes.LoadMainMenu();
        Assert.Equal(-909f, Pos("portrait_crapsworth").x);
        Assert.Null(GameObject.Find("bg_scene"));
    }

    [Fact]
    public void InTheEditor_NoSdkStarts()
    {
        // In the editor the frame rate stays at -1 and no line in Debug.Lines starts with any SDK
        // prefix, so every SDK start-up is skipped.
        Application.isEditor = true;
        Scenes.LoadMainMenu();

        Assert.Equal(-1, Application.targetFrameRate);
        Assert.DoesNotContain(Debug.Lines, line => line.StartsWith("HeyzapLib") || line.StartsWith("AppFlood") || line.StartsWith("AppLift"));
    }

    [Fact]
    public void LevelRatings_ClearedLevelShowsStars_UnscoredShowsEnemies_LockedIsGreyedAndUntouchable()
    {
        // 1200000 is the lowest two-star score for level 1 in the theory below, so level 1 shows
        // both star halves and a green CLEARED label.
        LevelSettings.ZucottiHighScore = 1200000;
        LevelSettings.OWSUnlocked = true;
        Scenes.LoadMainMenu();

        Assert.Equal("AREA\n\nCLEARED", Get<UILabel>("level_1_text").text);
        Assert.Equal(new Color(0f, 1f, 0f, 1f), Get<UILabel>("level_1_text").color);
        Assert.Equal(new[] { "2star_left", "2star_right" }, StarsShown(1));
        // Level 2 is unlocked but has no score, so it shows a red enemies label, no stars, no lock
        // and a live collider.
        Assert.Equal("ENEMIES\n\nDETECTED", Get<UILabel>("level_2_text").text);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), Get<UILabel>("level_2_text").color);
        Assert.Empty(StarsShown(2));
        Assert.False(Get<UISprite>("level_screen_2_lock").enabled);
        Assert.True(Get<Collider>("level_screen_2").enabled);
        // Level 3 is still locked, so it shows its lock sprite, its collider is off and it is
        // tinted to 0.2 grey.
        Assert.True(Get<UISprite>("level_screen_3_lock").enabled);
        Assert.False(Get<Collider>("level_screen_3").enabled);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), Get<UISprite>("level_screen_3").color);
        // One cleared level is not enough to defeat ads.
        Assert.False(DTUtility.AreAdsDefeated);
    }

    /// <summary>
    /// The rows fix the edges as inclusive. Level 1 gets two stars from 1200000 and three from
    /// 1500000, and a score of 0 still shows one star. The second level gets two stars from 2500000
    /// and three from 3500000. The third level gets two stars from 5000000 and three from 8000000.
    /// </summary>
    [Theory]
    [InlineData(1500000, 3499999, 4999999, 3, 2, 1)]
    [InlineData(1199999, 2500000, 8000000, 1, 2, 3)]
    [InlineData(1499999, 2499999, 5000000, 2, 1, 2)]
    [InlineData(0, 3500000, 7999999, 1, 3, 2)]
    public void StarThresholds_AreInclusive(int zucati, int ows, int nyse, int zucatiStars, int owsStars, int nyseStars)
    {
        LevelSettings.ZucottiHighScore = zucati;
        LevelSettings.OwsHighScore = ows;
        LevelSettings.NyseHighScore = nyse;
        LevelSettings.OWSUnlocked = true;
        LevelSettings.NYSEUnlocked = true;
        Scenes.LoadMainMenu();

        // Indexed by star count. Three stars show both halves plus 3star but not 1star.
        string[][] sprites = { null, new[] { "1star" }, new[] { "2star_left", "2star_right" }, new[] { "2star_left", "2star_right", "3star" } };
        Assert.Equal(sprites[zucatiStars], StarsShown(1));
        Assert.Equal(sprites[owsStars], StarsShown(2));
        Assert.Equal(sprites[nyseStars], StarsShown(3));
    }

    [Fact]
    public void AdsDefeated_OnlyOnceAllThreeLevelsAre3Starred_ThenNoAdShows()
    {
        // All three scores reach three stars, but NYSE is still locked, so the first load leaves
        // ads undefeated.
        LevelSettings.ZucottiHighScore = 1500000;
        LevelSettings.OwsHighScore = 3500000;
        LevelSettings.NyseHighScore = 8000000;
        LevelSettings.OWSUnlocked = true;
        Scenes.LoadMainMenu();
        Assert.False(DTUtility.AreAdsDefeated);

        // Unlocking NYSE with the same scores sets the flag on this load.
        LevelSettings.NYSEUnlocked = true;
        Scenes.LoadMainMenu();
        Assert.True(DTUtility.AreAdsDefeated);
        Scenes.LoadMainMenu();
        // These counts cover all three loads: ads are enabled only once, and no interstitial
        // follows once ads are defeated.
        Assert.Equal(1, Logged("HeyzapLib.enableAds"));
        Assert.Equal(0, Logged("HeyzapLib.showInterstitialAd"));
    }

    [Fact]
    public void IntroCinematic_RunsTheStoryboardWithTaps_ThenTheFirstPlayStartsZucati()
    {
        Scenes.LoadMainMenu();
        // Opening the cinematic raises the storyboard to -990 and slides the main menu off to
        // -1000.
        MainMenuCameraScript.ShowCinematic();
        Assert.Equal(-990f, Pos("storyboard").y);
        Assert.Equal(-1000f, Pos("main_menu").x);

        UISprite arrow = Get<UISprite>("button_advance_icon");
        UILabel speaker = Get<UILabel>("speech_name_text");
        List<string> speakers = new List<string>();
        int taps = 0;
        RunUntilLevelAsked(5000, () =>
        {
            // Records each non-empty speaker name only when it differs from the last one. A
            // speaker who returns after another is recorded again.
            if (speakers.LastOrDefault() != speaker.text && speaker.text != string.Empty) { speakers.Add(speaker.text); }
            // Taps only while the advance arrow is shown. That is why 7 taps cover 11 speaker
            // changes: some lines move on without a tap.
            if (arrow.enabled) { MainMenuCameraScript.AdvanceStory(); taps++; }
        });

        Assert.Equal(7, taps);
        Assert.Equal(new[] { "FILCHER CRAPSWORTH:", "ANON:", "FILCHER CRAPSWORTH:", "EINSTEIN:", "EGGHEAD:", "EINSTEIN:", "ANON:",
            "WALL STREET TITAN:", "EINSTEIN & EGGHEAD:", "WALL STREET TITAN:", "FILCHER CRAPSWORTH:" }, speakers);
        // Two sound cues play exactly once during the story, and the power-up sound is stopped by
        // the end.
        Assert.Equal(1, Logged("Protect: AudioSource.Play"));
        Assert.Equal(1, Logged("CrowdScared: AudioSource.Play"));
        Assert.False(Get<AudioSource>("TitanPowerUp").isPlaying);
        // At the end the storyboard is back at -150 and the loading screen is shown. Level 3 is
        // queued, where selecting NYSE queues 5.
        Assert.Equal(-150f, Pos("storyboard").y);
        Assert.Equal(408f, Pos("loading_screen").y);
        Assert.Equal(3, DTUtility.LevelToLoad);
    }

    [Fact]
    public void AdvanceStory_IsIgnoredWhileTyping_AndMovesOnFromAWait()
    {
        Scenes.LoadMainMenu();
        MainMenuCameraScript.ShowCinematic();
        Teletype teletype = Get<Teletype>("speech_text");
        UILabel speech = Get<UILabel>("speech_text");
        MainMenuCameraScript.AdvanceStory();
        // The first AdvanceStory starts the story. The loop waits for typing to begin so that the
        // next call lands mid-line.
        while (teletype.TypingMode != Teletype.TypingStatus.Typing) { Engine.Frame(); }

        // Advancing while text is typing is ignored: the line still finishes as FirstSpeech.
        MainMenuCameraScript.AdvanceStory();
        while (teletype.TypingMode != Teletype.TypingStatus.Finished) { Engine.Frame(); }
        // One more frame after Finished is needed before the full text and the arrow are checked.
        Engine.Frame();
        Assert.Equal(Scenes.FirstSpeech, speech.text);
        Assert.True(Get<UISprite>("button_advance_icon").enabled);

        // Advancing from a wait hides the arrow at once, and 100 frames later the next line is
        // complete.
        MainMenuCameraScript.AdvanceStory();
        Assert.False(Get<UISprite>("button_advance_icon").enabled);
        Engine.Frame(100);
        Assert.Equal("It shall protect the good people of this city,", speech.text);
    }

    [Fact]
    public void FinishCinematic_SkipPath_FirstPlayStartsZucati_LaterPlayShowsLevelSelect()
    {
        Scenes.LoadMainMenu();
        MainMenuCameraScript.ShowCinematic();
        // Playing the power-up sound first shows that FinishCinematic stops it.
        MasterAudio.PlaySound(MasterAudio.SoundType.TitanPowerUp);
        MainMenuCameraScript.FinishCinematic();
        Assert.False(Get<AudioSource>("TitanPowerUp").isPlaying);
        Engine.Frame();
        // With no score yet, finishing shows the loading screen and keeps level select hidden at
        // 850.
        Assert.Equal(408f, Pos("loading_screen").y);
        Assert.Equal(850f, Pos("level_select_menu").z);

        // Any nonzero level 1 score makes finishing open level select instead: it comes forward to
        // -138 with the score scroller, its music plays and the loading screen stays up at 1338.
        LevelSettings.ZucottiHighScore = 1;
        Application.loadedLevel = Scenes.MainMenuScene;
        Scenes.LoadMainMenu();
        MainMenuCameraScript.ShowCinematic();
        MainMenuCameraScript.FinishCinematic();
        Engine.Frame();
        Assert.Equal(-138f, Pos("level_select_menu").z);
        Assert.True(Get<Renderer>("score_scroller").enabled);
        Assert.Equal(1338f, Pos("loading_screen").y);
        Assert.Equal("level_select_music", Music());

        // A second ShowCinematic in the same load skips straight to level select.
        MainMenuCameraScript.ShowCinematic();
        Assert.Equal(-150f, Pos("storyboard").y);
    }

    [Fact]
    public void SelectAndStartLevel_ShowsItsName_EnlargesIt_ThenLoadsThroughTheLoaderAfter3Seconds()
    {
        MainMenuCameraScript menu = Scenes.LoadMainMenu();
        // Selecting NYSE names it and enlarges its screen to 0.9, while level 1 keeps 0.732. The
        // nav dots change scale and alpha.
        MainMenuCameraScript.SetSelectedLevel(LevelSettings.GameLevel.NYSE);
        Assert.Equal("STOCK EXCHANGE", Get<UILabel>("level_name_text").text);
        Assert.Equal(0.9f, GameObject.Find("level_screen_3").transform.localScale.y);
        Assert.Equal(0.732f, GameObject.Find("level_screen_1").transform.localScale.y);
        Assert.Equal(40f, GameObject.Find("nav_dot_4").transform.localScale.x);
        Assert.Equal(0.137f, Get<UISprite>("nav_dot_2").color.a);

        // The coroutine shows the loading screen at once, with a tip drawn from LoadingTips.Tips.
        menu.StartCoroutine(MainMenuCameraScript.StartSelectedLevel());
        Assert.Equal(408f, Pos("loading_screen").y);
        Assert.Contains(Get<UILabel>("loading_tip_text").text, Get<LoadingTips>("loading_tip_text").Tips);
        // After 145 frames the loading music has played once and the scene has not changed yet.
        // About 10 frames later level 5 is queued.
        Engine.Frame(145);
        Assert.Equal(1, Logged("Main Camera: AudioSource.PlayOneShot(loading_music)"));
        Assert.Equal(Scenes.MainMenuScene, Application.loadedLevel);
        Engine.Frame(10);
        Assert.Equal(5, DTUtility.LevelToLoad);

        // The loader then opens the queued level 5.
        Scenes.LoadLoader();
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectBack_PutsTheMainMenuBack_AndTheIntroMusicOnTheNextFixedStep()
    {
        // A nonzero score makes FinishCinematic open level select, which this test then closes.
        LevelSettings.ZucottiHighScore = 1;
        Scenes.LoadMainMenu();
        MainMenuCameraScript.ShowCinematic();
        MainMenuCameraScript.FinishCinematic();
        Engine.Frame();
        // Hiding moves both screens at once, but the music switches back only on the next frame.
        MainMenuCameraScript.HideLevelSelectScreen();
        Assert.Equal(0f, Pos("main_menu").x);
        Assert.Equal(850f, Pos("level_select_menu").z);
        Assert.Equal("level_select_music", Music());
        Engine.Frame();
        Assert.Equal("menu_music_start", Music());
    }

    [Fact]
    public void Options_ClosingPutsBackTheScreenItWasOpenedFrom()
    {
        Scenes.LoadMainMenu();
        // Opened from the main menu (false), closing brings the main menu back to 0.
        MainMenuCameraScript.ShowOptionsScreen(false);
        Assert.Equal(-191f, Pos("options_screen").z);
        Assert.Equal(-1000f, Pos("main_menu").x);
        MainMenuCameraScript.HideOptionsScreen();
        Assert.Equal(-1000f, Pos("options_screen").z);
        Assert.Equal(0f, Pos("main_menu").x);

        MainMenuCameraScript.ShowCinematic();
        // Opened with true, closing restores level select at -138 and leaves the main menu off to
        // the side.
        MainMenuCameraScript.ShowOptionsScreen(true);
        Assert.Equal(850f, Pos("level_select_menu").z);
        MainMenuCameraScript.HideOptionsScreen();
        Assert.Equal("(0, 0, -138)", Pos("level_select_menu").ToString());
        Assert.Equal(-1000f, Pos("main_menu").x);
    }

    [Fact]
    public void Credits_PlayTheCameraAnimation_AndHidingPutsTheCameraBack()
    {
        Scenes.LoadMainMenu();
        Animation animation = Get<Animation>("Main Camera");
        MainMenuCameraScript.ShowCreditsScreen();
        Assert.True(Get<UIPanel>("credits_menu").enabled);
        Assert.True(animation.isPlaying);
        Assert.False(Get<Renderer>("score_scroller").enabled);

        // The camera is moved far away to show that hiding the credits resets it to (0, 0, -10).
        // Hiding the credits also returns to the options screen at -191.
        Camera.mainCamera.transform.position = new Vector3(0f, -2000f, -10f);
        MainMenuCameraScript.HideCreditsScreen();
        Assert.False(Get<UIPanel>("credits_menu").enabled);
        Assert.False(animation.isPlaying);
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.mainCamera.transform.position);
        Assert.Equal(-191f, Pos("options_screen").z);
    }

    [Fact]
    public void Settings_MusicChangesOnTheNextFixedStepAndIsRemembered_PowerUpInfoFlips()
    {
        Scenes.LoadMainMenu();
        // The music change waits for the next frame.
        MainMenuCameraScript.ToggleMusic();
        Assert.Equal("menu_music_start", Music());
        Engine.Frame();
        Assert.Equal("none", Music());

        // The setting survives a reload: MusicOn is false and no music starts over 10 frames.
        // Toggling again restores the intro track on the next frame.
        Scenes.LoadMainMenu();
        Assert.False(DTUtility.MusicOn);
        Engine.Frame(10);
        Assert.Equal("none", Music());
        MainMenuCameraScript.ToggleMusic();
        Engine.Frame();
        Assert.Equal("menu_music_start", Music());

        // The power-up info flag starts on, and each toggle flips it at once.
        MainMenuCameraScript.TogglePowerUpInfo();
        Assert.False(DTUtility.PowerUpInfoOn);
        MainMenuCameraScript.TogglePowerUpInfo();
        Assert.True(DTUtility.PowerUpInfoOn);
    }

    [Fact]
    public void RatingPopup_ShowsOverTheMovedMenu_AndHides()
    {
        Scenes.LoadMainMenu();
        // The popup comes down to 397 over the menu, which slides to -1000. Hiding reverses both.
        MainMenuCameraScript.ShowRatingPopup();
        Assert.Equal(397f, Pos("rating_popup").y);
        Assert.Equal(-1000f, Pos("main_menu").x);
        MainMenuCameraScript.HideRatingPopup();
        Assert.Equal(1050f, Pos("rating_popup").y);
        Assert.Equal(0f, Pos("main_menu").x);
    }

    [Fact]
    public void MenuMusic_IntroHandsOverToTheLoopNearItsEnd()
    {
        Scenes.LoadMainMenu();
        // The intro track is still playing at 190 frames and the loop has taken over by 195.
        Engine.Frame(190);
        Assert.Equal("menu_music_start", Music());
        Engine.Frame(5);
        Assert.Equal("menu_music_loop", Music());
    }

    [Fact]
    public void AdFallback_AFailedHeyZapAdShowsAnAppFloodAd()
    {
        Scenes.LoadMainMenu();
        // The second load requests an interstitial. The single full-screen call from the other SDK
        // shows that the failed first ad falls back to it.
        Scenes.LoadMainMenu();

        Assert.Equal(1, Logged("HeyzapLib.showInterstitialAd"));
        Assert.Equal(1, Logged("AppFlood.ShowFullScreen"));
    }
}
