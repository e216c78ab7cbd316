/*
 * Records which tutorials the player has seen. Each record is only the presence of a PlayerPrefs
 * key. SetTutorialToWatched maps a TutorialType to its Watched property and plays a sound for two
 * types. ResetTutorials deletes every key, so all tutorials read as unseen again. Two flags,
 * pepper spray and EMP, have no TutorialType and are read and written through their properties
 * directly. The two structs only bundle references for one tutorial step.
 */
using UnityEngine;

public class Tutorials {
	/// <summary>
	/// Pairs a ZeroAnimation component with a clip name, the same argument
	/// ZeroAnimation.PlayAnimation takes.
	/// </summary>
	public struct TutorialAnimation {
		public ZeroAnimation zeroAnim;
		public string animationName;

		public TutorialAnimation(ZeroAnimation _zeroAnim, string _animName) {
			this.zeroAnim = _zeroAnim;
			this.animationName = _animName;
		}
	}
	
	/// <summary>
	/// Groups the UI pieces of one tip; the constructor takes them in a different order than the
	/// fields are declared, so check argument positions when building one.
	/// </summary>
	public struct TutorialTip {
		public UIPanel panel;

		public Transform altPanel;

		public UISprite uiSprite;

		public exSprite[] sprites;

		public exSpriteFont font;

		public TutorialAnimation[] animations;

		public TutorialTip(TutorialAnimation[] _anims, UIPanel _panel, exSprite[] _sprites, exSpriteFont _font, UISprite _sprite, Transform _altPanel) {
			this.animations = _anims;
			this.panel = _panel;
			this.sprites = _sprites;
			this.font = _font;
			this.uiSprite = _sprite;
			this.altPanel = _altPanel;
		}
	}

	/// <summary>
	/// None is -1, so Suits is 0 and each later member counts up by one, ending with BeatTheAds at
	/// 8.
	/// </summary>
	public enum TutorialType {
		None = -1,
		Suits,
		Fist,
		Escape,
		Crates,
		NinetyNine,
		Civilians,
		Shield,
		ZuccottiFist,
		BeatTheAds,
	}
	/// <summary>
	/// These strings are the stored PlayerPrefs keys; renaming one makes progress saved under the
	/// old name read as unwatched.
	/// </summary>
	private const string SUITS_TUTORIAL_KEY = "suits_tutorial_watched";
	private const string FIST_TUTORIAL_KEY = "fist_tutorial_watched";
	private const string ESCAPE_TUTORIAL_KEY = "escape_tutorial_watched";
	private const string CRATES_TUTORIAL_KEY = "crates_tutorial_watched";
	private const string NINETY_NINE_TUTORIAL_KEY = "99_tutorial_watched";
	private const string CIVILIANS_TUTORIAL_KEY = "civilians_tutorial_watched";
	private const string SHIELD_TUTORIAL_KEY = "shield_tutorial_watched";
	private const string ZUC_FIST_TUTORIAL_KEY = "zuc_fist_tutorial_watched";
	private const string BEAT_ADS_TUTORIAL_KEY = "beat_ads_tutorial_watched";

	/// <summary>
	/// No TutorialType maps to these two keys, so SetTutorialToWatched cannot set them.
	/// </summary>
	private const string PEPPER_SPRAY_TUTORIAL_KEY = "pepper_spray_seen";
	private const string EMP_TUTORIAL_KEY = "EMP_seen";

