/*
 * Wraps Heyzap calls: loading the library, showing an interstitial on every play after the first,
 * submitting scores, and unlocking achievements. Unlocking works by mapping
 * AchievementHelper.AchievementType values to Heyzap IDs. The first-play marker is a PlayerPrefs
 * key, so it stays set across launches. Score submission and ReportAchievement's path into
 * CompleteAchievement are skipped in the Unity editor.
 */
using UnityEngine;

public static class HeyZapHelper
{
    /// <summary>
    /// PlayerPrefs key whose presence alone marks that the prompt was already asked; the stored
    /// text is never read.
    /// </summary>
    private const string HEY_ZAP_PROMPT_KEY = "heyZapPrompt";

    /// <summary>
    /// The getter only tests whether the key exists. The setter ignores the assigned value and
    /// always stores "true", so assigning false also marks the prompt as asked, and nothing here
    /// removes the key.
    /// </summary>
    private static bool HeyZapPromptAsked
    {
        get
        {
            return PlayerPrefs.HasKey(HEY_ZAP_PROMPT_KEY);
        }
        set
        {
            PlayerPrefs.SetString(HEY_ZAP_PROMPT_KEY, "true");
        }
    }

    /// <summary>
    /// Leaderboard that ReportScore submits to.
    /// </summary>
    private const string LEADERBOARD_ID = "fxR";

    public static void Init()
    {
        // Loads the library, then sets the minimal achievement dialog flag.
        HeyzapLib.load(true);
        HeyzapLib.setFlags(HeyzapLib.FLAG_MINIMAL_ACHIEVEMENT_DIALOG);
    }

    /// <summary>
    /// The first call on a device only sets the marker. Every later call, including in later
    /// launches, shows an interstitial ad.
    /// </summary>
    public static void ShowAdIfNotFirstPlay()
    {
        if (HeyZapPromptAsked)
        {
            HeyzapLib.showInterstitialAd();
        }

        HeyZapPromptAsked = true;
    }

    /// <summary>
    /// Skipped in the editor. The score goes out as-is and also as display text with " points"
    /// appended, so "1200" is shown as "1200 points".
    /// </summary>
    public static void ReportScore(string score)
    {
        if (Application.isEditor) { return; }

        HeyzapLib.submitScore(score, score + " points", LEADERBOARD_ID);
    }

    public static void CompleteAchievement(AchievementHelper.AchievementType aType)
    {
        // Stays empty for any value with no case below, which selects the sound fallback.
        string aID = string.Empty;
        switch (aType)
        {
            case AchievementHelper.AchievementType._first_blood:
                aID = "h49";
                break;
            case AchievementHelper.AchievementType._six_figures:
                aID = "h4Q";
                break;
            case AchievementHelper.AchievementType._die_cast:
                aID = "h4p";
                break;
            case AchievementHelper.AchievementType._pinto_bean:
                aID = "h4u";
                break;
            case AchievementHelper.AchievementType._reduce_carbon_fingerprint:
                aID = "h4r";
                break;
            case AchievementHelper.AchievementType._tanks_you_are_welcome:
                aID = "h47";
                break;
            case AchievementHelper.AchievementType._bad_robot:
                aID = "h4c";
                break;
            case AchievementHelper.AchievementType._what_do_you_think:
                aID = "h4K";
                break;
            case AchievementHelper.AchievementType._terminator:
                aID = "h42";
                break;
            case AchievementHelper.AchievementType._exterminate:
                aID = "h4M";
                break;
            case AchievementHelper.AchievementType._suit_o_cide:
                aID = "h4V";
                break;
            case AchievementHelper.AchievementType._apprentice_juggler:
                aID = "h4m";
                break;
            case AchievementHelper.AchievementType._expert_juggler:
                aID = "h4o";
                break;
            case AchievementHelper.AchievementType._peerless_juggler:
                aID = "h4k";
                break;
            case AchievementHelper.AchievementType._goin_for_the_juggler:
                aID = "h4e";
                break;
            case AchievementHelper.AchievementType._crude_noisemaker:
                aID = "h4C";
                break;
            case AchievementHelper.AchievementType._flawless_victory:
                aID = "h4D";
                break;
            case AchievementHelper.AchievementType._cops_dont_like_me:
                aID = "h4G";
                break;
            case AchievementHelper.AchievementType._unlicensed_nuclear_accelerator:
                aID = "h44";
                break;
            case AchievementHelper.AchievementType._soiled_armor:
                aID = "Ra3";
                break;
            case AchievementHelper.AchievementType._tis_but_a_scratch:
                aID = "Rat";
                break;
            case AchievementHelper.AchievementType._robocop:
                aID = "RaR";
                break;
            case AchievementHelper.AchievementType._quarterback_is_toast:
                aID = "Raf";
                break;
            case AchievementHelper.AchievementType._nano_surgeon:
                aID = "RaN";
                break;
            case AchievementHelper.AchievementType._no_speeding:
                aID = "Rai";
                break;
            case AchievementHelper.AchievementType._feed_me_seymour:
                aID = "Rag";
                break;
            case AchievementHelper.AchievementType._charged_with_battery:
                aID = "Ra8";
                break;
            case AchievementHelper.AchievementType._its_electric:
                aID = "Rad";
                break;
            case AchievementHelper.AchievementType._so_good_it_hertz:
                aID = "RaS";
                break;
            case AchievementHelper.AchievementType.__1337_skills:
                aID = "Raz";
                break;
            case AchievementHelper.AchievementType._no_need_to_tank_me:
                aID = "RaU";
                break;
            case AchievementHelper.AchievementType._lights_out:
                aID = "Ra9";
                break;
            case AchievementHelper.AchievementType._user_friendly:
                aID = "RaQ";
                break;
            case AchievementHelper.AchievementType._power_nap:
                aID = "Rap";
                break;
            case AchievementHelper.AchievementType._nerd_rage:
                aID = "Rau";
                break;
            case AchievementHelper.AchievementType._food_processor:
                aID = "Rar";
                break;
            case AchievementHelper.AchievementType._going_green:
                aID = "Ra7";
                break;
            case AchievementHelper.AchievementType._punch_drunk:
                aID = "Rac";
                break;
            case AchievementHelper.AchievementType._fatal_attraction:
                aID = "RaK";
                break;
            case AchievementHelper.AchievementType._scrap_collector:
                aID = "Ra2";
                break;
			case AchievementHelper.AchievementType._e_limo_nator:
				aID = "RaM";
				break;
			case AchievementHelper.AchievementType._target_practice:
				aID = "RaV";
				break;
            case AchievementHelper.AchievementType._graphic_display:
                aID = "Ram";
                break;
        }

        // With no ID, a CashCow sound plays instead of an unlock; with an ID, the unlock is sent
        // to Heyzap.
        if (string.IsNullOrEmpty(aID))
        {
            MasterAudio.PlaySound(MasterAudio.SoundType.CashCow);
        }
        else
        {
            HeyzapLib.unlockAchievement(aID);
        }
    }
}
