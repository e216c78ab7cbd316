// The host's part of a scene load: builds the game's scenes in code, with no art, as Unity would
// load them from the scene files, then sends Awake and Start.
using UnityEngine;

/// <summary>
/// Each loader clears the engine, builds objects with the names the game's scripts look up, then
/// calls Wake. Every object is made through Add, with world coordinates and an optional parent.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program writes this into Application.loadedLevel before each menu load and loops while it
    /// stays.
    /// </summary>
    public const int MainMenuScene = 0;

    /// <summary>
    /// Put into the speech label; Teletype's Awake, sent by Wake, takes the label's text as its
    /// first paragraph and empties the label.
    /// </summary>
    public const string FirstSpeech = "Behold the Wall Street Titan!";

    /// <summary>
    /// Loads the main menu: the camera with its MainMenuCameraScript and inspector fields, every
    /// object its Awake looks up by name, the loading tips and the sounds.
    /// </summary>
    public static MainMenuCameraScript LoadMainMenu()
    {
        // Clearing first keeps objects from the previous scene from being found by name.
        Engine.Clear();
        GameObject camera = Add("Main Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animation>().AddClip("main_camera_credits_anim", 20f);
        MainMenuCameraScript menu = camera.AddComponent<MainMenuCameraScript>();

        // Built at z -1000; Program compares z before and after ShowOptionsScreen and
        // HideOptionsScreen.
        menu.OptionsScreenPrefab = Add("options_screen", null, 0, 0, -1000).transform;
        menu.MainMenu = Add("main_menu", null, 0, 0, 0).transform;
        Add("button_playoffline", menu.MainMenu, 0, -100, 0);
        Add("button_fblogin", menu.MainMenu, 0, -200, 0);
        menu.PlayOfflineMenu = Add("play_offline_menu", null, 0, 0, 850).transform;

        menu.LevelSelectMenu = Add("level_select_menu", null, 0, 0, 850).transform;
        Transform bottom = Add("ui_bg_bottom", menu.LevelSelectMenu, 0, 0, 0).transform;
        Add("level_name_text", Add("level_name_bg", bottom, 0, 0, 0).transform, 0, 0, 0).AddComponent<UILabel>();
        // Three slots at x 300, 600 and 900. Each has a sprite, a collider, a label, a lock (off)
        // and four star sprites (off), named as ShowLevels reads them.
        for (int i = 1; i <= 3; i++)
        {
            GameObject screen = Add("level_screen_" + i, bottom, 300 * i, 0, 0);
            screen.AddComponent<UISprite>();
            screen.AddComponent<Collider>();
            Add("level_" + i + "_text", screen.transform, 0, 0, 0).AddComponent<UILabel>();
            Add("level_screen_" + i + "_lock", screen.transform, 0, 0, 0).AddComponent<UISprite>().enabled = false;
            Transform stars = Add("screen" + i + "_starHolder", screen.transform, 0, 0, 0).transform;
            foreach (string star in new[] { "1star", "2star_left", "2star_right", "3star" })
            {
                Add("level_screen_" + i + "_" + star, stars, 0, 0, 0).AddComponent<exSprite>().enabled = false;
            }
        }
        Transform dots = Add("nav_dot_holder", Add("ui_bg_top", menu.LevelSelectMenu, 0, 0, 0).transform, 0, 0, 0).transform;
        // Four nav dots at x 30, 60, 90 and 120.
        for (int i = 1; i <= 4; i++)
        {
            Add("nav_dot_" + i, dots, 30 * i, 0, 0).AddComponent<UISprite>();
        }

        GameObject credits = Add("credits_menu", null, 0, 0, 0);
        // The credits panel starts disabled; Program reads its enabled flag after
        // ShowCreditsScreen.
        credits.AddComponent<UIPanel>().enabled = false;
        Add("credits_full_text", credits.transform, 0, 0, 0).AddComponent<UILabel>().text = "CREDITS";
        menu.CreditsMenu = credits.transform;

        // Starts at y 1338; PlayStoryboard treats y 408 as shown.
        menu.LoadingScreenHolder = Add("loading_screen", null, 0, 1338, 0).transform;
        GameObject tip = Add("loading_tip_text", menu.LoadingScreenHolder, 0, 0, 0);
        tip.AddComponent<UILabel>();
        // LoadingTips keeps its position in a static counter and wraps it modulo the count, so
        // with three tips the fourth call shows the first again, even across loads.
        tip.AddComponent<LoadingTips>().Tips = new[] { "TIP: SMASH SUITS FOR CASH.", "TIP: EAT FOOD TO HEAL.", "TIP: FLIP COP CARS." };

        menu.ScoreScroller = Add("score_scroller", null, 0, 0, 0).transform;
        menu.ScoreScroller.gameObject.AddComponent<Renderer>();

        menu.StoryboardHolder = Add("storyboard", null, 0, -150, 0).transform;
        Transform portraits = Add("portraits_holder", menu.StoryboardHolder, 0, 0, 0).transform;
        // The speech background's fill starts at 0.
        Add("portrait_speech_bg", portraits, 0, 0, 0).AddComponent<UIFilledSprite>().fillAmount = 0f;
        Transform textPanel = Add("TextPanel", portraits, -325, 0, 0).transform;
        UILabel speaker = Add("speech_name_text", textPanel, 0, 0, 0).AddComponent<UILabel>();
        speaker.text = "FILCHER CRAPSWORTH:";
        speaker.enabled = false;
        GameObject speech = Add("speech_text", textPanel, 0, 0, 0);
        speech.AddComponent<UILabel>().text = FirstSpeech;
        // Added after the label text is set, since Wake sends Awake only after the whole scene is
        // built, and Awake reads that text.
        speech.AddComponent<Teletype>();
        // Starting x values for the portraits, which PlayStoryboard prints after each paragraph.
        Add("portrait_crapsworth", portraits, -909, 0, 0);
        Add("portrait_hacker_off", portraits, 680, 0, 0).AddComponent<UISprite>().spriteName = "hacker_off";
        Add("portrait_einstein", portraits, -909, 0, 0);
        Add("portrait_egghead", portraits, 680, 0, 0);
        Add("portrait_egghead_left", portraits, -859, 0, 0);
        // Both storyboard backgrounds exist, each with its own titan_glow child, and all four
        // sprites start disabled.
        foreach (string background in new[] { "bg_scene", "bg_scene_wide" })
        {
            GameObject bg = Add(background, menu.StoryboardHolder, 0, 0, 0);
            bg.AddComponent<UISprite>().enabled = false;
            Add("titan_glow", bg.transform, 0, 0, 0).AddComponent<UISprite>().enabled = false;
        }
        Add("button_advance_icon", menu.StoryboardHolder, 0, 0, 0).AddComponent<UISprite>().enabled = false;

        menu.FiveStarRatingPopup = Add("rating_popup", null, 0, 1050, 0).transform;

        // Clips are named so that Program's Music can print which one plays.
        menu.introMusic = new AudioClip("menu_music_start", 4f);
        menu.musicLoop = new AudioClip("menu_music_loop", 60f);
        menu.levelSelectMusic = new AudioClip("level_select_music", 60f);
        menu.loadingScreenMusic = new AudioClip("loading_music", 5f);

        AddMasterAudio();
        Wake();
        return menu;
    }

    /// <summary>
    /// Loads a level scene with the scripts a level has: the camera, a ZeroAnimation, the pause and
    /// SDK buttons, Game Center sign-in and the sounds.
    /// </summary>
    public static void LoadLevel()
    {
        Engine.Clear();
        GameObject camera = Add("Main Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>();
        camera.AddComponent<GameCenterInit>();
        GameObject hand = Add("tutorial_hand", null, 0, 0, 0);
        hand.AddComponent<Animation>().AddClip("tutorial_point", 2f);
        hand.AddComponent<ZeroAnimation>();
        Add("pause_icon", null, 0, 0, 0).AddComponent<PauseIcon>();
        Add("button_unpause", null, 0, 0, 0).AddComponent<Unpause>();
        Add("button_checkin", null, 0, 0, 0).AddComponent<HeyzapCheckin>();
        Add("button_leaderboard", null, 0, 0, 0).AddComponent<HeyzapLeaderboard>();
        Add("button_more_games", null, 0, 0, 0).AddComponent<MoreGames>();
        AddMasterAudio();
        Wake();
    }

    /// <summary>
    /// Loads the loader scene, whose LevelLoader asks for the level's scene.
    /// </summary>
    public static void LoadLoader()
    {
        Engine.Clear();
        Add("level_loader", null, 0, 0, 0).AddComponent<LevelLoader>();
        Wake();
    }

    private static void AddMasterAudio()
    {
        GameObject master = Add("MasterAudio", null, 0, 0, 0);
        master.AddComponent<MasterAudio>();
        // One child per SoundType, named exactly as the enum value, because MasterAudio.SourceOf
        // finds a child by sound.ToString(). For example, TitanPowerUp gets a child named
        // "TitanPowerUp" whose clip is "titanpowerup".
        foreach (string sound in System.Enum.GetNames(typeof(MasterAudio.SoundType)))
        {
            Add(sound, master.transform, 0, 0, 0).AddComponent<AudioSource>().clip = new AudioClip(sound.ToLower(), 30f);
        }
    }

    private static void Wake()
    {
        // Awake goes to every object before any Start, so a Start can use statics such as
        // MasterAudio's and LoadingTips' current, which Awake sets.
        Engine.Send("Awake");
        Engine.Send("Start");
    }

    private static GameObject Add(string name, Transform parent, float x, float y, float z)
    {
        GameObject o = new GameObject(name);
        // Parent first, then position. transform.position is a world position, so the coordinates
        // given are world coordinates whatever the parent.
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }
}
