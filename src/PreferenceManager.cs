/*
 * Stores and reads the player's saved game state through Unity's PlayerPrefs, using a static
 * accessor for each setting: tutorial and first-time flags, level progress, currencies, weapon
 * stats, audio and notification switches, promo and rating flags, and saved timestamps. Each value
 * has a fixed string key, and many keys get a level, item or gun index appended to them. Getters
 * supply a default when a key has never been written, so a fresh install reads sensible starting
 * values. Upgrade methods read the current value, change it and write it back, and some of them
 * clamp the result to limits from STATCONSTANTS. Player level is worked out from XP thresholds in
 * two static tables, and past the end of the first table the thresholds are extended by a formula.
 */
using UnityEngine;
using System;

public class PreferenceManager  {

    public const int RATE_US_COINS = 30;
    /// <summary>
    /// Each string constant here is a PlayerPrefs key. If the text of a key is changed, reads go to
    /// a new, empty entry, so values already saved for that setting fall back to their defaults.
    /// </summary>
    private const string K_XP = "experience";
    private const string K_XP_Prev_Max = "experiencePrevAfter99";
    private const string K_XP_LEVEL = "experienceLEVEL";
    private const string K_Level = "Level";
    private const string K_Hunts = "Hunts";
    private const string K_Random_Level = "RandomLevel";
    private const string K_Special_Level = "SpecialLevel";
	/// <summary>
	/// These five keys match the per-tier getters getAirGunRate1 to getAirGunRate5, and each one
	/// defaults to the BASE_AIR_GUN_RATE constant with the same tier number.
	/// </summary>
	private const string K_AirGunRate1="AirGunRate1";
	private const string K_AirGunRate2="AirGunRate2";
	private const string K_AirGunRate3="AirGunRate3";
	private const string K_AirGunRate4="AirGunRate4";
	private const string K_AirGunRate5="AirGunRate5";
	/// <summary>
	/// These stat keys are used as prefixes: the setters and getters append the gun index, so index
	/// 2 reads and writes "AirGunCapacity2".
	/// </summary>
	public const string K_AirGunCapacity="AirGunCapacity";
	public const string K_AirGunReloadTime="AirGunReloadTime";
	public const string K_AirGunZoom="AirGunZoom";
	public const string K_AirGunStability="AirGunStability";
	public const string K_AirGunDamage="AirGunDamage";
	
	/// <summary>
	/// These upgrade-level keys also get the gun index appended, and their getters default to level
	/// 1 when nothing has been stored yet.
	/// </summary>
	public const string K_AirGunCapacityLevel="AirGunCapacityLevel";
	public const string K_AirGunZoomLevel="AirGunZoomLevel";
	public const string K_AirGunStabilityLevel="AirGunStabilityLevel";
	public const string K_AirGunDamageLevel="AirGunDamageLevel";	
	
    //########### GRENADE GUN RATE ###########

    private const string K_GrenadeGunRate = "GrenadeGunRate";
    //################################
    //########### GRENADE GUN ATTACK ###########
    private const string K_GrenadeGunAttack = "GrenadeGunAttack";
    //################################


    private const string K_HeadShot = "HeadShot";
    private const string K_KillShots = "KillShots";
    private const string K_DistanceShot = "DistanceShot";
    private const string K_UnTouchable = "Untouchable";
    private const string K_MinesLevel        = "MinesLevel";
    private const string K_Atillary     = "AtillaryLevel";
    private const string K_AirStrike     = "AirStrikeLevel";
    private const string K_Invisiability = "InvisiabilityLevel";
    private const string K_PlayerCash = "PlayerCash";
    private const string K_PlayerCoins = "PlayerCoins";
    private const string K_PlayerHealth = "PlayerHealth";
    private const string K_PlayerPower = "PlayerPower";
    private const string K_SelectedGun = "SelectedGun";
    private const string K_GunLockStatus = "GunLocked";

    private const string K_GunUpGrading = "GunUpgrading";

    private const string K_GameTutorial = "GameTutorial";
    private const string K_Level3Tutorial = "Level3Tutorial";
    private const string K_Level5Tutorial = "Level5Tutorial";
    private const string K_StoreTutorial = "StoreTutorial";
    public const string Has_LogIn = "Has_LogIn";
    public const string ADS_REMOVED = "Ads_Removed";
    public const string ITEM_BOUGHT = "ITEM_BOUGHT";
    public const string ITEM_EQUIPPED = "ITEM_EQUIPPED";
    /// <summary>
    /// Prefix for the per-level unlock flags: setLevelUnlocked(5) writes the key "LVL5".
    /// </summary>
    public const string LEVEL = "LVL";



	public const int BASE_AIR_GUN_ATTACK_1=5;
	public const int BASE_AIR_GUN_ATTACK_2=7;
	public const int BASE_AIR_GUN_ATTACK_3=10;
	public const int BASE_AIR_GUN_ATTACK_4=14;
	
    /// <summary>
    /// Default fire rates for the five air gun tiers, returned by getAirGunRate1 to getAirGunRate5
    /// until a value has been stored.
    /// </summary>
    public const int BASE_AIR_GUN_RATE_1 = 70;
    public const int BASE_AIR_GUN_RATE_2 = 120;
    public const int BASE_AIR_GUN_RATE_3 = 200;
    public const int BASE_AIR_GUN_RATE_4 = 300;
    public const int BASE_AIR_GUN_RATE_5 = 450;
	
	 public const int BASE_AIR_GUN_CAPACITY_1 = 40;
    public const  int BASE_AIR_GUN_CAPACITY_2 = 55;
    public const  int BASE_AIR_GUN_CAPACITY_3 = 75;
    public const  int BASE_AIR_GUN_CAPACITY_4 = 100;
    public const  int BASE_AIR_GUN_CAPACITY_5 = 130;
	 public const float BASE_AIR_GUN_RELOAD_TIME_1 = 5.0f;
	 public const float BASE_AIR_GUN_RELOAD_TIME_2 = 4.5f;
	 public const float BASE_AIR_GUN_RELOAD_TIME_3 = 4.0f;
	 public const float BASE_AIR_GUN_RELOAD_TIME_4 = 3.5f;
	 public const float BASE_AIR_GUN_RELOAD_TIME_5 = 3f;
	
