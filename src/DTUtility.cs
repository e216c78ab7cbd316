using UnityEngine;

/// <summary>
/// Game-wide settings kept in PlayerPrefs, the screen's shape, and loading a level through the
/// loader scene.
/// </summary>
public static class DTUtility
{
    /// <summary>
    /// Music and power-up info are on until switched off, so their keys exist only while they are off.
    /// </summary>
    private const string MUSIC_OFF_KEY = "musicOff";
    private const string POWER_UP_INFO_OFF_KEY = "powerUpInfoOff";
    private const string ADS_DEFEATED_KEY = "adsDefeated";

    /// <summary>
    /// The loader scene's index; the levels' scenes follow it (GameLevel values 3 to 5).
    /// </summary>
    private const int LEVEL_LOADER_SCENE = 2;

    /// <summary>
    /// The scene index that the loader scene's LevelLoader loads.
    /// </summary>
    public static int LevelToLoad;

    public static bool MusicOn
    {
        get
        {
            return !PlayerPrefs.HasKey(MUSIC_OFF_KEY);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.DeleteKey(MUSIC_OFF_KEY);
            }
            else
            {
                PlayerPrefs.SetString(MUSIC_OFF_KEY, "true");
            }
        }
    }

    public static bool PowerUpInfoOn
    {
        get
        {
            return !PlayerPrefs.HasKey(POWER_UP_INFO_OFF_KEY);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.DeleteKey(POWER_UP_INFO_OFF_KEY);
            }
            else
            {
                PlayerPrefs.SetString(POWER_UP_INFO_OFF_KEY, "true");
            }
        }
    }

    /// <summary>
    /// Set once every level has 3 stars; from then on no ads are shown.
    /// </summary>
    public static bool AreAdsDefeated
    {
        get
        {
            return PlayerPrefs.HasKey(ADS_DEFEATED_KEY);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString(ADS_DEFEATED_KEY, "true");
            }
            else
            {
                PlayerPrefs.DeleteKey(ADS_DEFEATED_KEY);
            }
        }
    }

    public static bool ShouldShowAds
    {
        get { return !AreAdsDefeated; }
    }

    /// <summary>
    /// The long side over the short one: 16:9 gives 1.78, 3:2 gives 1.5 and 4:3 gives 1.33.
    /// </summary>
    private static float AspectRatio
    {
        get { return (float)System.Math.Max(Screen.width, Screen.height) / System.Math.Min(Screen.width, Screen.height); }
    }

    /// <summary>
    /// 16:9 phones and longer.
    /// </summary>
    public static bool IsTallScreen
    {
        get { return AspectRatio >= 1.7f; }
    }

    /// <summary>
    /// 4:3 screens and squarer.
    /// </summary>
    public static bool isTablet
    {
        get { return AspectRatio <= 1.4f; }
    }

    /// <summary>
    /// Loads the loader scene first, whose LevelLoader frees the old scene's assets before it loads
    /// the level.
    /// </summary>
    public static void LoadLevelSafe(int level)
    {
        LevelToLoad = level;
        Application.LoadLevel(LEVEL_LOADER_SCENE);
    }
}