	/// <summary>
	/// Indices repeat across types. Fist, Suits and NinetyNine all return 0, and Escape and Crates
	/// both return 1. Civilians through BeatTheAds return 2 to 5. None and any value without a case
	/// return -1.
	/// </summary>
	public static int GetTutorialIndex(Tutorials.TutorialType tType) {
		switch (tType) {
		case TutorialType.Fist:
			return 0;
		case TutorialType.Escape:
			return 1;
		case TutorialType.Suits:
			return 0;
		case TutorialType.Crates:
			return 1;
		case TutorialType.NinetyNine:
			return 0;
		case TutorialType.Civilians:
			return 2;
		case TutorialType.Shield:
			return 3;
		case TutorialType.ZuccottiFist:
			return 4;
		case TutorialType.BeatTheAds:
			return 5;
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Returns true after setting the flag. For None or any unlisted value, it logs an error, sets
	/// nothing and returns false.
	/// </summary>
	public static bool SetTutorialToWatched(TutorialType tType) {
		switch (tType) {
		case TutorialType.Suits:
			WatchedSuitsTutorial = true;
			// Only Suits and Crates play a sound when marked as watched; the other types set their
			// flag silently.
			MasterAudio.PlaySound(MasterAudio.SoundType.SmashSuits);
			break;
			
		case TutorialType.Fist:
			WatchedFistTutorial = true;
			break;
			
		case TutorialType.Escape:
			WatchedEscapeTutorial = true;
			break;
			
		case TutorialType.Crates:
			MasterAudio.PlaySound(MasterAudio.SoundType.UpgradeFound);
			WatchedCratesTutorial = true;
			break;
		
		case TutorialType.Civilians:
			WatchedCivilianTutorial = true;
			break;
		
		case TutorialType.NinetyNine:
			Watched99Tutorial = true;
			break;
			
		case TutorialType.Shield:
			WatchedShieldTutorial = true;
			break;
			
		case TutorialType.ZuccottiFist:
			WatchedZucFistTutorial = true;
			break;

		case TutorialType.BeatTheAds:
			WatchedBeatAdsTutorial = true;
			break;

		default:
			Debug.LogError("no tutorial key for: " + tType);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Every Watched property follows this pattern. The getter checks only that the key exists. The
	/// setter writes "true" when given true and deletes the key when given false.
	/// </summary>
	public static bool WatchedShieldTutorial {
		get {
			// The stored string is never read, so a key holding any value counts as watched.
			if (PlayerPrefs.HasKey(SHIELD_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(SHIELD_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(SHIELD_TUTORIAL_KEY);
			}
		}
	}

	/// <summary>
	/// The key for this flag begins with digits; it is an ordinary string key.
	/// </summary>
	public static bool Watched99Tutorial {
		get {
			if (PlayerPrefs.HasKey(NINETY_NINE_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(NINETY_NINE_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(NINETY_NINE_TUTORIAL_KEY);
			}
		}
	}

	public static bool WatchedBeatAdsTutorial {
		get {
			if (PlayerPrefs.HasKey(BEAT_ADS_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(BEAT_ADS_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(BEAT_ADS_TUTORIAL_KEY);
			}
		}
	}

	public static bool WatchedCivilianTutorial {
		get {
			if (PlayerPrefs.HasKey(CIVILIANS_TUTORIAL_KEY)) {
				return true;
			}

			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(CIVILIANS_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(CIVILIANS_TUTORIAL_KEY);
			}
		}
	}

	/// <summary>
	/// Read and set directly by callers, since no TutorialType reaches it.
	/// </summary>
	public static bool WatchedPepperSprayTutorial {
		get {
			if (PlayerPrefs.HasKey(PEPPER_SPRAY_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(PEPPER_SPRAY_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(PEPPER_SPRAY_TUTORIAL_KEY);
			}
		}
	}

	/// <summary>
	/// Like the pepper spray flag, this has no TutorialType and is set only through this property.
	/// </summary>
	public static bool WatchedEMPTutorial {
		get {
			if (PlayerPrefs.HasKey(EMP_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(EMP_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(EMP_TUTORIAL_KEY);
			}
		}
	}
		
	public static bool WatchedSuitsTutorial {
		get {
			if (PlayerPrefs.HasKey(SUITS_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(SUITS_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(SUITS_TUTORIAL_KEY);
			}
		}
	}
	
	public static bool WatchedFistTutorial {
		get {
			if (PlayerPrefs.HasKey(FIST_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(FIST_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(FIST_TUTORIAL_KEY);
			}
		}
	}	
		
	public static bool WatchedZucFistTutorial {
		get {
			if (PlayerPrefs.HasKey(ZUC_FIST_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(ZUC_FIST_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(ZUC_FIST_TUTORIAL_KEY);
			}
		}
	}	
	
	public static bool WatchedEscapeTutorial {
		get {
			if (PlayerPrefs.HasKey(ESCAPE_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(ESCAPE_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(ESCAPE_TUTORIAL_KEY);
			}
		}
	}
	
	public static bool WatchedCratesTutorial {
		get {
			if (PlayerPrefs.HasKey(CRATES_TUTORIAL_KEY)) {
				return true;
			}
			
			return false;
		}
		set {
			if (value) {
				PlayerPrefs.SetString(CRATES_TUTORIAL_KEY, "true");
			}
			else {
				PlayerPrefs.DeleteKey(CRATES_TUTORIAL_KEY);
			}
		}
	}
	
	/// <summary>
	/// Clears all eleven flags, including the pepper spray and EMP flags that SetTutorialToWatched
	/// cannot reach. Adding a new Watched property means adding it here too, or a reset leaves it
	/// set.
	/// </summary>
	public static void ResetTutorials() {
		WatchedSuitsTutorial = false;
		WatchedFistTutorial = false;
		WatchedEscapeTutorial = false;
		WatchedCratesTutorial = false;
		WatchedPepperSprayTutorial = false;
		WatchedEMPTutorial = false;
		Watched99Tutorial = false;
		WatchedShieldTutorial = false;
		WatchedCivilianTutorial = false;
		WatchedZucFistTutorial = false;
		WatchedBeatAdsTutorial = false;
	}
}