	 public const float STEP_RELOAD_UPDATE=0.1f;
	
	public const int BASE_GRENADE_GUN_ATTACK = 40;
    public const int BASE_GRENADE_GUN_RATE = 10;
    /// <summary>
    /// The BASE_ values are the defaults that getters return before the matching key has ever been
    /// written. For example, a new player reads 0 cash, 5 coins, 100 health and level 1 for each
    /// ability.
    /// </summary>
    public const int BASE_CASH = 0;
    public const int BASE_COINS = 5;
    public const int BASE_HEALTH = 100;
    public const int BASE_POWER = 100;
    public const int BASE_InvisiabilityLevel = 1;
    public const int BASE_AirStrikeLevel = 1;
    public const int BASE_AtillaryLevel = 1;
    public const int BASE_MinesLevel = 1;
    public const int BASE_HeadShot = 0;
    public const int BASE_KillShot = 0;
    public const int BASE_DistanceShot = 0;
    public const int BASE_Untouchable = 0;
    public const string EscapeLevel = "EscapeLevel";
    public const string RiotLevel = "RiotLevel";
    public const string SurvMax = "SurvMax";
    public const string SurvLast = "SurvLast";
    public const string SurvUnlocked = "SurvUnlocked";
    public const string riotUnlocked = "RiotUnlocked";
    public const string firsttimesurvunlocked = "firsttimesurvunlocked";
    public const string firsttimeriotunlocked = "firsttimeriotunlocked";
    public const string CineMaticHasPlayed = "CineMaticHasPlayed";
    public const string WeaponEquipped = "WeaponEquipped";
    public const string FirstTimeKey = "FirstTimeKey";
    public const string FirsTimeBomb = "FirsTimeBomb";
    public const string FirstTimeGas = "FirstTimeGas";
    public const string FirstTimeComputer = "FirstTimeComputer";
    public const string CCTVFirstLevel = "CCTVFirstLevel";
    public const string FirstLaserLevel = "FirstLaserLevel";
    public const string Tutorial = "Tutorial";
    public const string CameraTutorial = "CameraTutorial";
	public const string movementTutorial="MovementTutorial";
    public const string fightTutorial="FightTutorial";
	public const string selfieTutorial="SelfieTutorial";
	public const string cartTutorial="CartTutorial";
    public const string superMoveTutorial = "SuperMoveTutorial";
    /// <summary>
    /// Prefix for the star flags. setLevelStars joins it with the level number and the star id.
    /// </summary>
    private const string STARS = "STARS";
    public const string fireExtinguisherTutorial = "FireTutorial";

    /// <summary>
    /// Unlike the other keys, this is a static field and not a const, so assigning a new value to
    /// it changes the key that HasRatedUs reads and writes.
    /// </summary>
    public static string Has_Rated_Us = "Has_Rated_Us";

    private const string K_Num_Played = "K_Num_Played";
    private const string K_Num_Till_Suggestion = "K_Num_Till_Suggestion";

    private const string K_Promo = "PromoWeapon";
    private const string K_Promo_Twice = "PromoWeaponTwice";
    private const string SOUND = "sound";
    private const string MUSIC = "music";
    private const string NOTIFICATION = "NOTIFICATION";
    private const string NOTIFICATION_COUNT = "NOTIFICATION_COUNT";
    private const string LEADERBOARDCOUNT = "LEADERBOARDCOUNT";
    /// <summary>
    /// ShouldShowLeaderboard returns true this many times, counted over all sessions, and false on
    /// every call after that.
    /// </summary>
    private const int leaderboardShowCount = 5;

    /// <summary>
    /// Cumulative XP thresholds indexed by player level. getXP_LEVEL returns the first index whose
    /// value is greater than the player's XP. The -1 at index 0 can never be greater than a
    /// non-negative XP, so results start at 1. The array holds 92 entries, and beyond its last
    /// value levels are extended by a formula.
    /// </summary>
    static int[] MAX_XP_VALS = new int[] { -1, 560, 980, 1760, 2720, 3760, 5080, 6000, 7200, 9100, 10300, 11680, 13900, 16320, 19420, 21620, 22314, 25266,
        28506, 32034, 35850, 39954, 44346, 49026, 53994, 59250, 65082, 71490, 78474, 86034, 94170, 102882, 112170, 122034, 132474, 143490, 155082,
        167250, 179994, 193314, 207210, 221682, 236730, 252354, 268842, 286194, 304410, 323490, 343434, 364242, 385914, 408450, 431850, 456114,
        481242, 507234, 534090, 561810, 590394, 619842, 650154, 681330, 713370, 746274, 780042, 814962, 851034, 888258, 926634, 966162, 1006842,
        1048674, 1091658, 1135794, 1181082, 1227522, 1275114, 1323858, 1373754, 1424802, 1477002, 1530354, 1584858, 1640514, 1697322, 1755282,
        1814394, 1874658, 1936074, 1998642, 2062362, 2127234 
    };

    /// <summary>
    /// XP figure for each escape level, indexed by level number, with a -1 placeholder at index 0.
    /// getXP clamps its index to the last entry, so any level of 30 or more reads 16080.
    /// </summary>
    static int[] XP_at_each_Level = new int[] { -1, 0, 100, 220, 380, 560, 760, 980, 1220, 1480, 1760, 2060, 2380, 2720, 2980, 3360, 3760, 4180, 4620, 5080,
        6080, 7080, 8080, 9080, 10080, 11080, 12080, 13080, 14080, 15080, 16080 };
    
    /// <summary>
    /// for Camera pop up
    /// </summary>
    /// <returns></returns>
    public static int getCameraTutorial()
    {
        // Each tutorial and first-time getter in this group returns 0 until its setter has stored
        // 1. No method here clears these flags again.
        return PlayerPrefs.GetInt(CameraTutorial, 0);
    }
    public static void SetCameraTutorial()
    {
        PlayerPrefs.SetInt(CameraTutorial, 1);
    }

    public static int GetFireExtinguisherTutorial()
    {
        return PlayerPrefs.GetInt(fireExtinguisherTutorial, 0);
    }
    public static void SetFireExtinguisherTutorial()
    {
        PlayerPrefs.SetInt(fireExtinguisherTutorial, 1);
    }

