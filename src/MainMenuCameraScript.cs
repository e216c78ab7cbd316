/*
 * Runs the main menu scene. It slides NGUI screens on and off by setting one axis of each screen's
 * transform, switches menu music, fills in the level select screen with lock state and star
 * ratings, plays an intro cinematic as a step-by-step state machine, and loads the chosen level
 * behind a loading screen. Awake copies the inspector references into static fields, so the public
 * static methods only work after Awake has run. Those static methods mostly set shared flags such
 * as musicChangeStatus, skipLevelSelect and storyboardStep, and FixedUpdate acts on those flags on
 * each physics step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AppLift;

public class MainMenuCameraScript : MonoBehaviour
{
	#region Score Constants
	/// <summary>
	/// A level's high score gives 3 stars at or above its 3-star value, 2 stars at or above its
	/// 2-star value, and 1 star below that. For example, a Zucati score of 1,300,000 passes
	/// 1,200,000 but not 1,500,000, so it earns 2 stars.
	/// </summary>
	private const int ZUC_3STAR_SCORE = 1500000; // over 1,500,000
	private const int ZUC_2STAR_SCORE = 1200000; // between 1,200,000 and 1,499,999
    private const int OWS_3STAR_SCORE = 3500000; // over 3,500,000
    private const int OWS_2STAR_SCORE = 2500000; // between 2,500,000 and 3,499,999
    private const int NYSE_3STAR_SCORE = 8000000; // over 8,000,000
    private const int NYSE_2STAR_SCORE = 5000000; // between 5,000,000 and 7,999,999
	#endregion
	
	#region Constants
	/// <summary>
	/// Overlay text on a level thumbnail: the first string is for an unlocked level with no high
	/// score yet, the second for a level that has a high score.
	/// </summary>
	private const string LEVEL_UNLOCKED = "ENEMIES\n\nDETECTED";
	private const string AREA_CLEARED_UNLOCKED = "AREA\n\nCLEARED";
	
	/// <summary>
	/// Each screen is shown or hidden by setting a single axis of its transform to one of these
	/// pairs. The options and level select screens use Z, and the loading screen uses Y.
	/// </summary>
	private const int OPTION_SCREEN_OFFSCREEN_Z = -1000;
	private const int OPTION_SCREEN_ONSCREEN_Z = -191;
	private const int LEVEL_SELECT_SCREEN_OFFSCREEN_Z = 850;
	private const int LEVEL_SELECT_SCREEN_ONSCREEN_Z = -138;
	private const int LOADING_SCREEN_OFFSCREEN_Y = 1338;
	private const int LOADING_SCREEN_ONSCREEN_Y = 408;
	
	/// <summary>
	/// X positions for the cinematic speech panel. TextPanelToRight, TextPanelToMoreRight and
	/// TextPanelToLeft each set one of them, depending on which side the speaking portrait is on.
	/// </summary>
	private const int CINEMATIC_TEXT_PANEL_RIGHT_X = -325;
	private const int CINEMATIC_TEXT_PANEL_MORE_RIGHT_X = -290;
	private const int CINEMATIC_TEXT_PANEL_LEFT_X = -589;
	private const int CINEMATIC_OFFSCREEN_Y = -150;
	private const int CINEMATIC_ONSCREEN_Y = -990;
	
	private const int RATING_POPUP_OFFSCREEN_Y = 1050;
	private const int RATING_POPUP_ONSCREEN_Y = 397;
	
	private const int STORYBOARD_OFFSCREEN_Y = -125;
	private const int STORYBOARD_ONSCREEN_Y = -990;
	/// <summary>
	/// Portraits enter from the left and stop at FILCHER_ONSCREEN_X, or enter from the right and
	/// stop at HACKER_ONSCREEN_X. Einstein and Egghead reuse these same stopping points. The
	/// offscreen values are read through the resolution-adjusted properties below.
	/// </summary>
	private const int FILCHER_OFFSCREENX = -909;
	private const int FILCHER_ONSCREEN_X = -472;
	private const int HACKER_OFFSCREENX = 680;
	private const int HACKER_ONSCREEN_X = 250;
	#endregion
	
	#region Inspector variables
	public Transform OptionsScreenPrefab;
	public Transform MainMenu;
	public Transform PlayOfflineMenu;
	public Transform LevelSelectMenu;
	public Transform CreditsMenu;
	public Transform LoadingScreenHolder;
	public Transform ScoreScroller;
	public Transform StoryboardHolder;
	public Transform FiveStarRatingPopup;
	
	public AudioClip introMusic;
	public AudioClip musicLoop;
	public AudioClip levelSelectMusic;
	public AudioClip loadingScreenMusic;
	#endregion
	
	#region Types
	/// <summary>
	/// A one-shot request to the audio source. Static methods set it, and FixedUpdate carries it
	/// out and then puts it back to Stay.
	/// </summary>
	private enum MusicChangeStatus
    {
        Stay,
        On,
        Off,
        ChangeToLevelSelect,
        LevelLoading
    }
	
	/// <summary>
	/// The cinematic's states in playing order. AnimateStoryboard moves through them one fixed step
	/// at a time. It never leaves an AfterSpeech1Wait to AfterSpeech7Wait state by itself;
	/// AdvanceStory does that. The later waits are timed instead.
	/// </summary>
	private enum StoryBoardStep
    {
		None,
		StartFilcherSlide,
		SlideTextBGFill,
		FilcherNameShow,
		FilcherSpeech1,
		AfterSpeech1Wait,
		FilcherSpeech2,
		AfterSpeech2Wait,
		FilcherSpeech3,
		AfterSpeech3Wait,
		FilcherSlideOut,
		HackerSlideIn,
		HackerThought1,
		HackerSlideOut,
		FilcherSlide2,
		FilcherSpeech4,
		AfterSpeech4Wait,
		FilcherSlideOut2,
		EinsteinSlide,
		EinsteinSpeech,
		AfterSpeech5Wait,
		EinsteinSlideOut,
		EggheadSlide,
		EggheadSpeech,
		AfterSpeech6Wait,
		EggheadSlideOut,
		EinsteinSlide2,
		EinsteinSpeech2,
		AfterSpeech7Wait,
		EinsteinSlideOut2,
		HackerSlide2,
		HackerThought2,
		HackerSlideOut2,
		SlideTextBGFillOut,
		PanUpToTitan,
		SlideTextBGFill2,
		TitanSpeech,
		AfterSpeech8Wait,
		EinsteinEggheadSlide,
		ScientistSpeech,
		AfterSpeech9Wait,
		EinsteinEggheadSlideOut,
		SlideTextBGFillOut2,
		TitanGlow,
		SlideTextBGFill3,
		TitanSpeech2,
		AfterSpeech10Wait,
		FilcherSlide3,
		FilcherSpeech5,
		AfterSpeech11Wait,
		HideCinematic,
		Finished
    }
	#endregion
	
	#region Variables
	// NGUI references
	private UILabel[] levelOverlayTexts;
	/// <summary>
	/// Both arrays are indexed 0 to 2 in level order and are filled in Awake from the three
	/// level_screen holders.
	/// </summary>
	private UISprite[] levelLocks;
	
	// Static references
	private static Transform transOptionsScreen;
	/// <summary>
	/// Static copies of inspector objects and screen positions, so the public static methods can
	/// work without an instance. Awake reassigns them every time the scene loads.
	/// </summary>
	private static Vector3 mainMenuOnscreenPos;
	private static Vector3 mainMenuOffscreenPos;
	private static Animation creditsAnim;
	private static UIPanel creditsPanel;
	private static UILabel creditsText;
	private static Vector3 offlineOffscreenPos;
	private static Vector3 offlineOnscreenPos;
	private static Transform statMainMenu;
	private static Transform statLevelSelectMenu;
	private static Vector3 levelSelectMenuPos;
	private static AudioClip statLevelSelectMusic;
	private static Transform statFiveStarRatingPopup;
	private static bool optionsShownFromLevelSelect;
	/// <summary>
	/// Pending music change. Only FixedUpdate reads it and resets it to Stay.
	/// </summary>
	private static MusicChangeStatus musicChangeStatus;
	private static Transform statLoadingScreenHolder;
	private static Transform statScoreScroller;
	private static Transform cinematicTextPanel;
	private static Transform statStoryboardHolder;
	private static Teletype statSpeechBox;
	/// <summary>
	/// Current cinematic state. It is shared by AnimateStoryboard, AdvanceStory, ShowCinematic and
	/// FinishCinematic.
	/// </summary>
	private static StoryBoardStep storyboardStep;
	private static Transform cineBG;
	private static UISprite cineSprite;
	private static UISprite advanceArrow;
	private static UILabel selectedLevelName;
	
	// Storyboard refs
	private Transform filcher;
	private UISprite hackerOff;
	private Transform einstein;
	private Transform egghead;
	private Transform eggheadLeft;
	private static UISprite titanGlow;
	private UIFilledSprite dialogueTextBG;
	private static UILabel charName;
	
	// Storyboard variables
	private int titanPanTop = -350; // Will change for tall screens
	private readonly string filcherCharName = "FILCHER CRAPSWORTH:";
	private readonly string hackerCharName = "ANON:";
	private readonly string einsteinCharName = "EINSTEIN:";
	private readonly string eggheadCharName = "EGGHEAD:";
	private readonly string titanCharName = "WALL STREET TITAN:";
	private readonly string einsteinEggheadCharName = "EINSTEIN & EGGHEAD:";
	/// <summary>
	/// All three speeds are applied once per FixedUpdate, so they are counted per physics step, not
	/// per second. A portrait moves 28 units per step, and the dialogue background changes its fill
	/// by 0.13 per step.
	/// </summary>
	public int CharacterSlideSpeed = 28;
	public float Story_TextBGFillSpeed = 0.13f;
	public float PanUpSpeed = 10.0f;
	
	/// <summary>
	/// Time.time stamps for the timed waits. hackerThoughtStartTime serves both hacker thoughts,
	/// and titanWaitTime is reused by every timed wait after the Titan speaks.
	/// </summary>
	private float hackerThoughtStartTime;
	private float titanGlowTime;
	private float titanWaitTime;
	/// <summary>
	/// Makes the hacker sprite swap and its sounds happen only once during HackerThought2. It is
	/// reset only in Awake.
	/// </summary>
	private bool hackerSoundPlayed;
	
	// Colors
	private readonly Color greenLevelColor = new Color( 0f, 1f, 0, 1f ); // green
	private readonly Color redLevelColor = new Color( 1f, 0f, 0f, 1f ); // red
	private readonly Color lockedLevelColor = new Color( 0.2f, 0.2f, 0.2f, 1f ); // dark gray
	private readonly Color unlockedLevelColor = new Color( 0.839f, 0.839f, 0.839f, 1f ); // light gray
	
	// Other
	private static bool storyBoardShown = false;
	/// <summary>
	/// Level started by StartSelectedLevel. Its integer value is passed as the level index to load.
	/// </summary>
	private static LevelSettings.GameLevel selectedLevel;
	/// <summary>
	/// When set, the next FixedUpdate clears it and starts StartSelectedLevel. This lets static
	/// code such as FinishCinematic start the coroutine without an instance.
	/// </summary>
	private static bool skipLevelSelect;
	/// <summary>
	/// Saved in Awake and restored by HideCreditsScreen, because the credits animation plays on the
	/// main camera.
	/// </summary>
	private static Vector3 cameraInitialPosition;
	/// <summary>
	/// Local scales for the selected and unselected thumbnails and nav dots, applied by
	/// SetSelectedLevel.
	/// </summary>
	private static readonly Vector3 normalLevelThumbnail = new Vector3( 0.298f, 0.732f, 1.0f ); // default = 0.298, 0.732, 1
	private static readonly Vector3 largeLevelThumbnail = new Vector3( 0.366f, 0.900f, 1.0f ); // default = 0.298, 0.732, 1
	private static readonly Vector3 normalLevelDot = new Vector3( 25.0f, 25.0f, 1.0f ); // default = 25, 25, 1
	private static readonly Vector3 largeLevelDot = new Vector3( 40f, 40f, 1.0f ); // default = 25, 25, 1
	
	// NGUI refs which are populated in Awake
	private static Dictionary<LevelSettings.GameLevel, UISprite> levelThumbnails = new Dictionary<LevelSettings.GameLevel, UISprite>();
	/// <summary>
	/// Static dictionaries live across scene reloads, so Awake clears them before adding entries.
	/// </summary>
	private static Dictionary<LevelSettings.GameLevel, UISprite> levelDots = new Dictionary<LevelSettings.GameLevel, UISprite>();
	private static Dictionary<LevelSettings.GameLevel, exSprite[]> levelRatingStars = new Dictionary<LevelSettings.GameLevel, exSprite[]>();
	
	// RevMob
	private static RevMob revmob;
	private Transform playOfflineButton;
	private Transform playFBButton;
    #endregion
	
	#region Resolution Adjustment
	/// <summary>
	/// On tall screens the offscreen X moves 70 units further out on each side: Filcher's becomes
	/// -909 - 70 = -979 and the hacker's becomes 680 + 70 = 750.
	/// </summary>
	private int FilcherOffscreenX { get { return FILCHER_OFFSCREENX - ( DTUtility.IsTallScreen ? 70 : 0 ); } }
	private int HackerOffscreenX { get { return HACKER_OFFSCREENX + ( DTUtility.IsTallScreen ? 70 : 0 ); } }

	private void AdjustForRam()
	{
		NGUITools.SetActive(playOfflineButton.gameObject, false); 
		NGUITools.SetActive(playFBButton.gameObject, false);
	}
	
	/// <summary>
	/// On tall screens it nudges the starting portrait positions outward to match the wider
	/// offscreen X values. It needs the portrait references, so it can only run after Awake has
	/// looked them up.
	/// </summary>
	private void AdjustForResolution()
	{
		if( DTUtility.IsTallScreen )
		{
			// Cinematic
			Vector3 pos = egghead.position;
			pos.x += 400f;
			egghead.position = pos;
			
			pos = eggheadLeft.position;
			pos.x -= 75f;
			eggheadLeft.position = pos;
			
			pos = filcher.position;
			pos.x -= 60f;
			filcher.position = pos;
			
			pos = hackerOff.transform.position;
			pos.x += 70f;
			hackerOff.transform.position = pos;
			
			pos = einstein.position;
			pos.x -= 40f;
			einstein.position = pos;
		}
	}
	#endregion
	
	#region Unity Events
	/// <summary>
	/// Looks up every scene object the class uses by child name, caches them in static fields,
	/// resets the per-scene flags, fills in the level select screen and starts the intro music.
	/// FindChild returns null for a missing child, so a renamed child object makes the following
	/// GetComponent call fail here.
	/// </summary>
	private void Awake()
	{
		// Outside the editor the frame rate is capped at 60. In the editor, -1 uses the platform
		// default.
		if( !Application.isEditor )
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = -1;
		}
		
		cameraInitialPosition = Camera.mainCamera.transform.position;
		
		// skip level select?
        skipLevelSelect = false;
		// These statics keep their values from a previous visit to the scene, so they are reset
		// here: the cinematic plays again, and Zucati becomes the default level.
		storyBoardShown = false;
		selectedLevel = LevelSettings.GameLevel.Zucati;
		hackerSoundPlayed = false;
		
		transOptionsScreen = OptionsScreenPrefab;
		mainMenuOnscreenPos = MainMenu.position;
		// The main menu is hidden by moving it 1000 units left of where it sits in the scene.
		mainMenuOffscreenPos = mainMenuOnscreenPos;
        mainMenuOffscreenPos.x -= 1000f;
        // The offline menu is laid out offscreen in the scene, and its onscreen position is 1001
        // units to the left.
        offlineOffscreenPos = PlayOfflineMenu.position;
        offlineOnscreenPos = offlineOffscreenPos;
        offlineOnscreenPos.x -= 1001;
        statMainMenu = MainMenu;
		statLevelSelectMusic = levelSelectMusic;
		statStoryboardHolder = StoryboardHolder;
		statFiveStarRatingPopup = FiveStarRatingPopup;
		
		musicChangeStatus = MusicChangeStatus.Stay;
        statLevelSelectMenu = LevelSelectMenu;
        statLoadingScreenHolder = LoadingScreenHolder;
        statScoreScroller = ScoreScroller;
		
		creditsPanel = (UIPanel) CreditsMenu.GetComponent( typeof( UIPanel ) );
        creditsText = creditsPanel.transform.FindChild( "credits_full_text" ).GetComponent<UILabel>();
        creditsAnim = Camera.mainCamera.GetComponent<Animation>();
        optionsShownFromLevelSelect = false;
		
		storyboardStep = StoryBoardStep.None;
        Transform portraitsHolder = StoryboardHolder.FindChild( "portraits_holder" );
        dialogueTextBG = portraitsHolder.FindChild( "portrait_speech_bg" ).GetComponent<UIFilledSprite>();
        cinematicTextPanel = portraitsHolder.FindChild("TextPanel");
        charName = cinematicTextPanel.FindChild( "speech_name_text" ).GetComponent<UILabel>();
        statSpeechBox = cinematicTextPanel.FindChild( "speech_text" ).GetComponent<Teletype>();
        
        Transform sbBG = StoryboardHolder.FindChild( "bg_scene" );
        Transform sbBGWide = StoryboardHolder.FindChild( "bg_scene_wide" );
        // Tall screens and tablets use the wide background and hide the other one. They also pan
        // further (to y -530 instead of -350) and faster (12.75 instead of 10 per step).
        if( DTUtility.IsTallScreen || DTUtility.isTablet )
        {
        	cineBG = sbBGWide;
        	NGUITools.SetActive( sbBG.gameObject, false );
        	titanPanTop = -530;
        	PanUpSpeed = 12.75f;
        }
        else
        {
        	cineBG = sbBG;
        	NGUITools.SetActive( sbBGWide.gameObject, false );
        }
        
        cineSprite = cineBG.GetComponent<UISprite>();
        titanGlow = cineBG.FindChild( "titan_glow" ).GetComponent<UISprite>();
        advanceArrow = StoryboardHolder.FindChild( "button_advance_icon" ).GetComponent<UISprite>();
        filcher = portraitsHolder.FindChild( "portrait_crapsworth" );
        hackerOff = portraitsHolder.FindChild( "portrait_hacker_off" ).GetComponent<UISprite>();
        einstein = portraitsHolder.FindChild( "portrait_einstein" );
        egghead = portraitsHolder.FindChild( "portrait_egghead" );
        eggheadLeft = portraitsHolder.FindChild( "portrait_egghead_left" );
		
		Transform uiBottom = LevelSelectMenu.FindChild( "ui_bg_bottom" );
        selectedLevelName = uiBottom.FindChild( "level_name_bg" ).FindChild( "level_name_text" ).GetComponent<UILabel>();
		Transform lvlStar1Holder = uiBottom.FindChild( "level_screen_1" );
		Transform lvlStar2Holder = uiBottom.FindChild( "level_screen_2" );
		Transform lvlStar3Holder = uiBottom.FindChild( "level_screen_3" );
		levelOverlayTexts = new UILabel[]
        {
            lvlStar1Holder.FindChild( "level_1_text" ).GetComponent<UILabel>(),
            lvlStar2Holder.FindChild( "level_2_text" ).GetComponent<UILabel>(),
            lvlStar3Holder.FindChild( "level_3_text" ).GetComponent<UILabel>()
        };
        levelLocks = new UISprite[]
        {
            lvlStar1Holder.FindChild( "level_screen_1_lock" ).GetComponent<UISprite>(),
            lvlStar2Holder.FindChild( "level_screen_2_lock" ).GetComponent<UISprite>(),
            lvlStar3Holder.FindChild( "level_screen_3_lock" ).GetComponent<UISprite>()
        };
		Transform starHolder1 = lvlStar1Holder.FindChild( "screen1_starHolder" );
		Transform starHolder2 = lvlStar2Holder.FindChild( "screen2_starHolder" );
		Transform starHolder3 = lvlStar3Holder.FindChild( "screen3_starHolder" );
		
        // Dictionary.Add throws on a duplicate key, so entries left from an earlier load must be
        // removed first.
        levelThumbnails.Clear();
        levelThumbnails.Add( LevelSettings.GameLevel.Zucati, uiBottom.FindChild( "level_screen_1" ).GetComponent<UISprite>() );
        levelThumbnails.Add( LevelSettings.GameLevel.OWS, uiBottom.FindChild( "level_screen_2" ).GetComponent<UISprite>() );
        levelThumbnails.Add( LevelSettings.GameLevel.NYSE, uiBottom.FindChild( "level_screen_3" ).GetComponent<UISprite>() );
		levelRatingStars.Clear();
		// Star sprites in index order: 0 is the single star, 1 and 2 are the left and right stars
		// of the 2-star row, and 3 is the third star. ShowUnlockedLevel enables them by these
		// indices.
		levelRatingStars.Add( LevelSettings.GameLevel.Zucati, new exSprite[]
		{
			starHolder1.FindChild( "level_screen_1_1star" ).GetComponent<exSprite>(),
			starHolder1.FindChild( "level_screen_1_2star_left" ).GetComponent<exSprite>(),
			starHolder1.FindChild( "level_screen_1_2star_right" ).GetComponent<exSprite>(),
			starHolder1.FindChild( "level_screen_1_3star" ).GetComponent<exSprite>()
		});
		levelRatingStars.Add( LevelSettings.GameLevel.OWS, new exSprite[]
		{
			starHolder2.FindChild( "level_screen_2_1star" ).GetComponent<exSprite>(),
			starHolder2.FindChild( "level_screen_2_2star_left" ).GetComponent<exSprite>(),
			starHolder2.FindChild( "level_screen_2_2star_right" ).GetComponent<exSprite>(),
			starHolder2.FindChild( "level_screen_2_3star" ).GetComponent<exSprite>()
		});
		levelRatingStars.Add( LevelSettings.GameLevel.NYSE, new exSprite[]
		{
			starHolder3.FindChild( "level_screen_3_1star" ).GetComponent<exSprite>(),
			starHolder3.FindChild( "level_screen_3_2star_left" ).GetComponent<exSprite>(),
			starHolder3.FindChild( "level_screen_3_2star_right" ).GetComponent<exSprite>(),
			starHolder3.FindChild( "level_screen_3_3star" ).GetComponent<exSprite>()
		});
		
        Transform uiTop = LevelSelectMenu.FindChild( "ui_bg_top" );
        Transform navHolder = uiTop.FindChild( "nav_dot_holder" );
        levelDots.Clear();
        // The levels use nav dots 2 to 4 of the nav dot holder.
        levelDots.Add( LevelSettings.GameLevel.Zucati, navHolder.FindChild( "nav_dot_2" ).GetComponent<UISprite>() );
        levelDots.Add( LevelSettings.GameLevel.OWS, navHolder.FindChild( "nav_dot_3" ).GetComponent<UISprite>() );
        levelDots.Add( LevelSettings.GameLevel.NYSE, navHolder.FindChild( "nav_dot_4" ).GetComponent<UISprite>() );
		
		playOfflineButton = MainMenu.FindChild( "button_playoffline" );
		playFBButton = MainMenu.FindChild( "button_fblogin" );
		
		// Finish init
        PopulateLevelSelectionScreen();
		
		// audio
		if( DTUtility.MusicOn )
		{
			audio.clip = introMusic;
			audio.Play();
		}
		
		// Runs last, because both adjustments use references that are only looked up above.
		AdjustForResolution();
		AdjustForRam();
    }
	
	/// <summary>
	/// Outside the editor it initialises the ad helpers and, when ads should be shown, enables
	/// HeyZap ads, registers the failure fallback and asks for an ad.
	/// </summary>
	private void Start()
    {
        if( !Application.isEditor )
        {
			HeyZapHelper.Init();
			AppFloodHelper.Init();
			AppLift.AppBrain.Init();
			if( DTUtility.ShouldShowAds )
			{
				HeyzapLib.enableAds();
				HeyzapLib.setAdDisplayListener( HeyZapAdDisplayListener );
			
			    HeyZapHelper.ShowAdIfNotFirstPlay();
			}
        }
		
		ShowUIButtons();
    }
	#endregion

    #region HeyZap Ad Events
    /// <summary>
    /// Only the two failure states act: each one falls back to ShowNextAd.
    /// </summary>
    private void HeyZapAdDisplayListener( string adState )
    {
        if( adState == "show" )
        {
        }
        if( adState == "hide" )
        {
        }
        if( adState == "click" )
        {
        }
        if( adState == "available" )
        {
        }
        if( adState == "failed" )
        {
            ShowNextAd();
        }
        if( adState == "fetch_failed" )
        {
            ShowNextAd();
        }
    }

    private void ShowNextAd()
    {
        AppFlood.ShowFullScreen();
    }
    #endregion

    #region Level Select methods
    /// <summary>
    /// Zucati is always drawn as unlocked, and the other two levels depend on their unlock flags.
    /// Each unlocked level that earns 3 stars adds one to the counter.
    /// </summary>
    private void PopulateLevelSelectionScreen()
    {
        int? zucottiHighscore = LevelSettings.ZucottiHighScore;
        int? owsHighscore = LevelSettings.OwsHighScore;
        int? nyseHighscore = LevelSettings.NyseHighScore;
        int levels3Starred = 0;
		
        ShowUnlockedLevel( zucottiHighscore, LevelSettings.GameLevel.Zucati, ref levels3Starred );
        if( LevelSettings.OWSUnlocked )
        {
            ShowUnlockedLevel( owsHighscore, LevelSettings.GameLevel.OWS, ref levels3Starred );
        }
        else
        {
            ShowLockedLevel( LevelSettings.GameLevel.OWS );
        }
        if( LevelSettings.NYSEUnlocked )
        {
            ShowUnlockedLevel( nyseHighscore, LevelSettings.GameLevel.NYSE, ref levels3Starred );
        }
        else
        {
            ShowLockedLevel( LevelSettings.GameLevel.NYSE );
        }

        // There are only three levels, so this is reached only when every level has 3 stars. It
        // then sets DTUtility.AreAdsDefeated.
        if( levels3Starred >= 3 )
        {
            DTUtility.AreAdsDefeated = true;
        }

    }

    /// <summary>
    /// A level with no high score shows the red "enemies detected" text. A level with a score shows
    /// the green "cleared" text and its star sprites, and a 3-star result increments the caller's
    /// counter through ref.
    /// </summary>
    private void ShowUnlockedLevel( int? levelScore, LevelSettings.GameLevel level, ref int levels3Starred )
    {
        // Turns the level enum into an index of 0 to 2 for the three-element arrays, which
        // requires the three levels to have consecutive enum values starting at 3. For example,
        // enum value 4 uses index 1.
        int labelIndex = ( int )level - 3;
        levelThumbnails[ level ].color = unlockedLevelColor;
        UILabel starText = levelOverlayTexts[ labelIndex ];
        if( levelScore.HasValue )
        {
            starText.text = AREA_CLEARED_UNLOCKED;
            starText.color = greenLevelColor;
			// Star count 3 enables indices 1, 2 and 3 but not 0, so the single-star sprite shows
			// only for a 1-star rating.
			int stars = GetNumberOfStars( level );
			switch( stars )
			{
				case 1:
					levelRatingStars[ level ][ 0 ].enabled = true;
					break;
				case 2:
					levelRatingStars[ level ][ 1 ].enabled = true;
					levelRatingStars[ level ][ 2 ].enabled = true;
					break;
				case 3:
					levelRatingStars[ level ][ 1 ].enabled = true;
					levelRatingStars[ level ][ 2 ].enabled = true;
					levelRatingStars[ level ][ 3 ].enabled = true;
					levels3Starred++;
					break;
			}
        }
        else
        {
            starText.text = LEVEL_UNLOCKED;
            starText.color = redLevelColor;
        }
    }
	
	/// <summary>
	/// Reads the stored high score for the level again instead of using ShowUnlockedLevel's
	/// argument. Nullable.Value throws when that score is null, so this must only be called for a
	/// level whose high score has a value.
	/// </summary>
	private int GetNumberOfStars( LevelSettings.GameLevel level )
	{
		switch( level )
		{
			case LevelSettings.GameLevel.Zucati:
				int score = LevelSettings.ZucottiHighScore.Value;
				if( score >= ZUC_3STAR_SCORE ) { return 3; }
				if( score >= ZUC_2STAR_SCORE ) { return 2; }
				return 1;
			case LevelSettings.GameLevel.OWS:
				score = LevelSettings.OwsHighScore.Value;
				if( score >= OWS_3STAR_SCORE ) { return 3; }
				if( score >= OWS_2STAR_SCORE ) { return 2; }
				return 1;
			case LevelSettings.GameLevel.NYSE:
				score = LevelSettings.NyseHighScore.Value;
				if( score >= NYSE_3STAR_SCORE ) { return 3; }
				if( score >= NYSE_2STAR_SCORE ) { return 2; }
				return 1;
			default:
				return 1;
		}
	}
	
    /// <summary>
    /// Shows the lock sprite, darkens the thumbnail and turns off its collider so the thumbnail
    /// cannot be selected.
    /// </summary>
    private void ShowLockedLevel( LevelSettings.GameLevel level )
    {
        int labelIndex = ( int )level - 3;
        levelLocks[ labelIndex ].enabled = true;
        levelThumbnails[ level ].collider.enabled = false;
        levelThumbnails[ level ].color = lockedLevelColor;
    }
	
	/// <summary>
	/// On each physics step it first checks for a pending level start, then carries out a pending
	/// music change, then swaps intro music for the loop, then advances the cinematic. Each step
	/// handles at most one music request.
	/// </summary>
	private void FixedUpdate()
	{
		// Check if we need to start selected level
		if( skipLevelSelect )
		{
			// The flag is cleared before the coroutine starts so the level is started only once.
			// The early return skips music and cinematic work for this step.
			skipLevelSelect = false;
			StartCoroutine( StartSelectedLevel() );
			return;
		}
		
		// Check for music fading
		switch( musicChangeStatus )
		{
			case MusicChangeStatus.Stay: // do nothing
				break;
			case MusicChangeStatus.On:
				audio.Stop();
				audio.clip = introMusic;
				audio.Play();
				musicChangeStatus = MusicChangeStatus.Stay;
				break;
			case MusicChangeStatus.Off:
				audio.Stop();
				musicChangeStatus = MusicChangeStatus.Stay;
				// Returns so the intro-to-loop check below cannot start music again on the same
				// step that stopped it.
				return;
			case MusicChangeStatus.ChangeToLevelSelect:
				audio.Stop();
				audio.clip = statLevelSelectMusic;
				audio.Play();
				musicChangeStatus = MusicChangeStatus.Stay;
				break;
			case MusicChangeStatus.LevelLoading:
				audio.Stop();
				audio.PlayOneShot( loadingScreenMusic );
				musicChangeStatus = MusicChangeStatus.Stay;
				break;
		}
			
		// Check to see if we need to play the loop (i.e. end of start clip)
		if( DTUtility.MusicOn && audio.clip.name.ToLower().EndsWith( "_start" ) && ( audio.clip.length - audio.time ) < 0.15f )
		{
			// Any clip whose name ends in "_start" is treated as an intro. Once less than 0.15 s
			// of it remains, for example at 9.9 s into a 10 s clip, it is replaced by musicLoop.
			audio.Stop();
			audio.clip = musicLoop;
			audio.Play();
		}
		
		// Runs every step even when no cinematic is playing. The None and Finished states do
		// nothing.
		AnimateStoryboard();
	}
	#endregion
	
    #region UI Screen Show/Hide methods
	/// <summary>
	/// Hides the main menu and starts the cinematic from its first step, which FixedUpdate then
	/// drives. If the cinematic has already been seen, it goes straight to FinishCinematic.
	/// </summary>
	public static void ShowCinematic()
    {
        statMainMenu.position = mainMenuOffscreenPos;
		
		// storyBoardShown is set only by FinishCinematic, so within one load of the scene the
		// cinematic plays once.
		if( storyBoardShown )
		{
			FinishCinematic();
			return;
		}
		
        cineSprite.enabled = true;
        statScoreScroller.renderer.enabled = false;
        Vector3 pos = statStoryboardHolder.position;
        pos.y = CINEMATIC_ONSCREEN_Y;
        statStoryboardHolder.position = pos;
		
		storyboardStep = StoryBoardStep.StartFilcherSlide;
    }
	
	/// <summary>
	/// Ends the cinematic. It hides its sprites, stops the power-up sound and moves the background
	/// and storyboard offscreen. On a first play it sends the player straight into Zucati;
	/// otherwise it opens level select.
	/// </summary>
	public static void FinishCinematic()
    {
        cineSprite.enabled = false;
        titanGlow.enabled = false;
		storyBoardShown = true;
		storyboardStep = StoryBoardStep.Finished;
		
		MasterAudio.StopAllOfSound( MasterAudio.SoundType.TitanPowerUp );
		
		// Move BG away
        Vector3 pos2 = cineBG.position;
        // Moves the background to y 1910, out of view, because PanUpToTitan had moved it.
        pos2.y = 1910f;
        cineBG.position = pos2;
		// Hide storyboard pane
		Vector3 pos = statStoryboardHolder.position;
        pos.y = CINEMATIC_OFFSCREEN_Y;
        statStoryboardHolder.position = pos;
		
		// On a first play, level select is skipped: the next FixedUpdate starts loading Zucati.
		if( LevelSettings.IsFirstPlay )
        {
			selectedLevel = LevelSettings.GameLevel.Zucati;
            skipLevelSelect = true;
        }
        else
        {
            ShowLevelSelectScreen();
        }
    }
	
	/// <summary>
	/// Brings the level select screen on by Z and shows the score scroller. When music is on, it
	/// asks FixedUpdate to switch to the level select music.
	/// </summary>
	private static void ShowLevelSelectScreen()
    {
        statScoreScroller.renderer.enabled = true;
        Vector3 pos = statLevelSelectMenu.position;
        pos.z = LEVEL_SELECT_SCREEN_ONSCREEN_Z;
        statLevelSelectMenu.position = pos;
            
		if( DTUtility.MusicOn )
		{
			musicChangeStatus =  MusicChangeStatus.ChangeToLevelSelect;
		}
    }

	/// <summary>
	/// Puts the main menu back and moves level select offscreen. When music is on, it asks
	/// FixedUpdate to restart the intro music.
	/// </summary>
	public static void HideLevelSelectScreen()
    {
		statMainMenu.position = mainMenuOnscreenPos;
        Vector3 pos = statLevelSelectMenu.position;
        pos.z = LEVEL_SELECT_SCREEN_OFFSCREEN_Z;
        statLevelSelectMenu.position = pos;
		
		if( DTUtility.MusicOn )
		{
			musicChangeStatus =  MusicChangeStatus.On;
		}
    }
	
    /// <summary>
    /// The flag given here decides which screen HideOptionsScreen puts back.
    /// </summary>
    public static void ShowOptionsScreen( bool fromLevelSelect )
    {
		if( fromLevelSelect )
		{
			// Saves where level select was so HideOptionsScreen can put it back, then moves it to
			// the offline menu's onscreen position to clear it from view.
			levelSelectMenuPos = statLevelSelectMenu.position;
			statLevelSelectMenu.position = offlineOnscreenPos;
		}
		else
		{
        	statMainMenu.position = mainMenuOffscreenPos;
		}
        Vector3 pos = transOptionsScreen.position;
        pos.z = OPTION_SCREEN_ONSCREEN_Z;
        transOptionsScreen.position = pos;
		
		optionsShownFromLevelSelect = fromLevelSelect;
    }

    public static void HideOptionsScreen()
    {
		// Restores whichever screen ShowOptionsScreen hid, based on the flag it saved, then moves
		// the options screen offscreen.
		if( optionsShownFromLevelSelect )
		{
			Vector3 pos2 = levelSelectMenuPos;
        	// Going back to level select puts the menu back where ShowOptionsScreen found it, at
        	// the on-screen Z, -138, as ShowLevelSelectScreen does.
        	pos2.z = LEVEL_SELECT_SCREEN_ONSCREEN_Z;
        	statLevelSelectMenu.position = pos2;
		}
		else
		{
			statMainMenu.position = mainMenuOnscreenPos;
		}
        
        Vector3 pos = transOptionsScreen.position;
        pos.z = OPTION_SCREEN_OFFSCREEN_Z;
        transOptionsScreen.position = pos;
    }
    
    /// <summary>
    /// Hides the options screen and scroller, then plays the credits animation on the main camera,
    /// stopping any other clips on it.
    /// </summary>
    public static void ShowCreditsScreen()
    {
        statScoreScroller.renderer.enabled = false;
        Vector3 pos = transOptionsScreen.position;
        pos.z = OPTION_SCREEN_OFFSCREEN_Z;
        transOptionsScreen.position = pos;

        creditsPanel.enabled = true;
        // Turning the label off and on again runs its disable and enable handlers before the
        // animation starts.
        creditsText.enabled = false;
        creditsText.enabled = true;
        creditsAnim.Play( "main_camera_credits_anim", PlayMode.StopAll );
    }
    
    /// <summary>
    /// Undoes ShowCreditsScreen. Stopping the animation leaves the camera wherever it was, so the
    /// position saved in Awake is put back.
    /// </summary>
    public static void HideCreditsScreen()
    {
        statScoreScroller.renderer.enabled = true;
		Vector3 pos = transOptionsScreen.position;
        pos.z = OPTION_SCREEN_ONSCREEN_Z;
        transOptionsScreen.position = pos;

        creditsPanel.enabled = false;
        creditsAnim.Stop();
        Camera.mainCamera.transform.position = cameraInitialPosition;
    }
    #endregion
	
	#region Settings buttons
    public static void TogglePowerUpInfo()
    {
        DTUtility.PowerUpInfoOn = !DTUtility.PowerUpInfoOn;
    }
    
    /// <summary>
    /// Flips the stored setting and queues the matching change. FixedUpdate then either restarts
    /// the intro music or stops playback.
    /// </summary>
    public static void ToggleMusic()
    {
        DTUtility.MusicOn = !DTUtility.MusicOn;
        musicChangeStatus = DTUtility.MusicOn ? MusicChangeStatus.On : MusicChangeStatus.Off;
    }
	#endregion
	
    #region Level screen slider code
    /// <summary>
    /// Records the level to start, sets its display name, and enlarges its thumbnail and nav dot
    /// while shrinking the others. The unselected dots are also faded to alpha 0.137.
    /// </summary>
    public static void SetSelectedLevel( LevelSettings.GameLevel level )
    {
        selectedLevel = level;
        switch( level )
        {
            case LevelSettings.GameLevel.Zucati:
                selectedLevelName.text = "  ZUCCOTTI PARK";
                break;
            case LevelSettings.GameLevel.OWS:
                selectedLevelName.text = "WALL ST. STATION";
                break;
            case LevelSettings.GameLevel.NYSE:
                selectedLevelName.text = "STOCK EXCHANGE";
                break;
        }
		
		// Update scroller section thumbnails
		foreach( LevelSettings.GameLevel lvl in levelThumbnails.Keys )
		{
			Transform trans = levelThumbnails[ lvl ].transform;
			if( lvl == level )
			{
				trans.localScale = largeLevelThumbnail;
			}
			else
			{
				trans.localScale = normalLevelThumbnail;
			}
		}
		
		// Update scroller nav dots
		foreach( LevelSettings.GameLevel lvl in levelDots.Keys )
		{
			UISprite sprite = levelDots[ lvl ];
			Color col = sprite.color;
			if( lvl == level )
			{
				sprite.transform.localScale = largeLevelDot;
				col.a = 1.0f;
				sprite.color = col;
			}
			else
			{
				sprite.transform.localScale = normalLevelDot;
				col.a = 0.137f;
				sprite.color = col;
			}
		}
    }
	
	/// <summary>
	/// A coroutine. The caller must run it with StartCoroutine, as FixedUpdate does. It shows the
	/// loading screen and a tip, queues the loading music, hides level select, then waits before
	/// loading.
	/// </summary>
	public static IEnumerator StartSelectedLevel()
    {
        statScoreScroller.renderer.enabled = false;
        LoadingTips.ShowNextTip();
        if( DTUtility.MusicOn )
        {
            musicChangeStatus = MusicChangeStatus.LevelLoading;
        }
        Vector3 pos = statLoadingScreenHolder.position;
        pos.y = LOADING_SCREEN_ONSCREEN_Y;
        statLoadingScreenHolder.position = pos;
        pos = statLevelSelectMenu.position;
        pos.z = LEVEL_SELECT_SCREEN_OFFSCREEN_Z;
        statLevelSelectMenu.position = pos;
        
        // WaitForSeconds uses scaled time, so the loading screen stays up for 3 s of game time
        // before the scene changes.
        yield return new WaitForSeconds( 3f );
        
        // The level enum value is used directly as the index of the level to load.
        DTUtility.LoadLevelSafe( ( int )selectedLevel );
    }
    #endregion
	
	#region Storyboard Methods
	/// <summary>
	/// Advances the cinematic by at most one state change per call. Slide states move a portrait by
	/// CharacterSlideSpeed until it passes its target, then snap it to the target and move on.
	/// Speech states wait for the Teletype to report Finished, and wait states hold for
	/// AdvanceStory or a timer.
	/// </summary>
	private void AnimateStoryboard()
	{
        switch( storyboardStep )
		{
			case StoryBoardStep.StartFilcherSlide:
				Vector3 pos = filcher.position;
            	pos.x += CharacterSlideSpeed;
            	// The snap keeps an overshoot off screen. For example, a portrait that reaches x
            	// -460 is set back to -472 and the next state begins.
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X; 
					storyboardStep = StoryBoardStep.SlideTextBGFill;
				}
            	filcher.position = pos;
				break;
			case StoryBoardStep.SlideTextBGFill:
				// At 0.13 per step the fill reaches 1 after eight additions. The following step
				// pins it at exactly 1 and moves on.
				if( dialogueTextBG.fillAmount < 1.0f ) 
				{
					dialogueTextBG.fillAmount += Story_TextBGFillSpeed;
				}
				else
				{
					dialogueTextBG.fillAmount = 1.0f;
					storyboardStep = StoryBoardStep.FilcherNameShow;
				}
				break;
			case StoryBoardStep.FilcherNameShow:
				charName.enabled = true;
				storyboardStep = StoryBoardStep.FilcherSpeech1;
				break;
			case StoryBoardStep.FilcherSpeech1:
				// The first speech has no NewParagraph call here, unlike the later ones.
				// StartTyping is called only while the Teletype is waiting to start, and the state
				// moves on once it reports Finished.
				switch( statSpeechBox.TypingMode )
				{
                    case Teletype.TypingStatus.WaitingToStart:
                        statSpeechBox.StartTyping();
						break;
					case Teletype.TypingStatus.Finished:
						storyboardStep = StoryBoardStep.AfterSpeech1Wait;
						advanceArrow.enabled = true;
						break;
				}
				break;
			case StoryBoardStep.AfterSpeech1Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.FilcherSpeech2:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech2Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech2Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.FilcherSpeech3:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech3Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech3Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.FilcherSlideOut:
				pos = filcher.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x <= FilcherOffscreenX ) 
				{
					pos.x = FilcherOffscreenX; 
					storyboardStep = StoryBoardStep.HackerSlideIn;
					statSpeechBox.ClearText();
            		charName.text = string.Empty;
				}
            	filcher.position = pos;
				break;
			case StoryBoardStep.HackerSlideIn:
				pos = hackerOff.transform.position;
            	pos.x -= CharacterSlideSpeed;
            	// The hacker enters from the right. The thought text "..." and its start time are
            	// set at the moment the portrait arrives, so the one-second wait is measured from
            	// arrival.
            	if( pos.x < HACKER_ONSCREEN_X ) 
				{
					pos.x = HACKER_ONSCREEN_X; 
					storyboardStep = StoryBoardStep.HackerThought1;
					// Start thought
					charName.text = hackerCharName;
            		statSpeechBox.NewParagraph( "...", true );
					hackerThoughtStartTime = Time.time;
				}
				hackerOff.transform.position = pos;
				break;
			// Holds the thought on screen for one second before the hacker slides out.
			case StoryBoardStep.HackerThought1:
				// Wait here
				if( ( Time.time - hackerThoughtStartTime ) > 1f )
				{
					storyboardStep = StoryBoardStep.HackerSlideOut;
				}
				break;
			case StoryBoardStep.HackerSlideOut:
				pos = hackerOff.transform.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x > HackerOffscreenX ) 
				{
					pos.x = HackerOffscreenX;
					storyboardStep = StoryBoardStep.FilcherSlide2;
            		charName.text = string.Empty;
					statSpeechBox.ClearText();
				}
				hackerOff.transform.position = pos;
				break;
			// Filcher's second entry sets the name and line as he arrives, and the speech state
			// only polls for the end of typing.
			case StoryBoardStep.FilcherSlide2:
				pos = filcher.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X;
					storyboardStep = StoryBoardStep.FilcherSpeech4;
					charName.text = filcherCharName;
					statSpeechBox.NewParagraph( "This occupation... will end!", true );
				}
            	filcher.position = pos;
				break;
			case StoryBoardStep.FilcherSpeech4:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech4Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech4Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.FilcherSlideOut2:
				pos = filcher.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x <= FilcherOffscreenX ) 
				{
					pos.x = FilcherOffscreenX;
					storyboardStep = StoryBoardStep.EinsteinSlide;
					statSpeechBox.ClearText();
            		charName.text = string.Empty;
				}
            	filcher.position = pos;
				break;
			case StoryBoardStep.EinsteinSlide:
				pos = einstein.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X;
					storyboardStep = StoryBoardStep.EinsteinSpeech;
					charName.text = einsteinCharName;
            		statSpeechBox.NewParagraph( "I feel like I forgot something.", true );
				}
            	einstein.position = pos;
				break;
			case StoryBoardStep.EinsteinSpeech:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech5Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech5Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.EinsteinSlideOut:
				pos = einstein.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x <= FilcherOffscreenX ) 
				{
					pos.x = FilcherOffscreenX;
					storyboardStep = StoryBoardStep.EggheadSlide;
					statSpeechBox.ClearText();
            		charName.text = string.Empty;
				}
            	einstein.position = pos;
				break;
			// Egghead enters from the right, so the speech panel moves to the left side before the
			// line is typed. EinsteinSlide2 moves it back to the right.
			case StoryBoardStep.EggheadSlide:
				pos = egghead.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x < HACKER_ONSCREEN_X ) 
				{
					pos.x = HACKER_ONSCREEN_X;
					TextPanelToLeft();
					charName.text = eggheadCharName;
            		statSpeechBox.NewParagraph( "The firewall is up, right?", true );
					storyboardStep = StoryBoardStep.EggheadSpeech;
				}
				egghead.position = pos;
				break;
			case StoryBoardStep.EggheadSpeech:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech6Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech6Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.EggheadSlideOut:
				pos = egghead.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x > HackerOffscreenX ) 
				{
					pos.x = HackerOffscreenX; 
					storyboardStep = StoryBoardStep.EinsteinSlide2;
            		charName.text = string.Empty;
					statSpeechBox.ClearText();
				}
				egghead.position = pos;
				break;
			case StoryBoardStep.EinsteinSlide2:
				pos = einstein.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X;
					storyboardStep = StoryBoardStep.EinsteinSpeech2;
					charName.text = einsteinCharName;
					TextPanelToRight();
            		statSpeechBox.NewParagraph( "Uh, I thought you...", true );
				}
            	einstein.position = pos;
				break;
			case StoryBoardStep.EinsteinSpeech2:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech7Wait;
					advanceArrow.enabled = true;
				}
				break;
			case StoryBoardStep.AfterSpeech7Wait:
				// do nothing - wait for user input
				break;
			case StoryBoardStep.EinsteinSlideOut2:
				pos = einstein.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x <= FilcherOffscreenX ) 
				{
					pos.x = FilcherOffscreenX;
					storyboardStep = StoryBoardStep.HackerSlide2;
					statSpeechBox.ClearText();
            		charName.text = string.Empty;
				}
            	einstein.position = pos;
				break;
			case StoryBoardStep.HackerSlide2:
				pos = hackerOff.transform.position;
            	pos.x -= CharacterSlideSpeed;
            	if( pos.x < HACKER_ONSCREEN_X ) 
				{
					pos.x = HACKER_ONSCREEN_X; 
					storyboardStep = StoryBoardStep.HackerThought2;
					// Start thought
					charName.text = hackerCharName;
            		statSpeechBox.NewParagraph( "...", true );
					hackerThoughtStartTime = Time.time;
				}
				hackerOff.transform.position = pos;
				break;
			// A two-second thought. After the first second, the hacker sprite switches to its "on"
			// image and two sounds play, once only because of hackerSoundPlayed. After the second
			// second, the text clears and the hacker leaves.
			case StoryBoardStep.HackerThought2:
				// Wait here
				if( ( Time.time - hackerThoughtStartTime ) > 2f )
				{
					charName.text = string.Empty;
    				statSpeechBox.ClearText();
					storyboardStep = StoryBoardStep.HackerSlideOut2;
				}
				else if( ( Time.time - hackerThoughtStartTime ) > 1f && !hackerSoundPlayed )
				{
					hackerSoundPlayed = true;
					hackerOff.spriteName = "hacker_on";
					MasterAudio.PlaySound( MasterAudio.SoundType.Hacker );
					MasterAudio.PlaySound( MasterAudio.SoundType.TitanPowerUp );
				}
				break;
			case StoryBoardStep.HackerSlideOut2:
				pos = hackerOff.transform.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x > HackerOffscreenX ) 
				{
					pos.x = HackerOffscreenX;
					storyboardStep = StoryBoardStep.SlideTextBGFillOut;
            		charName.text = string.Empty;
					statSpeechBox.ClearText();
				}
				hackerOff.transform.position = pos;
				break;
			// Empties the dialogue background so the pan happens with no panel in view.
			case StoryBoardStep.SlideTextBGFillOut:
				if( dialogueTextBG.fillAmount > 0.0f ) 
				{
					dialogueTextBG.fillAmount -= Story_TextBGFillSpeed;
				}
				else
				{
					dialogueTextBG.fillAmount = 0.0f;
					storyboardStep = StoryBoardStep.PanUpToTitan;
				}
				break;
			// Lowers the background by PanUpSpeed each step until it goes below titanPanTop, which
			// brings the upper part of the scene into view. With the defaults it stops at y -350.
			case StoryBoardStep.PanUpToTitan:
				pos = cineBG.position;
            	pos.y -= PanUpSpeed;
            	if( pos.y < titanPanTop ) 
				{
					pos.y = titanPanTop;
					storyboardStep = StoryBoardStep.SlideTextBGFill2;
				}
				cineBG.position = pos;
				break;
			case StoryBoardStep.SlideTextBGFill2:
				if( dialogueTextBG.fillAmount < 1.0f ) 
				{
					dialogueTextBG.fillAmount += Story_TextBGFillSpeed;
				}
				else
				{
					dialogueTextBG.fillAmount = 1f;
					charName.text = titanCharName;
            		statSpeechBox.NewParagraph( "Protect the innocent!", true );
					MasterAudio.PlaySound( MasterAudio.SoundType.Protect );
					storyboardStep = StoryBoardStep.TitanSpeech;
				}
				break;
			// From here the cinematic no longer waits for input: the advance arrow is turned off,
			// and each later pause is timed from titanWaitTime.
			case StoryBoardStep.TitanSpeech:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech8Wait;
					advanceArrow.enabled = false;
					titanWaitTime = Time.time;
				}
				break;
			case StoryBoardStep.AfterSpeech8Wait:
				if( ( Time.time - titanWaitTime ) > 2.4f )
				{
					// Hide speech
					charName.text = string.Empty;
    				statSpeechBox.ClearText();
					storyboardStep = StoryBoardStep.EinsteinEggheadSlide;
				}
				break;
			case StoryBoardStep.EinsteinEggheadSlide:
				pos = einstein.position;
				Vector3 posE = eggheadLeft.position;
				pos.x += CharacterSlideSpeed;
				posE.x += CharacterSlideSpeed;
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X;
					// Einstein and the left-facing Egghead slide together, with Egghead kept 50
					// units to the right. Only Einstein's X decides when both have arrived.
					posE.x = FILCHER_ONSCREEN_X + 50;
					storyboardStep = StoryBoardStep.ScientistSpeech;
					TextPanelToMoreRight();
					charName.text = einsteinEggheadCharName;
            		statSpeechBox.NewParagraph( "Oh nooo!", true );
				}
            	einstein.position = pos;
				eggheadLeft.position = posE;
				break;
			case StoryBoardStep.ScientistSpeech:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech9Wait;
					titanWaitTime = Time.time;
				}
				break;
			case StoryBoardStep.AfterSpeech9Wait:
				if( ( Time.time - titanWaitTime ) > 2f )
				{
					storyboardStep = StoryBoardStep.EinsteinEggheadSlideOut;
				}
				break;
			case StoryBoardStep.EinsteinEggheadSlideOut:
				pos = einstein.position;
				posE = eggheadLeft.position;
				pos.x -= CharacterSlideSpeed;
				posE.x -= CharacterSlideSpeed;
            	if( pos.x <= FilcherOffscreenX ) 
				{
					pos.x = FilcherOffscreenX;
					posE.x = FilcherOffscreenX + 50;
					storyboardStep = StoryBoardStep.SlideTextBGFillOut2;
					statSpeechBox.ClearText();
            		charName.text = string.Empty;
				}
            	einstein.position = pos;
				eggheadLeft.position = posE;
				break;
			case StoryBoardStep.SlideTextBGFillOut2:
				if( dialogueTextBG.fillAmount > 0.0f ) 
				{
					dialogueTextBG.fillAmount -= Story_TextBGFillSpeed;
				}
				else
				{
					dialogueTextBG.fillAmount = 0.0f;
					// The glow appears only after the panel has fully emptied, and it stays on
					// until FinishCinematic hides it.
					titanGlow.enabled = true;
					titanGlowTime = Time.time;
					storyboardStep = StoryBoardStep.TitanGlow;
				}
				break;
			case StoryBoardStep.TitanGlow:
				if( ( Time.time - titanGlowTime ) > 1f )
				{
					storyboardStep = StoryBoardStep.SlideTextBGFill3;
				}
				break;
			case StoryBoardStep.SlideTextBGFill3:
				if( dialogueTextBG.fillAmount < 1.0f ) 
				{
					dialogueTextBG.fillAmount += Story_TextBGFillSpeed;
				}
				else
				{
					dialogueTextBG.fillAmount = 1f;
					charName.text = titanCharName;
					statSpeechBox.NewParagraph( "Run human, run!", true );
					MasterAudio.PlaySound( MasterAudio.SoundType.RunHuman );
					storyboardStep = StoryBoardStep.TitanSpeech2;
				}
				break;
			case StoryBoardStep.TitanSpeech2:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					titanWaitTime = Time.time;
					storyboardStep = StoryBoardStep.AfterSpeech10Wait;
				}
				break;
			case StoryBoardStep.AfterSpeech10Wait:
				if( ( Time.time - titanWaitTime ) > 2.3f )
				{
					// Hide speech
					charName.text = string.Empty;
    				statSpeechBox.ClearText();
					storyboardStep = StoryBoardStep.FilcherSlide3;
				}
				break;
			case StoryBoardStep.FilcherSlide3:
				pos = filcher.position;
            	pos.x += CharacterSlideSpeed;
            	if( pos.x >= FILCHER_ONSCREEN_X ) 
				{
					pos.x = FILCHER_ONSCREEN_X;
					storyboardStep = StoryBoardStep.FilcherSpeech5;
					charName.text = filcherCharName;
					statSpeechBox.NewParagraph( "Head for the subway, boys! And call the cops!", true );
				}
            	filcher.position = pos;
				break;
			case StoryBoardStep.FilcherSpeech5:
				if( statSpeechBox.TypingMode == Teletype.TypingStatus.Finished )
				{
					storyboardStep = StoryBoardStep.AfterSpeech11Wait;
					MasterAudio.PlaySound( MasterAudio.SoundType.TirePeelout );
					MasterAudio.PlaySound( MasterAudio.SoundType.CrowdScared );
					titanWaitTime = Time.time;
				}
				break;
			case StoryBoardStep.AfterSpeech11Wait:
				if( ( Time.time - titanWaitTime ) > 2f )
				{
					storyboardStep = StoryBoardStep.HideCinematic;
				}
				break;
			// FinishCinematic already sets the step to Finished, so the assignment after it leaves
			// the state the same.
			case StoryBoardStep.HideCinematic:
				FinishCinematic();
				storyboardStep = StoryBoardStep.Finished;
				break;
			case StoryBoardStep.Finished:
				break;
		}
	}
	
	/// <summary>
	/// Sets only the panel's X and keeps its Y and Z. The three panel methods differ only in which
	/// X constant they use.
	/// </summary>
	private void TextPanelToLeft()
	{
		Vector3 pos = cinematicTextPanel.position;
        pos.x = CINEMATIC_TEXT_PANEL_LEFT_X;
        cinematicTextPanel.position = pos;
	}
	
	private void TextPanelToMoreRight()
	{
		Vector3 pos = cinematicTextPanel.position;
        pos.x = CINEMATIC_TEXT_PANEL_MORE_RIGHT_X;
        cinematicTextPanel.position = pos;
	}
	
	private void TextPanelToRight()
	{
		Vector3 pos = cinematicTextPanel.position;
        pos.x = CINEMATIC_TEXT_PANEL_RIGHT_X;
        cinematicTextPanel.position = pos;
	}
	
	/// <summary>
	/// Called to advance the cinematic on input. It only acts in the seven AfterSpeechWait states
	/// and does nothing in every other state. The first two calls type Filcher's next line in
	/// place, and the rest start the speaker's slide-out.
	/// </summary>
	public static void AdvanceStory()
	{
		switch( storyboardStep )
		{
			// Starts typing the next line here, because the FilcherSpeech2 and FilcherSpeech3
			// states only poll for typing to finish.
			case StoryBoardStep.AfterSpeech1Wait:
            	statSpeechBox.NewParagraph( "It shall protect the good people of this city,", true );
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.FilcherSpeech2;
				break;
			case StoryBoardStep.AfterSpeech2Wait:
            	statSpeechBox.NewParagraph( "and robo-stomp evil everywhere, like those hippie protestors!", true );
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.FilcherSpeech3;
				break;
			// From here on, each advance hides the arrow and hands control back to a slide-out
			// state in AnimateStoryboard.
			case StoryBoardStep.AfterSpeech3Wait:
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.FilcherSlideOut;
				break;
			case StoryBoardStep.AfterSpeech4Wait:
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.FilcherSlideOut2;
				break;
			case StoryBoardStep.AfterSpeech5Wait:
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.EinsteinSlideOut;
				break;
			case StoryBoardStep.AfterSpeech6Wait:
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.EggheadSlideOut;
				break;
			case StoryBoardStep.AfterSpeech7Wait:
				advanceArrow.enabled = false;
				storyboardStep = StoryBoardStep.EinsteinSlideOut2;
				break;
		}
	}
	#endregion
	
	#region Rating Methods
	/// <summary>
	/// Hides the main menu and brings the rating popup onscreen along Y. HideRatingPopup reverses
	/// both moves.
	/// </summary>
	public static void ShowRatingPopup()
    {
		statMainMenu.position = mainMenuOffscreenPos;
        Vector3 pos = statFiveStarRatingPopup.position;
        pos.y = RATING_POPUP_ONSCREEN_Y;
        statFiveStarRatingPopup.position = pos;
    }
	
	public static void HideRatingPopup()
    {
        statMainMenu.position = mainMenuOnscreenPos;
		
        Vector3 pos = statFiveStarRatingPopup.position;
        pos.y = RATING_POPUP_OFFSCREEN_Y;
        statFiveStarRatingPopup.position = pos;
    }
	#endregion
	
	#region Button Event Methods
    private static void ShowUIButtons()
    {
    }
    #endregion
}
