using UnityEngine;

/// <summary>
/// The game's three levels and what the player has reached in them, kept in PlayerPrefs so it
/// survives restarts.
/// </summary>
public class LevelSettings
{
    /// <summary>
    /// The values are the levels' scene indices: the menu takes value minus 3 as the level's slot
    /// and loads the value itself.
    /// </summary>
    public enum GameLevel
    {
        Zucati = 3,
        OWS = 4,
        NYSE = 5
    }

    private const string ZUCOTTI_HIGH_SCORE_KEY = "zucottiHighScore";
    private const string OWS_HIGH_SCORE_KEY = "owsHighScore";
    private const string NYSE_HIGH_SCORE_KEY = "nyseHighScore";
    private const string OWS_UNLOCKED_KEY = "owsUnlocked";
    private const string NYSE_UNLOCKED_KEY = "nyseUnlocked";

    /// <summary>
    /// A high score is null while none is stored; setting null deletes it.
    /// </summary>
    public static int? ZucottiHighScore
    {
        get { return GetHighScore(ZUCOTTI_HIGH_SCORE_KEY); }
        set { SetHighScore(ZUCOTTI_HIGH_SCORE_KEY, value); }
    }

    public static int? OwsHighScore
    {
        get { return GetHighScore(OWS_HIGH_SCORE_KEY); }
        set { SetHighScore(OWS_HIGH_SCORE_KEY, value); }
    }

    public static int? NyseHighScore
    {
        get { return GetHighScore(NYSE_HIGH_SCORE_KEY); }
        set { SetHighScore(NYSE_HIGH_SCORE_KEY, value); }
    }

    /// <summary>
    /// True until a Zucati high score is stored, that is until the first level has been finished.
    /// </summary>
    public static bool IsFirstPlay
    {
        get { return !ZucottiHighScore.HasValue; }
    }

    /// <summary>
    /// The unlock flags are whether their keys exist: setting true writes the key, false deletes it.
    /// </summary>
    public static bool OWSUnlocked
    {
        get
        {
            return PlayerPrefs.HasKey(OWS_UNLOCKED_KEY);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString(OWS_UNLOCKED_KEY, "true");
            }
            else
            {
                PlayerPrefs.DeleteKey(OWS_UNLOCKED_KEY);
            }
        }
    }

    public static bool NYSEUnlocked
    {
        get
        {
            return PlayerPrefs.HasKey(NYSE_UNLOCKED_KEY);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString(NYSE_UNLOCKED_KEY, "true");
            }
            else
            {
                PlayerPrefs.DeleteKey(NYSE_UNLOCKED_KEY);
            }
        }
    }

    private static int? GetHighScore(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        return PlayerPrefs.GetInt(key);
    }

    private static void SetHighScore(string key, int? score)
    {
        if (score.HasValue)
        {
            PlayerPrefs.SetInt(key, score.Value);
        }
        else
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