    public static int getMovementtutorial()
    {
        return PlayerPrefs.GetInt(movementTutorial, 0);
    }

    public static void setMovementtutorial()
    {
        PlayerPrefs.SetInt(movementTutorial, 1);
    }

    public static int getFighttutorial()
    {
        return PlayerPrefs.GetInt(fightTutorial, 0);
    }
    public static void setfighttutorial()
    {
        PlayerPrefs.SetInt(fightTutorial, 1);
    }

    public static int getselfietutorial()
    {
        return PlayerPrefs.GetInt(selfieTutorial, 0);
    }
    public static void setSelfietutorial()
    {
        PlayerPrefs.SetInt(selfieTutorial, 1);
    }
    public static int getcarttutorial()
    {
        return PlayerPrefs.GetInt(cartTutorial, 0);
    }
    public static void setcarttutorial()
    {
        PlayerPrefs.SetInt(cartTutorial, 1);
    }
    public static int getSuperMovetutorial()
    {
        return PlayerPrefs.GetInt(superMoveTutorial, 0);
    }

    public static void setSuperMoveTutorial()
    {
        PlayerPrefs.SetInt(superMoveTutorial, 1);
    }
    /// <summary>
    /// For the tutorial level of game
    /// </summary>
    /// <returns></returns>
    public static int getTutorial()
    {
        return PlayerPrefs.GetInt(Tutorial, 0);
    }
    public static void SetTutorial()
    {
        PlayerPrefs.SetInt(Tutorial, 1);
    }


    public static void setLevelStars(int levelNumber, int id)
    {
        // The key is plain string concatenation. For example, level 3 with star id 2 writes
        // "STARS32".
        PlayerPrefs.SetInt(STARS + levelNumber + id, 1);
    }

    public static int getLevelStars(int levelNumber, int id)
    {
        // Returns 1 if that star was recorded and 0 otherwise.
        return PlayerPrefs.GetInt(STARS + levelNumber + id, 0);

    }
    public static int getFirstLaserLevel()
    {
        return PlayerPrefs.GetInt(FirstLaserLevel, 0);
    }
    public static void SetFirstLaserLevel()
    {
        PlayerPrefs.SetInt(FirstLaserLevel,1);
    }

    public static int getCCTVFirstLevel()
    {
        return PlayerPrefs.GetInt(CCTVFirstLevel, 0);
    }
    public static void SetCCTVFirstLevel()
    {
        PlayerPrefs.SetInt(CCTVFirstLevel, 1);
    }

    public static int getFirstTimeComputer()
    {
        return PlayerPrefs.GetInt(FirstTimeComputer, 0);
    }
    public static void SetFirstTimeComputer()
    {
        PlayerPrefs.SetInt(FirstTimeComputer, 1);
    }

    public static int getFirstTimeGas()
    {
        return PlayerPrefs.GetInt(FirstTimeGas, 0);
    }
    
    public static void SetFirstTimeGas()
    {
        PlayerPrefs.SetInt(FirstTimeGas, 1);
    }
    public static int getFirsTimeBomb()
    {
        return PlayerPrefs.GetInt(FirsTimeBomb, 0);
    }
    /// <summary>
    /// Tutorials for bomb
    /// </summary>
    public static void SetFirsTimeBomb()
    {
        PlayerPrefs.SetInt(FirsTimeBomb, 1);
    }

    public static int getFirstTimeKey()
    {
        return PlayerPrefs.GetInt(FirstTimeKey, 0);
    }
    /// <summary>
    /// TutOrials for key
    /// </summary>
    public static void SetFirstTimeKey()
    {
        PlayerPrefs.SetInt(FirstTimeKey, 1);
    }

    public static int getWeaponEquipped()
    {
        return PlayerPrefs.GetInt(WeaponEquipped, 0);
    }

    public static void SetWeaponEquipped()
    {
        PlayerPrefs.SetInt(WeaponEquipped, 1);
    }




    public static int getCineMaticHasPlayed()
    {
        return PlayerPrefs.GetInt(CineMaticHasPlayed, 0);
    }

    public static void SetCineMaticHasPlayed()
    {
        PlayerPrefs.SetInt(CineMaticHasPlayed, 1);
    }




    public static int getfirsttimesurvunlocked()
    {
        return PlayerPrefs.GetInt(firsttimesurvunlocked, 0);
    }

    public static void Setfirsttimesurvunlocked()
    {
        PlayerPrefs.SetInt(firsttimesurvunlocked, 1);
    }




    public static int getfirsttimeriotunlocked()
    {
        return PlayerPrefs.GetInt(firsttimeriotunlocked, 0);
    }


    public static void Setfirsttimeriotunlocked()
    {
        PlayerPrefs.SetInt(firsttimeriotunlocked, 1);
    }

    public static int getSurvUnlocked()
    {
        return PlayerPrefs.GetInt(SurvUnlocked, 0);
    }

    public static void SetSurvUnlocked()
    {
        PlayerPrefs.SetInt(SurvUnlocked, 1);
    }





    public static int getriotUnlocked()
    {
        return PlayerPrefs.GetInt(riotUnlocked, 0);
    }

    public static void SetriotUnlocked()
    {
        PlayerPrefs.SetInt(riotUnlocked, 1);
    }

    /// <summary>
    /// The survival values default to 0 and are stored exactly as passed, with no comparison
    /// against the previous value.
    /// </summary>
    public static int getSurvivalMax()
    {
        return PlayerPrefs.GetInt(SurvMax, 0);
    }

    public static void setSurvivalMax(int value)
    {
        PlayerPrefs.SetInt(SurvMax, value);
    }
    public static int getSurvLast()
    {
        return PlayerPrefs.GetInt(SurvLast, 0);
    }

    public static void setSurvLast(int value)
    {
        PlayerPrefs.SetInt(SurvLast, value);
    }

    public static int getEscapeLevel()
    {
        // Defaults to 1, so a new player starts at the first escape level.
        return PlayerPrefs.GetInt(EscapeLevel, 1);
    }

    public static void setEscapeLevel(int Lvl)
    {
        // Values above Constants.LEVELS_IN_BUILD are stored as that maximum. There is no lower
        // bound, so zero or negative values are stored as given.
        if (Lvl <= Constants.LEVELS_IN_BUILD)
            PlayerPrefs.SetInt(EscapeLevel, Lvl);
        else
            PlayerPrefs.SetInt(EscapeLevel, Constants.LEVELS_IN_BUILD);
    }

