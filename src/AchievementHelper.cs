/*
 * Counts gameplay events and reports achievements to Heyzap once each count crosses its limit.
 * Each public event method raises a counter kept in PlayerPrefs (so it survives restarts) or in a
 * static field, compares it with a fixed limit, and calls ReportAchievement. ReportAchievement
 * does nothing in the Unity editor and lets each achievement through only once until
 * ClearAchievements empties its list. ClearAchievements also zeroes the counters that restart each
 * game. CarsSmashed, CiviliansKilled, CopsKilled, SuitsKilled, DonutsEaten, FlippedCopCars and
 * MagnetronCarsSmashed are left untouched by it, so they build up across games. The nerd-rage and
 * punch-drunk combos keep a start time in static fields and restart their count when their time
 * window runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementHelper
{
    /// <summary>
    /// PlayerPrefs key names for the stored counters. Renaming a key makes that counter start again
    /// from 0, because the value saved under the old name is no longer read.
    /// </summary>
    private const string CIVS_KILLED_KEY = "~civsKilled~";
    private const string COPS_KILLED_KEY = "~copsKilled~";
    private const string SUITS_KILLED_KEY = "~suitsKilled~";
    private const string COPS_PEPPERED_KEY = "~copsPeppered~";
    private const string SUPERSMASHES_KEY = "~supersmashes~";
    private const string MISSILES_HIT_KEY = "~missilesHit~";
    private const string DONUTS_EATEN_KEY = "~donutsEaten~";
    private const string SUPERTANKS_DEAD_KEY = "~superTanksKilled~";
    private const string HEALTH_PACKS_KEY = "~healthPacks~";
    private const string SPORTS_CARS_SMASHED_KEY = "~sportsCarsSmashed~";
    private const string FOOD_EATEN_KEY = "~foodEaten~";
    private const string PEOPLE_SMASHED_IN_AIR_KEY = "~smashedInAir~";
	private const string LIMOS_SMASHED_KEY = "~limosSmashed~";
    private const string VEHICLES_SMASHED_KEY = "~vehiclesSmashed~";
    private const string CARS_SMASHED_KEY = "~carsSmashed~";


    private const string MAG_SMASHED_KEY = "~magCarsSmashed~";
    private const string PUNCH_DRUNK_PEOPLE_KILLED_KEY = "~punchDrunkKilled~";
    private const string TREES_HARMED_KEY = "~treesHarmed~";
    private const string FOOD_FULL_HEALED_KEY = "~foodHealed~";
    private const string NERD_RAGE_SUPERSMASH_KEY = "~nerdSuperSmash~";
    private const string POWER_NAP_HITS_KEY = "~powerNapHits~";
    private const string USER_FRIENDLY_DEADCIVS_KEY = "~userFriendlyCivsKilled~";
    private const string FLIPPED_COP_CARS_KEY = "~flippedCopCars~";
    private const string TANK_DAMAGE_KEY = "~tankDamage~";
    private const string BATTERY_PERSON_KILLS_KEY = "~batteryPersonKills~";

    /// <summary>
    /// Time.time at which the current punch-drunk window opened. A negative value means no window
    /// is open, so the next smash opens one.
    /// </summary>
    private static float firstPunchDrunkPersonTime = -1f;
    /// <summary>
    /// Time.time at which the current nerd-rage window opened. The value -1 works the same way as
    /// for punch-drunk.
    /// </summary>
    private static float firstNerdSupersmashTime = -1f;
    /// <summary>
    /// Set by PowerNapSuperSmash, required by PowerNapHit and cleared by PowerNapZero. Unlike
    /// PowerNapHits, it lives only in memory.
    /// </summary>
    private static bool powerNapSuperSmash = false;

    /// <summary>
    /// Levels passed to TankMePassed. Only the keys matter, since every stored value is true. It is
    /// held in memory and ClearAchievements does not clear it, so it collects levels for as long as
    /// the app runs.
    /// </summary>
    private static Dictionary<LevelSettings.GameLevel, bool> tankMePassed = new Dictionary<LevelSettings.GameLevel, bool>();

    /// <summary>
    /// Achievements already sent since the last ClearAchievements. Once a counter is past its
    /// limit, every later event calls ReportAchievement again, and this list keeps that to one
    /// Heyzap call per achievement per game.
    /// </summary>
    private static List<AchievementType> currentGameAchievements = new List<AchievementType>();
    public static void ReportAchievement(AchievementType aType)
    {
        // In the editor nothing is sent or recorded, so the list stays empty there.
        if(Application.isEditor) { return; }

        if(currentGameAchievements.Contains(aType)) { return; }

        HeyZapHelper.CompleteAchievement(aType);
        currentGameAchievements.Add(aType);
    }

    /// <summary>
    /// Resets the per-game state: the sent list, both combo windows, the per-game counters and the
    /// power-nap state.
    /// </summary>
    public static void ClearAchievements()
    {
        currentGameAchievements.Clear();

        // Setting -1 makes the next nerd-rage or punch-drunk event open a fresh window.
        firstPunchDrunkPersonTime = -1f;
        firstNerdSupersmashTime = -1f;

        // Zeroing through the setters writes 0 into PlayerPrefs, so these counts restart even if
        // the app is relaunched.
        SupersmashesUsed = 0;
        CopsPeppered = 0;
        MissilesHit = 0;
        SupertanksKilled = 0;
        HealthPacksPicked = 0;
        SportsCarsSmashed = 0;
        FoodEaten = 0;
        PeopleSmashedInAir = 0;
		LimosSmashed = 0;
        VehiclesSmashed = 0;
        PunchDrunkKilled = 0;
        TreesHarmed = 0;
        FoodFullHealed = 0;
        UserFriendlyCivsKilled = 0;
        TankDamage = 0;
        BatteryPersonKills = 0;

        // Also zeroes PowerNapHits and clears the super-smash flag.
        PowerNapZero();
    }

    #region setters and getters

    /// <summary>
    /// Every counter property in this region reads and writes PlayerPrefs directly. Each getter
    /// first stores 0 when its key is absent, so reads never fail and increments start from 0. For
    /// example, the first BatteryPersonKills += 5 yields 5.
    /// </summary>
    private static int BatteryPersonKills
    {
        get
        {
            if (!PlayerPrefs.HasKey(BATTERY_PERSON_KILLS_KEY))
            {
                PlayerPrefs.SetInt(BATTERY_PERSON_KILLS_KEY, 0);
            }

            return PlayerPrefs.GetInt(BATTERY_PERSON_KILLS_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(BATTERY_PERSON_KILLS_KEY, value);
        }
    }

    private static int CarsSmashed
    {
        get
        {
            if (!PlayerPrefs.HasKey(CARS_SMASHED_KEY))
            {
                PlayerPrefs.SetInt(CARS_SMASHED_KEY, 0);
            }
            return PlayerPrefs.GetInt(CARS_SMASHED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(CARS_SMASHED_KEY, value);
        }
    }
    private static int CiviliansKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(CIVS_KILLED_KEY))
            {
                PlayerPrefs.SetInt(CIVS_KILLED_KEY, 0);
            }
            return PlayerPrefs.GetInt(CIVS_KILLED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(CIVS_KILLED_KEY, value);
        }
    }
    private static int CopsKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(COPS_KILLED_KEY))
            {
                PlayerPrefs.SetInt(COPS_KILLED_KEY, 0);
            }
            return PlayerPrefs.GetInt(COPS_KILLED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(COPS_KILLED_KEY, value);
        }
    }
    private static int CopsPeppered
    {
        get
        {
            if (!PlayerPrefs.HasKey(COPS_PEPPERED_KEY))
            {
                PlayerPrefs.SetInt(COPS_PEPPERED_KEY, 0);
            }
            return PlayerPrefs.GetInt(COPS_PEPPERED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(COPS_PEPPERED_KEY, value);
        }
    }
    /// <summary>
    /// Public with a public setter, so other code can read or overwrite this count. Here it is only
    /// raised by FoodPieceEaten and zeroed by ClearAchievements.
    /// </summary>
    public static int FoodEaten
    {
        get
        {
            if (!PlayerPrefs.HasKey(FOOD_EATEN_KEY))
            {
                PlayerPrefs.SetInt(FOOD_EATEN_KEY, 0);
            }
            return PlayerPrefs.GetInt(FOOD_EATEN_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(FOOD_EATEN_KEY, value);
        }
    }
    private static int DonutsEaten
    {
        get
        {
            if (!PlayerPrefs.HasKey(DONUTS_EATEN_KEY))
            {
                PlayerPrefs.SetInt(DONUTS_EATEN_KEY, 0);
            }
            return PlayerPrefs.GetInt(DONUTS_EATEN_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(DONUTS_EATEN_KEY, value);
        }
    }
    private static int FlippedCopCars
    {
        get
        {
            if (!PlayerPrefs.HasKey(FLIPPED_COP_CARS_KEY))
            {
                PlayerPrefs.SetInt(FLIPPED_COP_CARS_KEY, 0);
            }
            return PlayerPrefs.GetInt(FLIPPED_COP_CARS_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(FLIPPED_COP_CARS_KEY, value);
        }
    }
    private static int FoodFullHealed
    {
        get
        {
            if (!PlayerPrefs.HasKey(FOOD_FULL_HEALED_KEY))
            {
                PlayerPrefs.SetInt(FOOD_FULL_HEALED_KEY, 0);
            }
            return PlayerPrefs.GetInt(FOOD_FULL_HEALED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(FOOD_FULL_HEALED_KEY, value);
        }
    }
    private static int HealthPacksPicked
    {
        get
        {
            if (!PlayerPrefs.HasKey(HEALTH_PACKS_KEY))
            {
                PlayerPrefs.SetInt(HEALTH_PACKS_KEY, 0);
            }
            return PlayerPrefs.GetInt(HEALTH_PACKS_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(HEALTH_PACKS_KEY, value);
        }
    }
	private static int LimosSmashed
	{
		get
		{
			if (!PlayerPrefs.HasKey(LIMOS_SMASHED_KEY))
			{
				PlayerPrefs.SetInt(LIMOS_SMASHED_KEY, 0);
			}
			return PlayerPrefs.GetInt(LIMOS_SMASHED_KEY);
		}
		set
		{
			PlayerPrefs.SetInt(LIMOS_SMASHED_KEY, value);
		}
	}
	private static int MagnetronCarsSmashed
	{
		get
		{
			if (!PlayerPrefs.HasKey(MAG_SMASHED_KEY))
			{
				PlayerPrefs.SetInt(MAG_SMASHED_KEY, 0);
			}
			return PlayerPrefs.GetInt(MAG_SMASHED_KEY);
		}
		set
		{
			PlayerPrefs.SetInt(MAG_SMASHED_KEY, value);
		}
	}
    private static int MissilesHit
    {
        get
        {
            if (!PlayerPrefs.HasKey(MISSILES_HIT_KEY))
            {
                PlayerPrefs.SetInt(MISSILES_HIT_KEY, 0);
            }
            return PlayerPrefs.GetInt(MISSILES_HIT_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(MISSILES_HIT_KEY, value);
        }
    }
	private static int PeopleSmashedInAir
	{
		get
		{
            if (!PlayerPrefs.HasKey(PEOPLE_SMASHED_IN_AIR_KEY))
			{
                PlayerPrefs.SetInt(PEOPLE_SMASHED_IN_AIR_KEY, 0);
			}
            return PlayerPrefs.GetInt(PEOPLE_SMASHED_IN_AIR_KEY);
		}
		set
		{
            PlayerPrefs.SetInt(PEOPLE_SMASHED_IN_AIR_KEY, value);
		}
	}
    private static int PowerNapHits
    {
        get
        {
            if (!PlayerPrefs.HasKey(POWER_NAP_HITS_KEY))
            {
                PlayerPrefs.SetInt(POWER_NAP_HITS_KEY, 0);
            }
            return PlayerPrefs.GetInt(POWER_NAP_HITS_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(POWER_NAP_HITS_KEY, value);
        }
    }
    private static int PunchDrunkKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(PUNCH_DRUNK_PEOPLE_KILLED_KEY))
            {
                PlayerPrefs.SetInt(PUNCH_DRUNK_PEOPLE_KILLED_KEY, 0);
            }
            return PlayerPrefs.GetInt(PUNCH_DRUNK_PEOPLE_KILLED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(PUNCH_DRUNK_PEOPLE_KILLED_KEY, value);
        }
    }
	private static int SportsCarsSmashed
	{
		get
		{
            if (!PlayerPrefs.HasKey(SPORTS_CARS_SMASHED_KEY))
			{
                PlayerPrefs.SetInt(SPORTS_CARS_SMASHED_KEY, 0);
			}
            return PlayerPrefs.GetInt(SPORTS_CARS_SMASHED_KEY);
		}
		set
		{
            PlayerPrefs.SetInt(SPORTS_CARS_SMASHED_KEY, value);
		}
	}
    private static int SupersmashesUsed
    {
        get
        {
            if (!PlayerPrefs.HasKey(SUPERSMASHES_KEY))
            {
                PlayerPrefs.SetInt(SUPERSMASHES_KEY, 0);
            }
            return PlayerPrefs.GetInt(SUPERSMASHES_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(SUPERSMASHES_KEY, value);
        }
    }
    private static int SupertanksKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(SUPERTANKS_DEAD_KEY))
            {
                PlayerPrefs.SetInt(SUPERTANKS_DEAD_KEY, 0);
            }
            return PlayerPrefs.GetInt(SUPERTANKS_DEAD_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(SUPERTANKS_DEAD_KEY, value);
        }
    }
    private static int SuitsKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(SUITS_KILLED_KEY))
            {
                PlayerPrefs.SetInt(SUITS_KILLED_KEY, 0);
            }
            return PlayerPrefs.GetInt(SUITS_KILLED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(SUITS_KILLED_KEY, value);
        }
    }
    /// <summary>
    /// Public. UseNerdSupersmash resets it whenever a new 10-second window opens, and
    /// ClearAchievements does not touch it.
    /// </summary>
    public static int NerdSuperSmashes
    {
        get
        {
            if (!PlayerPrefs.HasKey(NERD_RAGE_SUPERSMASH_KEY))
            {
                PlayerPrefs.SetInt(NERD_RAGE_SUPERSMASH_KEY, 0);
            }
            return PlayerPrefs.GetInt(NERD_RAGE_SUPERSMASH_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(NERD_RAGE_SUPERSMASH_KEY, value);
        }
    }
    /// <summary>
    /// Read only through HasTankDamage.
    /// </summary>
    private static int TankDamage
    {
        get
        {
            if (!PlayerPrefs.HasKey(TANK_DAMAGE_KEY))
            {
                PlayerPrefs.SetInt(TANK_DAMAGE_KEY, 0);
            }
            return PlayerPrefs.GetInt(TANK_DAMAGE_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(TANK_DAMAGE_KEY, value);
        }
    }
    /// <summary>
    /// Public. TreeHarmed raises it and ClearAchievements zeroes it. No achievement here checks it.
    /// </summary>
    public static int TreesHarmed
    {
        get
        {
            if (!PlayerPrefs.HasKey(TREES_HARMED_KEY))
            {
                PlayerPrefs.SetInt(TREES_HARMED_KEY, 0);
            }
            return PlayerPrefs.GetInt(TREES_HARMED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(TREES_HARMED_KEY, value);
        }
    }
    private static int UserFriendlyCivsKilled
    {
        get
        {
            if (!PlayerPrefs.HasKey(USER_FRIENDLY_DEADCIVS_KEY))
            {
                PlayerPrefs.SetInt(USER_FRIENDLY_DEADCIVS_KEY, 0);
            }
            return PlayerPrefs.GetInt(USER_FRIENDLY_DEADCIVS_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(USER_FRIENDLY_DEADCIVS_KEY, value);
        }
    }
    private static int VehiclesSmashed
    {
        get
        {
            if (!PlayerPrefs.HasKey(VEHICLES_SMASHED_KEY))
            {
                PlayerPrefs.SetInt(VEHICLES_SMASHED_KEY, 0);
            }
            return PlayerPrefs.GetInt(VEHICLES_SMASHED_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(VEHICLES_SMASHED_KEY, value);
        }
    }

    #endregion

    /// <summary>
    /// Calls VehicleSmashed first, so every car also counts toward the 150-vehicle limit. The car
    /// count itself is never cleared, so the 100th car over all games triggers its achievement.
    /// </summary>
    public static void CarSmashed()
    {
        VehicleSmashed();

        CarsSmashed++;

        if (CarsSmashed >= 100)
        {
            ReportAchievement(AchievementType._reduce_carbon_fingerprint);
        }
    }
    /// <summary>
    /// Also raises the per-game count that is exposed as UserFriendlyCiviliansKilled.
    /// </summary>
    public static void CivKilled()
    {
        CiviliansKilled++;
        UserFriendlyCivKilled();

        // The higher tier is tested first, so at 3000 or more each call reports only
        // _what_do_you_think. The count rises one at a time through 1000–2999 first, and
        // _bad_robot is reported on those calls.
        if (CiviliansKilled >= 3000)
        {
            ReportAchievement(AchievementType._what_do_you_think);
        }
        else if (CiviliansKilled >= 1000)
        {
            ReportAchievement(AchievementType._bad_robot);
        }
    }

    private static void UserFriendlyCivKilled()
    {
        UserFriendlyCivsKilled++;
    }

    /// <summary>
    /// A peppered kill raises both counts. CopsPeppered is per game with a limit of 50, while
    /// CopsKilled spans all games with a limit of 2000.
    /// </summary>
    public static void CopKilled(bool isPeppered)
    {
        if (isPeppered)
        {
            CopsPeppered++;

            if (CopsPeppered >= 50)
            {
                ReportAchievement(AchievementType._cops_dont_like_me);
            }
        }

        CopsKilled++;

        if (CopsKilled >= 2000)
        {
            ReportAchievement(AchievementType._terminator);
        }
    }

    /// <summary>
    /// Reports on the 5th full heal in a game.
    /// </summary>
    public static void FoodFullHeal()
    {
        FoodFullHealed++;
        if (FoodFullHealed >= 5)
        {
            ReportAchievement(AchievementType._food_processor);
        }
    }
    /// <summary>
    /// This count is never cleared, so the 20th magnetron smash over all games reports.
    /// </summary>
    public static void MagnetronVehicleSmashed()
    {
        MagnetronCarsSmashed++;

        if (MagnetronCarsSmashed >= 20)
        {
            ReportAchievement(AchievementType._fatal_attraction);
        }
    }
    /// <summary>
    /// This count spans all games. Only the highest matching tier is reported per call: kill 1 to
    /// 999 reports _first_blood, 1000 to 4999 reports _exterminate, and 5000 or more reports
    /// _suit_o_cide.
    /// </summary>
    public static void SuitKilled()
    {
        SuitsKilled++;

        if (SuitsKilled >= 5000)
        {
            ReportAchievement(AchievementType._suit_o_cide);
        }
        else if (SuitsKilled >= 1000)
        {
            ReportAchievement(AchievementType._exterminate);
        }
        else if (SuitsKilled >= 1)
        {
            ReportAchievement(AchievementType._first_blood);
        }
    }

    /// <summary>
    /// Uses the throw count it is given and stores nothing. Only the highest matching tier is sent
    /// per call. For example, 12 throws sends only _expert_juggler, and fewer than 5 sends nothing.
    /// </summary>
    public static void JuggleAchievements(int timesThrown)
    {
        if (timesThrown >= 20)
        {
            ReportAchievement(AchievementType._goin_for_the_juggler);
        }
        else if (timesThrown >= 15)
        {
            ReportAchievement(AchievementType._peerless_juggler);
        }
        else if (timesThrown >= 10)
        {
            ReportAchievement(AchievementType._expert_juggler);
        }
        else if (timesThrown >= 5)
        {
            ReportAchievement(AchievementType._apprentice_juggler);
        }
    }

    /// <summary>
    /// Public, so other code can restart the power-nap attempt; ClearAchievements also calls it.
    /// </summary>
    public static void PowerNapZero()
    {
        PowerNapHits = 0;
        powerNapSuperSmash = false;
    }

    public static void PowerNapSuperSmash()
    {
        powerNapSuperSmash = true;
    }

    /// <summary>
    /// The flag and the hit count can arrive in either order. The achievement is reported on the
    /// first hit where both conditions hold. For example, 30 hits, then a super smash, then one
    /// more hit reports on hit 31.
    /// </summary>
    public static void PowerNapHit()
    {
        PowerNapHits++;
        
        if (PowerNapHits >= 30 && powerNapSuperSmash)
        {
            ReportAchievement(AchievementType._power_nap);
        }
    }

    /// <summary>
    /// Reports on the 5th supersmash in a game.
    /// </summary>
    public static void UseSupersmash()
    {
        SupersmashesUsed++;

        if (SupersmashesUsed >= 5)
        {
            ReportAchievement(AchievementType._unlicensed_nuclear_accelerator);
        }
    }

    /// <summary>
    /// The count still rises after CameraScript.GameIsOver becomes true, but reporting happens only
    /// while it is false.
    /// </summary>
    public static void HitByMissile()
    {
        MissilesHit++;

        if (MissilesHit >= 10 && !CameraScript.GameIsOver)
        {
            ReportAchievement(AchievementType._tis_but_a_scratch);
        }
    }

    public static void DonutEaten()
    {
        DonutsEaten++;

        if (DonutsEaten >= 100)
        {
            ReportAchievement(AchievementType._robocop);
        }
    }

    /// <summary>
    /// No limit is checked here; the count is read through FoodEaten.
    /// </summary>
    public static void FoodPieceEaten()
    {
        FoodEaten++;
    }

    /// <summary>
    /// The test is strictly greater than 15, so the 16th health pack in a game reports.
    /// </summary>
    public static void HealthPackGrabbed()
    {
        HealthPacksPicked++;

        if (HealthPacksPicked > 15)
        {
            ReportAchievement(AchievementType._nano_surgeon);
        }
    }

	/// <summary>
	/// Reports on the 30th limo in a game.
	/// </summary>
	public static void LimoSmashed()
	{
		LimosSmashed++;
		
		if (LimosSmashed >= 30)
		{
			ReportAchievement(AchievementType._e_limo_nator);
		}
	}

    /// <summary>
    /// The window runs for 10 s from the smash that opened it. Smashes at t=0, 4 and 9 give a count
    /// of 3 and report. Smashes at t=0, 4 and 11 do not: at 11 the window has expired, so the count
    /// restarts at 1.
    /// </summary>
    public static void UseNerdSupersmash()
    {
        if (firstNerdSupersmashTime < 0 || Time.time - firstNerdSupersmashTime > 10f)
        {
            NerdSuperSmashes = 0;
            firstNerdSupersmashTime = Time.time;
        }

        NerdSuperSmashes++;

        if (NerdSuperSmashes >= 3)
        {
            ReportAchievement(AchievementType._nerd_rage);
        }
    }

    /// <summary>
    /// This count is never cleared, so the 20th flipped cop car over all games reports.
    /// </summary>
    public static void FlipCopCar()
    {
        FlippedCopCars++;

        if (FlippedCopCars >= 20)
        {
            ReportAchievement(AchievementType._lights_out);
        }
    }
    /// <summary>
    /// Reports on the 200th person smashed in the air in a game.
    /// </summary>
    public static void PersonSmashedInAir()
    {
        PeopleSmashedInAir++;

        if (PeopleSmashedInAir >= 200)
        {
            ReportAchievement(AchievementType._target_practice);
        }
    }

    /// <summary>
    /// Zeroes the count but keeps the window start time, so a smash still inside the same 3 s
    /// continues counting from 1.
    /// </summary>
    public static void PunchDrunkMissed()
    {
        PunchDrunkKilled = 0;
    }

    /// <summary>
    /// Needs 10 smashes within 3 s of the one that opened the window. A smash after more than 3 s
    /// opens a new window and counts as 1.
    /// </summary>
    public static void PunchDrunkPersonSmashed()
    {
        if (firstPunchDrunkPersonTime < 0 || Time.time - firstPunchDrunkPersonTime > 3f)
        {
            firstPunchDrunkPersonTime = Time.time;
            PunchDrunkKilled = 0;
        }

        PunchDrunkKilled++;

        if (PunchDrunkKilled >= 10)
        {
            ReportAchievement(AchievementType._punch_drunk);
        }
    }

	/// <summary>
	/// Reports on the 5th sports car in a game.
	/// </summary>
	public static void SportsCarSmashed()
	{
		SportsCarsSmashed++;
		
		if (SportsCarsSmashed >= 5)
		{
			ReportAchievement(AchievementType._no_speeding);
		}
	}

    /// <summary>
    /// Reports on the 2nd supertank killed in a game.
    /// </summary>
    public static void SupertankKilled()
    {
        SupertanksKilled++;

        if (SupertanksKilled >= 2)
        {
            ReportAchievement(AchievementType._quarterback_is_toast);
        }
    }
    public static void TakeTankDamage()
    {
        TankDamage++;
    }
    /// <summary>
    /// True once any tank damage has been taken since the last ClearAchievements.
    /// </summary>
    public static bool HasTankDamage
    {
        get { return TankDamage > 0; }
    }
    /// <summary>
    /// Repeated levels return early. The achievement reports when the number of distinct levels
    /// equals the number of names in GameLevel. For example, with 4 names, the 4th distinct level
    /// reports.
    /// </summary>
    public static void TankMePassed(LevelSettings.GameLevel level)
    {
        if (tankMePassed.ContainsKey(level))
        {
            return;
        }

        tankMePassed.Add(level, true);
        if (tankMePassed.Count >= System.Enum.GetNames(typeof(LevelSettings.GameLevel)).Length)
        {
            ReportAchievement(AchievementType._no_need_to_tank_me);
        }
    }
    /// <summary>
    /// No limit is checked here; the count is read through TreesHarmed.
    /// </summary>
    public static void TreeHarmed()
    {
        TreesHarmed++;
    }

    /// <summary>
    /// Per-game count. CarSmashed also routes through here, so cars and other vehicles share the
    /// 150 limit.
    /// </summary>
    public static void VehicleSmashed()
    {
        VehiclesSmashed++;

        if (VehiclesSmashed >= 150)
        {
            ReportAchievement(AchievementType._scrap_collector);
        }
    }

    /// <summary>
    /// Read-only view of the per-game count that CivKilled raises.
    /// </summary>
    public static int UserFriendlyCiviliansKilled
    {
        get
        { 
            return UserFriendlyCivsKilled;
        }
    }

    public static void ZeroBattery()
    {
        BatteryPersonKills = 0;
    }

    /// <summary>
    /// Adds a whole batch at once. The total builds up until ZeroBattery or ClearAchievements
    /// resets it. For example, batches of 20 and then 30 reach 50 and report.
    /// </summary>
    public static void AddBatteryPersonKill(int deadPeople)
    {
        BatteryPersonKills += deadPeople;

        if (BatteryPersonKills >= 50)
        {
            ReportAchievement(AchievementType._charged_with_battery);
        }
    }

    /// <summary>
    /// Every member is matched to an ID in HeyZapHelper.CompleteAchievement. A member added here
    /// without a matching case there plays a sound instead of unlocking anything.
    /// </summary>
    public enum AchievementType
    {
        _die_cast,
        _first_blood,
        _pinto_bean,
        _reduce_carbon_fingerprint,
        _six_figures,
        _tanks_you_are_welcome,

        _bad_robot,
        _what_do_you_think,
        _terminator,

        _exterminate,
        _suit_o_cide,
        _apprentice_juggler,

        _expert_juggler,
        _peerless_juggler,
        _goin_for_the_juggler,
        _crude_noisemaker,
        _flawless_victory,
        _cops_dont_like_me, 

        _unlicensed_nuclear_accelerator,
        _soiled_armor, 
        _tis_but_a_scratch,
        _robocop,

        _quarterback_is_toast,
        _nano_surgeon,
        _no_speeding,
        _feed_me_seymour,

        _charged_with_battery,
        _its_electric,
        _graphic_display,
        _so_good_it_hertz,

        __1337_skills,
        _no_need_to_tank_me,
        _lights_out,
        _user_friendly,

        _power_nap,
        _nerd_rage,
        _food_processor,
        _going_green,

        _punch_drunk,
        _fatal_attraction,
        _scrap_collector,
        _e_limo_nator,
        _target_practice
    }
}