    public static int getRiotLevel()
    {
        return PlayerPrefs.GetInt(RiotLevel, 1);
    }

    public static void setRiotLevel(int Lvl)
    {
        // Riot progress has a fixed ceiling of 8: setRiotLevel(12) stores 8.
        if (Lvl <= 8)
            PlayerPrefs.SetInt(RiotLevel, Lvl);
        else
            PlayerPrefs.SetInt(RiotLevel, 8);
    }

    /// <summary>
    /// This count lives only in memory and not in PlayerPrefs, so it starts from 0 each time the
    /// class is loaded and is never saved.
    /// </summary>
    private static int playCount = 0;
    public static void incrementSessionPlayCount()
    {
        playCount++;
    }
    public static int getSessionPlayCount()
    {
        return playCount;
    }

    public static void setFirstLaunch()
    {
        PlayerPrefs.SetInt("FirstLaunch", 1);
    }

    public static bool isFirstLaunch()
    {
        return false;
    }

    public static void setFirstGameLaunch()
    {
        PlayerPrefs.SetInt("FirstGameLaunch", 1);
    }
    public static bool isFirstGameLaunch()
    {
        // Reports true until setFirstGameLaunch has stored 1.
        return PlayerPrefs.GetInt("FirstGameLaunch", 0) == 0;
    }

    public static void setLevelUnlocked(int lvlNo)
    {
        PlayerPrefs.SetInt(LEVEL + lvlNo, 1);
    }
    public static bool getLevelUnlocked(int lvlNo)
    {
        // Only a stored value of exactly 1 counts as unlocked. A missing key reads 0, which means
        // locked.
        return PlayerPrefs.GetInt(LEVEL + lvlNo, 0) == 1 ? true : false;
    }

    public static void setitemBought(int itemNumber)
    {
        // Keys such as "ITEM_BOUGHT7" hold one purchase flag per item number.
        PlayerPrefs.SetInt(ITEM_BOUGHT + itemNumber, 1);
    }
    public static bool getitemBought(int itemNumber)
    {
        return PlayerPrefs.GetInt(ITEM_BOUGHT + itemNumber, 0) == 1 ? true : false;
    }

    public static void setItemEquipped(int itemNumber)
    {
        // A single key holds the equipped item number, so equipping a new item replaces the
        // previous one.
        PlayerPrefs.SetInt(ITEM_EQUIPPED, itemNumber);
    }
    public static int getItemEquipped()
    {
        // No default is passed, so PlayerPrefs returns 0 when nothing has been equipped yet.
        return PlayerPrefs.GetInt(ITEM_EQUIPPED);
    }

    /// <summary>
    /// Groups a player level with the current XP and the XP limit, the same three values that
    /// getXP_LEVEL returns through its result and its two ref parameters.
    /// </summary>
    public struct XP_DETAILS
    {
        public int level, xp, xpLimit;
    }

    public static void setLevelNumber(int pLevelNumber)
    {
        PlayerPrefs.SetInt(K_Level, pLevelNumber);
    }

    public static int getLevelNumber()
    {
        // The level, hunt, random-level and special-level counters all default to 1.
        return PlayerPrefs.GetInt(K_Level, 1);
    }

    public static void setHuntsNumber(int pHuntsNumber)
    {
        PlayerPrefs.SetInt(K_Hunts, pHuntsNumber);
    }

    public static int getHuntsNumber()
    {
        return PlayerPrefs.GetInt(K_Hunts, 1);
    }

    public static void setRandomLevelNumber(int pRandomLevelNumber)
    {
        PlayerPrefs.SetInt(K_Random_Level, pRandomLevelNumber);
    }

    public static int getRandomLevelNumber()
    {
        return PlayerPrefs.GetInt(K_Random_Level,1);
    }

    public static void setSpecialLevelNumber(int pSpecialLevelNumber)
    {
        PlayerPrefs.SetInt(K_Special_Level, pSpecialLevelNumber);
    }

    public static int getSpecialLevelNumber()
    {
        return PlayerPrefs.GetInt(K_Special_Level, 1);
    }

    public static int NumberOfTimesGameIsPlayed
    {
        get { return PlayerPrefs.GetInt(K_Num_Played, 0); }
        set { PlayerPrefs.SetInt(K_Num_Played, value); }
    }

    public static int NumberOfTimesTillSuggestion
    {
        // Defaults to 3 before a value has been stored.
        get { return PlayerPrefs.GetInt(K_Num_Till_Suggestion, 3); }
        set { PlayerPrefs.SetInt(K_Num_Till_Suggestion, value); }
    }

    public static void setAirGunRate(string gunRateName, int pLevel)
    {
        // Generic form of the rate setters: the caller supplies the full key, for example
        // K_AirGunRate3.
        PlayerPrefs.SetInt(gunRateName, pLevel);
    }

    public static int getAirGunRate(string gunRateName)
    {
        // Falls back to BASE_AIR_GUN_RATE_1 (70) whatever the key is, so a key for a higher tier
        // still reads 70 when it is missing.
        return PlayerPrefs.GetInt(gunRateName, BASE_AIR_GUN_RATE_1);
    }

    /// <summary>
    /// This is an instance method, so calling it needs a PreferenceManager object, unlike the
    /// static per-tier versions below.
    /// </summary>
    public void upgradeAirGunRate(string gunRateName, int pRate)
    {
        setAirGunRate(gunRateName,(getAirGunRate(gunRateName) + pRate));
    }
	
	 //########### AIR GUN RATE ########### 
    public static void setAirGunRate1(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate1, pLevel);
    }

    public static int getAirGunRate1()
    {
        return PlayerPrefs.GetInt(K_AirGunRate1, BASE_AIR_GUN_RATE_1);
    }

    public static void upgradeAirGunRate1(int pRate)
    {
        // Read-add-write with no upper limit: on a fresh install, a rate of 70 upgraded by 10
        // stores 80.
        setAirGunRate(K_AirGunRate1,(getAirGunRate1() + pRate));
    }
	
	 public static void setAirGunRate2(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate2, pLevel);
    }

    public static int getAirGunRate2()
    {
        return PlayerPrefs.GetInt(K_AirGunRate2, BASE_AIR_GUN_RATE_2);
    }

    public static void upgradeAirGunRate2(int pRate)
    {
        setAirGunRate(K_AirGunRate2,(getAirGunRate2() + pRate));
    }
	
	 public static void setAirGunRate3(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate3, pLevel);
    }

    public static int getAirGunRate3()
    {
        return PlayerPrefs.GetInt(K_AirGunRate3, BASE_AIR_GUN_RATE_3);
    }

    public static void upgradeAirGunRate3(int pRate)
    {
        setAirGunRate(K_AirGunRate3,(getAirGunRate3() + pRate));
    }
	
	 public static void setAirGunRate4(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate4, pLevel);
    }

    public static int getAirGunRate4()
    {
        return PlayerPrefs.GetInt(K_AirGunRate4, BASE_AIR_GUN_RATE_4);
    }

    public static void upgradeAirGunRate4(int pRate)
    {
        setAirGunRate(K_AirGunRate4,(getAirGunRate4() + pRate));
    }
	
	 public static void setAirGunRate5(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate5, pLevel);
    }

    public static int getAirGunRate5()
    {
        return PlayerPrefs.GetInt(K_AirGunRate5, BASE_AIR_GUN_RATE_5);
    }

    public static void upgradeAirGunRate5(int pRate)
    {
        setAirGunRate(K_AirGunRate5,(getAirGunRate5() + pRate));
    }
    //################################
	
	public static void setAirGunCapacity(int index, float pCapacity)
    {
        // Stats are stored as floats under the stat prefix plus the gun index.
        PlayerPrefs.SetFloat(K_AirGunCapacity + index.ToString(), pCapacity);
    }

    public static float getAirGunCapacity(int index)
    {
		// An unset gun starts at its minimum engine value. index must be valid for the
		// STATCONSTANTS arrays, or the array access throws.
		return PlayerPrefs.GetFloat(K_AirGunCapacity + index.ToString(),STATCONSTANTS.GunMinEngine [index]);
	}

    public static void upgradeAirGunCapacity(int index, float pCapacity)
    {
		// The sum is clamped to the gun's maximum. For example, if the current value is 90, the
		// step is 15 and the maximum is 100, the method stores 100 and not 105.
		if((getAirGunCapacity(index) + pCapacity ) <=STATCONSTANTS.GunMaxEngine [index])
		{			
			setAirGunCapacity(index,(getAirGunCapacity(index) + pCapacity));
		}
		else
		{
			setAirGunCapacity(index,STATCONSTANTS.GunMaxEngine [index]);
		}
    }	
	
	 public static void setAirGunCapacityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunCapacityLevel + index.ToString(), pLevel);
    }

    public static int getAirGunCapacityLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunCapacityLevel + index.ToString(),1);
    }

    public static void upgradeAirGunCapacityLevel(int index, int pLevel)
    {
		// The check is made on the current level before adding. With steps of 1, level 9 becomes
		// 10, and after that further calls leave the value unchanged.
		if(getAirGunCapacityLevel(index) < 10)
			{				
				setAirGunCapacityLevel(index,(getAirGunCapacityLevel(index) + pLevel));
			}
		}
	
	 public static void setAirGunZoom(int index, float pZoom)
    {
		
        PlayerPrefs.SetFloat(K_AirGunZoom + index.ToString(), pZoom);
    }

    public static float getAirGunZoom(int index)
    {
        // Zoom works in the opposite direction to the other stats: an unset gun starts at its
        // maximum barrel value, and upgrades lower it.
        return PlayerPrefs.GetFloat(K_AirGunZoom + index.ToString(),STATCONSTANTS.GunMaxBarrel[index]);
    }

    public static void upgradeAirGunZoom(int index, float pZoom)
    {
		
		// Subtracting moves the value toward the gun's minimum barrel value and clamps there. For
		// example, a current value of 10 with a step of 3 and a minimum of 8 stores 8.
		if((getAirGunZoom(index) - pZoom ) >= STATCONSTANTS.GunMinBarrel[index])
		{			
			setAirGunZoom(index,(getAirGunZoom(index) - pZoom));
		}
		else
		{
			setAirGunZoom(index, STATCONSTANTS.GunMinBarrel[index]);
		}
    }
	
	
	 public static void setAirGunZoomLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunZoomLevel + index.ToString(), pLevel);
    }

    public static int getAirGunZoomLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunZoomLevel + index.ToString(),1);
    }

    public static void upgradeAirGunZoomLevel(int index, int pLevel)
    {
		if(getAirGunZoomLevel(index) < 10)
			{				
				setAirGunZoomLevel(index,(getAirGunZoomLevel(index) + pLevel));
			}
		}
	
	 public static void setAirGunStability(int index, float pStability)
    {
        PlayerPrefs.SetFloat(K_AirGunStability + index.ToString(), pStability);
    }

    public static float getAirGunStability(int index)
    {
        // Stability starts at the gun's minimum armor value and is clamped to its maximum armor
        // value when upgraded.
        return PlayerPrefs.GetFloat(K_AirGunStability + index.ToString(),STATCONSTANTS.GunMinArmor[index]);
    }

    public static void upgradeAirGunStability(int index, float pStability)
    {
		if((getAirGunStability(index) + pStability ) <= STATCONSTANTS.GunMaxArmor[index])
		{			
			setAirGunStability(index,(getAirGunStability(index) + pStability));
		}
		else
		{
			setAirGunStability(index,STATCONSTANTS.GunMaxArmor[index]);
		}
    }
	
	
	 public static void setAirGunStabilityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunStabilityLevel + index.ToString(), pLevel);
    }

    public static int getAirGunStabilityLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunStabilityLevel + index.ToString(),1);
    }

    public static void upgradeAirGunStabilityLevel(int index, int pLevel)
    {
		if(getAirGunStabilityLevel(index) < 10)
			{				
				setAirGunStabilityLevel(index,(getAirGunStabilityLevel(index) + pLevel));
			}
		}
	
	 public static void setAirGunDamage(int index, float pDamage)
    {
        PlayerPrefs.SetFloat(K_AirGunDamage + index.ToString(), pDamage);
    }

    public static float getAirGunDamage(int index)
    {
        // Damage starts at the gun's minimum damage value. Upgrades add to it and are clamped to
        // the maximum damage value.
        return PlayerPrefs.GetFloat(K_AirGunDamage + index.ToString(),STATCONSTANTS.GunMinDamage[index]);
    }

    public static void upgradeAirGunDamage(int index, float pDamage)
    {
		
		if((getAirGunDamage(index) + pDamage ) <= STATCONSTANTS.GunMaxDamage[index])
		{	Debug.Log("Upgrading++++++++"+pDamage);
			setAirGunDamage(index,(getAirGunDamage(index) + pDamage));
		}
		else
		{
			setAirGunDamage(index,STATCONSTANTS.GunMaxDamage[index]);
		}
    }
    //################################



	 public static void setAirGunDamageLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunDamageLevel + index.ToString(), pLevel);
    }

    public static int getAirGunDamageLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunDamageLevel + index.ToString(),1);
    }

    public static void upgradeAirGunDamageLevel(int index, int pLevel)
    {
		if(getAirGunDamageLevel(index) < 10)
			{				
				setAirGunDamageLevel(index,(getAirGunDamageLevel(index) + pLevel));
			}
		}

    //################################

    public static void setGunUpgrading(int index, int Flag)
    {
        // Stores the caller's flag as given. getGunUpgrading treats only the value 1 as true.
        PlayerPrefs.SetInt(K_GunUpGrading + index.ToString(), Flag);
    }

    public static bool getGunUpgrading(int index)
    {
        // Any stored value other than 1, including 2 or a missing key, reads as false.
        return PlayerPrefs.GetInt(K_GunUpGrading + index.ToString(), 0) == 1 ? true : false;
    }
    //########### GRENADE GUN RATE ###########
    public static void setGrenadeGunRate(int pLevel)
    {
        PlayerPrefs.SetInt(K_GrenadeGunRate, pLevel);
    }

    public static int getGrenadeGunRate()
    {
        // Defaults to BASE_GRENADE_GUN_RATE (10).
        return PlayerPrefs.GetInt(K_GrenadeGunRate, BASE_GRENADE_GUN_RATE);
    }

    /// <summary>
    /// This is an instance method like upgradeAirGunRate, and it adds to the rate with no cap.
    /// </summary>
    public void upgradeGrenadeGunRate(int pRate)
    {
        setGrenadeGunRate(getGrenadeGunRate() + pRate);
    }
    //################################
    //########### AIR GUN ATTACK ###########	
    public static void setAirGunAttack(string GunName, int pAirGunAttack)
    {
        PlayerPrefs.SetInt(GunName, pAirGunAttack);
    }

    public static void upgradeAirGunAttack(string GunName, int pAttack)
    {
        setAirGunAttack(GunName, (getAirGunAttack(GunName)+ pAttack));
    }

    public static int getAirGunAttack(string GunName)
    {
        // The caller passes the full key. Any missing key reads BASE_AIR_GUN_ATTACK_1 (5), so
        // upgradeAirGunAttack with a step of 2 on a new key stores 7.
        return PlayerPrefs.GetInt(GunName, BASE_AIR_GUN_ATTACK_1);
    }


    //########### SELECTED GUN ###########
    public static void setSelectedGun(int gunId)
    {
        PlayerPrefs.SetInt(K_SelectedGun, gunId);
    }

    public static int getSelectedGun()
    {
        // With no stored selection, the air pistol's enum value is returned.
        return PlayerPrefs.GetInt(K_SelectedGun,(int)WEAPONS.AIR_PISTOL);
    }

    public static void ResetGunSelection()
    {
        // Writes the same default that getSelectedGun falls back to.
        PlayerPrefs.SetInt(K_SelectedGun, (int)WEAPONS.AIR_PISTOL);
    }
    //################################
    //########### MINES LEVEL ###########
    public static void setMinesLevel(int pMinesLevel)
    {
        PlayerPrefs.SetInt(K_MinesLevel, pMinesLevel);
    }

    public static void upgradeMinesLevel(int pLevel)
    {
        // The ability-level upgrades (mines, artillery, invisibility, air strike) add the step
        // with no upper limit.
        setMinesLevel(getMinesLevel() + pLevel);
    }

    public static int getMinesLevel()
    {
        return PlayerPrefs.GetInt(K_MinesLevel, BASE_MinesLevel);
    }
    //################################

    //########### ATILLARY LEVEL ###########
    public static void setAtillaryLevel(int pAtillaryLevel)
    {
        PlayerPrefs.SetInt(K_Atillary, pAtillaryLevel);
    }

    public static void upgradeAtillaryLevel(int pLevel)
    {
        setAtillaryLevel(getAtillaryLevel() + pLevel);
    }

    public static int getAtillaryLevel()
    {
        return PlayerPrefs.GetInt(K_Atillary, BASE_AtillaryLevel);
    }
    //################################
    //########### INVISIABILITY LEVEL ###########
    public static void setInvisiabilityLevel(int pInvisiabilityLevel)
    {
        PlayerPrefs.SetInt(K_Invisiability, pInvisiabilityLevel);
    }

    public static void upgradeInvisiabilityLevel(int pLevel)
    {
        setInvisiabilityLevel(getInvisiabilityLevel() + pLevel);
    }

    public static int getInvisiabilityLevel()
    {
        return PlayerPrefs.GetInt(K_Invisiability, BASE_InvisiabilityLevel);
    }
    //################################
    //########### AIR STRIKE LEVEL ###########
    public static void setAirStrikeLevel(int pAirStrikeLevel)
    {
        PlayerPrefs.SetInt(K_AirStrike, pAirStrikeLevel);
    }

    public static void upgradeAirStrikeLevel(int pLevel)
    {
        setAirStrikeLevel(getAirStrikeLevel() + pLevel);
    }

    public static int getAirStrikeLevel()
    {
        return PlayerPrefs.GetInt(K_AirStrike, BASE_AirStrikeLevel);
    }
    //################################
    //########### PLAYER CASH ###########
    public static void setPlayerCash(int pCash)
    {
        PlayerPrefs.SetInt(K_PlayerCash, pCash);
    }

    public static int getPlayerCash()
    {
        return  PlayerPrefs.GetInt(K_PlayerCash, BASE_CASH);
    }

    public static void decrementPlayerCash(int decrementBy)
    {
        // No balance check is made here. Callers must confirm the funds themselves, because the
        // difference is stored even when it is negative.
        setPlayerCash(getPlayerCash() - decrementBy);
    }

    public static void incrementPlayerCash(int incrementBy)
    {
        setPlayerCash(getPlayerCash() + incrementBy);
    }

    //################################
    //########### PLAYER COINS ###########	

    public static void setPlayerCoins(int pCoins)
    {
        PlayerPrefs.SetInt(K_PlayerCoins, pCoins);
    }

    public static int getPlayerCoins()
    {
        // A new player starts with 5 coins, so spending 3 before any coins are saved leaves 2.
        return PlayerPrefs.GetInt(K_PlayerCoins, BASE_COINS);
    }

    public static void decrementPlayerCoins(int decrementBy)
    {
        setPlayerCoins(getPlayerCoins() - decrementBy);
    }

    public static void incrementPlayerCoins(int incrementBy)
    {
        setPlayerCoins(getPlayerCoins()  + incrementBy);
    }

    //################################
    //########### PLAYER PLAYER HEALTH###########
    public static void setPlayerHealth(int pHealth)
    {
        PlayerPrefs.SetInt(K_PlayerHealth, pHealth);
    }

    public static int getPlayeHealth()
    {
        return PlayerPrefs.GetInt(K_PlayerHealth, BASE_HEALTH);
    }

    public static void UpdatePlayerHealth(int pHealth)
    {
        // pHealth is added to the current value, so a negative argument lowers health. No bounds
        // are applied to the result.
        setPlayerHealth(getPlayeHealth() + pHealth);
    }	

    public static void setPlayerPower(int pPower)
    {
        PlayerPrefs.SetInt(K_PlayerPower, pPower);
    }

    public static int getPlayePower()
    {
        return PlayerPrefs.GetInt(K_PlayerPower, BASE_POWER);
    }

    public static void UpdatePlayerPower(int pPower)
    {
        // Power works the same way: the value is added to the stored figure, which defaults to
        // 100.
        setPlayerPower(getPlayePower() + pPower);
    }

    public static bool getGameTutorialShowin()
    {
        return true;
    }

    public static void setGameTutorialShown()
    {
        PlayerPrefs.SetInt(K_GameTutorial, 1);
    }

    public static bool getLevel3TutorialShowin()
    {
        return true;
    }

    public static void setLevel3TutorialShown()
    {
        PlayerPrefs.SetInt(K_Level3Tutorial, 1);
    }

    public static bool getLevel5TutorialShowin()
    {
        return true;
    }

    public static void setLevel5TutorialShown()
    {
        PlayerPrefs.SetInt(K_Level5Tutorial, 1);
    }

    public static bool getStoreTutorialShown()
    {
        return true;
    }

    public static void setStoreTutorialShowin()
    {
        PlayerPrefs.SetInt(K_StoreTutorial, 1);
    }

    public static bool getIsPromoShown()
    {
        // Reads true only after setIsPromoShown. resetIsPromoShown writes 0 again.
        return PlayerPrefs.GetInt(K_Promo, 0) == 1;
    }

    public static void setIsPromoShown()
    {
        PlayerPrefs.SetInt(K_Promo, 1);
    }

    public static void resetIsPromoShown()
    {
        PlayerPrefs.SetInt(K_Promo, 0);
    }

    public static bool getIsPromoShownTwice()
    {
        return PlayerPrefs.GetInt(K_Promo_Twice, 0) == 1;
    }

    public static void setIsPromoShownTwice()
    {
        PlayerPrefs.SetInt(K_Promo_Twice, 1);
    }

    public static bool HasRatedUs {
        get { return PlayerPrefs.GetInt(Has_Rated_Us, 0) == 1; }
        set {  PlayerPrefs.SetInt(Has_Rated_Us, 1); }
    }

    public static bool HasLogIn
    {
        get { return PlayerPrefs.GetInt(Has_LogIn, 0) == 1; }
        set { PlayerPrefs.SetInt(Has_LogIn, 1); }
    }

    public static bool AdsRemoved
    {
        get { return PlayerPrefs.GetInt(ADS_REMOVED, 0) == 1; }
        set { PlayerPrefs.SetInt(ADS_REMOVED, 1); }
    }

    public static bool getSoundStatus()
    {
        // Sound, music and notifications are on by default, and each switch is stored as 1 or 0.
        return PlayerPrefs.GetInt(SOUND, 1) == 1 ? true : false;
    }

    public static void setSoundStatus(bool flag)
    {
        PlayerPrefs.SetInt(SOUND, flag ? 1 : 0);
    }

    public static bool getMusicStatus()
    {
        return PlayerPrefs.GetInt(MUSIC, 1) == 1 ? true : false;
    }

    public static void setMusicStatus(bool flag)
    {
        PlayerPrefs.SetInt(MUSIC, flag ? 1 : 0);
    }
    public static bool getNotificationStatus()
    {
        return PlayerPrefs.GetInt(NOTIFICATION, 1) == 1 ? true : false;
    }

    public static void setNotificationStatus(bool flag)
    {
        PlayerPrefs.SetInt(NOTIFICATION, flag ? 1 : 0);
    }

    public static int GetNotificationCount()
    {
        return PlayerPrefs.GetInt(NOTIFICATION_COUNT, 0);
    }

    public static void SetNotificationCount(int count)
    {
        PlayerPrefs.SetInt(NOTIFICATION_COUNT, count);
    }

    public static bool ShouldShowLeaderboard()
    {
        // The counter is read before it is incremented, so the first call sees 0.
        int val = PlayerPrefs.GetInt(LEADERBOARDCOUNT, 0);
        PlayerPrefs.SetInt(LEADERBOARDCOUNT, val +1);

        // Calls that see 0 to 4 return true. From the sixth call on, the stored count is at least
        // 5 and the method returns false.
        if (val < leaderboardShowCount)
            return true;

        return false;
    }
    //########### KILL SHOTS ###########
    public static void setKillShot(int pKIllShot)
    {
        PlayerPrefs.SetInt(K_KillShots, pKIllShot);
    }

    public static void upgradeKillShots(int pKillshot)
    {
        setKillShot(getKillShots() + pKillshot);
    }

    public static int getKillShots()
    {
        return PlayerPrefs.GetInt(K_KillShots, BASE_KillShot);
    }
    //################################

    public static void setXP(int xp)
    {
        PlayerPrefs.SetInt(K_XP, xp);
    }

    public static int getXP()
    {
        // The value is derived from the escape level through the table and not read from the K_XP
        // key. Escape level 5 returns 560, and level 40 is clamped to index 30 and returns 16080.
        return XP_at_each_Level[Mathf.Min(getEscapeLevel(), XP_at_each_Level.Length - 1)];
    }

    static void setXP_LEVEL(int lvl)
    {
        PlayerPrefs.SetInt(K_XP_LEVEL, lvl);
    }

    public static int getXP_LEVEL()
    {
        // These are placeholder values: the overload below overwrites both ref arguments.
        int xp = 1, xpLim = 1;
        return getXP_LEVEL(ref xp, ref xpLim);
    }

    public static int getXP_LEVEL(ref int xp, ref int xpLim)
    {
         // The incoming xp value is replaced by the player's XP from Constants, and the caller
         // gets that value back through the ref parameter.
         xp = Constants.getPlayerXp();

        // Linear scan for the first threshold above the current XP. For example, with 1000 XP, 560
        // and 980 are not greater but 1760 is, so the method returns level 3 with a limit of 1760.
        for (int i = 0; i < MAX_XP_VALS.Length; i++)
        {
            if (xp < MAX_XP_VALS[i])
            {
                xpLim = MAX_XP_VALS[i];
                return i;
            }
        }

        // Reached only when XP is at least the last table value (2127234). The starting gap is
        // 2127234 - 2062362 = 64872.
        int cur = MAX_XP_VALS[MAX_XP_VALS.Length-1];
        int prev = MAX_XP_VALS[MAX_XP_VALS.Length-2];
        int gap = cur - prev;
        // Each new gap grows by 1152, the same amount by which the table's last two gaps differ
        // (63720 to 64872).
        int increment = 1152;

        // Levels beyond the table are counted from 100.
        int level = 100;

        // With 2150000 XP, one pass sets cur to 2127234 + 64872 + 1152 = 2193258 and the level to
        // 101, and the loop then stops. XP exactly equal to 2127234 skips the loop and returns
        // level 100.
        while (xp > cur)
        {
            prev = cur;
            cur = prev + gap + increment;
            gap = cur - prev;

            level++;
        }

        // The limit returned is the first extended threshold that is not below the player's XP.
        xpLim = cur;
        return level;
    }

    static void setXP_Prev(int lvl)
    {
        PlayerPrefs.SetInt(K_XP_Prev_Max, lvl);
    }
    public static int getXP_Prev()
    {
        // Returns -1 when no value has been stored.
        return PlayerPrefs.GetInt(K_XP_Prev_Max, -1);
    }

    public static void setPromoTimer(System.DateTime t)
    {
        // The time is saved as DateTime.ToString text in the current culture's format, and
        // getPromoTimer parses it back with DateTime.Parse.
        PlayerPrefs.SetString(Promo_Timer_Tag , t.ToString());
    }

    public static void setPromoTimer1(System.DateTime t)
    {
        PlayerPrefs.SetString(Promo_Timer_Tag, t.ToString());
    }

    public static System.DateTime getPromoTimer()
    {
        // An unset timer reads as an empty string and is returned as DateTime.MinValue.
        string t = PlayerPrefs.GetString(Promo_Timer_Tag, string.Empty);

        if (t == string.Empty)
            return System.DateTime.MinValue;

        return System.DateTime.Parse(t);
    }

    const string Promo_Timer_Tag = "promotimertag";

    const string GAME_CLOSE_TIME = "gameclosetime";
    const string Fuel_VALUE_TAG = "adrenalineValue";

    public static void setGameCloseTime()
    {
        // Records the local time, not UTC, as text.
        PlayerPrefs.SetString(GAME_CLOSE_TIME, System.DateTime.Now.ToString());
    }

    public static System.DateTime getGameCloseTime()
    {
        // The overload without a default returns an empty string for a missing key, which is
        // turned into DateTime.MinValue below.
        string t = PlayerPrefs.GetString(GAME_CLOSE_TIME);

        if (t == string.Empty)
            return DateTime.MinValue;

        return System.DateTime.Parse(t);
    }

    public static void setEnergyValue(float value)
    {
        PlayerPrefs.SetFloat(Fuel_VALUE_TAG, value);
    }

    public static float getEnergyValue()
    {
        // The energy value is stored under the "adrenalineValue" key and defaults to 1.
        return PlayerPrefs.GetFloat(Fuel_VALUE_TAG, 1);
    }

    public static void setGenericTimerValue(string id, float value)
    {
        // Each timer id gets its own key, built from the energy key, "Generic" and the id. An
        // unset timer reads 0.
        PlayerPrefs.SetFloat(Fuel_VALUE_TAG + "Generic" + id, value);
    }

    public static float getGenericTimerValue(string id)
    {
        return PlayerPrefs.GetFloat(Fuel_VALUE_TAG + "Generic" + id, 0);
    }

    const string Tag_HasPlayedBossLevelCheck = "Tag_HasPlayedBossLevelCheck";
    public static bool HasPlayedLevelAlready(int lvl)
    {
        // One flag per level number. It reads true only after HasPlayedLevel has been called for
        // that number.
        return PlayerPrefs.GetInt(Tag_HasPlayedBossLevelCheck + lvl, 0) == 1;
    }

    public static void HasPlayedLevel(int lvl)
    {
        PlayerPrefs.SetInt(Tag_HasPlayedBossLevelCheck + lvl, 1);
    }

    const string FIRST_LEVEL_RESULT = "FirstTime";

    public static bool getFirstResultStatus()
    {
        // Defaults to true until setFirstResultStatus(false) stores 0.
        return PlayerPrefs.GetInt(FIRST_LEVEL_RESULT, 1) == 1 ? true : false;
    }
    
    public static void setFirstResultStatus(bool flag)
    {
        PlayerPrefs.SetInt(FIRST_LEVEL_RESULT, flag ? 1 : 0);
    }
}
