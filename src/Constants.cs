/*
 * Holds the game's shared state as static fields: counters, flags, tag and scene-name strings, and
 * tuning constants, all read and written from anywhere without an instance. Kill counters feed
 * getLevelKP and getLevelCash, and reset() clears those counters along with the round's cash,
 * bonuses and game-over flag before a new round. Helper methods find scene objects by tag (store,
 * HUD, sound container), look up cached weapon data by id, animate a TextMesh number over several
 * frames through a coroutine, and word-wrap a string. Unity keeps static fields across scene
 * loads, so every value here persists until some code assigns it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Constants
{
    public static bool StoreFromMenu;
    public static bool LevelSwitchFromMenu;
    public static int LV_AIRSTRIKE_1 = 1;
    public static int LV_AIRSTRIKE_2 = 6;
    public static int LV_AIRSTRIKE_3 = 12;
    public static int CurrentGun = 3;
    public static int totalSpawn = 0;
    public static int StarsEarned = 0;

    public static string GunAttack1 = "AirGunAttack1";
    public static string GunAttack2 = "AirGunAttack2";
    public static string GunAttack3 = "AirGunAttack3";
    public static string GunAttack4 = "AirGunAttack4";

    /// <summary>
    /// Static fields initialize in textual order, so GunAttack1 must stay declared above this line;
    /// if it were moved below, it would still be null when this runs and this field would start as
    /// null.
    /// </summary>
    public static string currentSelectedGunAttack = GunAttack1;

    public static string GunRate1 = "AirGunRate1";
    public static string GunRate2 = "AirGunRate2";
    public static string GunRate3 = "AirGunRate3";
    public static string GunRate4 = "AirGunRate4";

    /// <summary>
    /// The same ordering rule applies here: GunRate1 is initialized first, so this field starts as
    /// "AirGunRate1".
    /// </summary>
    public static string currentSelectedGunRate = GunRate1;

    public static string TutorialStatement = string.Empty;

    public static int tutorial_state = 0;
    public static bool IsFirstTime = true;

    public static bool CashSelected = false;

    //			*--------------------------------------*
    //			*				BOOLEANS					*
    //			*--------------------------------------*
    public static bool isGotHit = false;
    public static bool isAmazonBuild = false;
    public static bool BeginPressed = false;
    public static bool ZoomPressed;
    public static bool ZoomControllerPressed;

    public static bool PlayerHasFired = false;
    public static bool isFirstFire = true;
    public static bool FlyingDragonAttackStart = false;
    public static bool FireDragonAttackStart = false;
    public static bool isDeadByBite = false;
    //			*--------------------------------------*
    //			*				INTEGER						*
    //			*--------------------------------------*
    public static int KIll_count_dragons = 0;
    public static int Total_Dragons = 0;

    public static int superMoveEnemyCount = 0;

    public static int kill_count_soldier = 0;
    public static int kill_count_rocket = 0;
    public static int kill_count_tank = 0;
    public static int kill_count_copter = 0;
    public static int kill_count_copCar = 0;

    public static int kill_count_classic1 = 0;
    public static int kill_count_classic2 = 0;
    public static int kill_count_planeMg = 0;
    public static int kill_count_planeRocket = 0;

    public static int kill_count_drone = 0;
    public static int kill_count_bomberMirage = 0;

    public static int Bullet_Fired = 0;
    public static int CashReward = 0;

    public static int NoOfKeys = 0;
    public static int NoOfTimeBombs = 0;
    public static int NoOfGasCylinders = 0;

    public static int HeadShots = 0;
    public static int WingShots = 0;

    //			*--------------------------------------*
    //			*				STRINGS						*
    //			*--------------------------------------*
    public static string Level_Message = "Dummy Message";

    //			*--------------------------------------*
    //			*				OTHERS						*
    //			*--------------------------------------*
    public static int Level_XP = 0;
    public static int Selected_Level = 5;
    public static int Special_Selected_Level = 0;

    /// <summary>
    /// Scene identifiers; Current_Scene further down holds one of them and starts at SPLASH.
    /// </summary>
    public enum Android_Scene
    {
        SPLASH,
        MENU,
        LOADING,
        STORE,
        GAMEPLAY,
        LEVELFAILCOMPLETE,
    }

    public static bool CurrentLevelRequiresSniper = true;

    public static bool FromNextOrMenu = false;

    public static bool GuardKeyLevel = false;

    public static bool KeyEquipped = false;
    public static bool shouldRotateCamera = false;

    public static int RATEUS_COUNTER = 0;
    public static int SHOW_RATEUS_VALUE = 3;

    public static float TIME_PER_KILL = 20.0f;


    public static bool isComingFromTutorial = false;
    public static bool isBackButtonDisabled = false;
    public static bool isComingFromGameplay = false;
    public static string GangName = string.Empty;
    /// <summary>
    /// These are cached copies of server data. GetWeaponInfo reads the weapon list and treats null
    /// as nothing loaded, so it returns null for every id.
    /// </summary>
    public static gangBO CachedServerData_GangBO = null;
    public static List<WeaponInfo> CachedServerData_Weapons = null;
    public static int CURRENT_EPISODE = 1;
    public static bool ShouldShowLevelUp = false;
    public static bool IsBackAllowed = false;
    public static WeaponInfo discountedWeaponInfo = null;

    public static bool shouldShowUpgradeSuggestion = false;
    public static int UpgradeSuggestionType = 0;
    public static bool hasPlayedWithPromo = false;
    public static bool retryWithPromoTank = false;

    public static int enemieskilledinSession = 0;

    public static bool PlayerWasHeavilyDamaged = false;
    public static int EnemiesThatTookMoreThanTwoHits = 0;

    public static float DailyTimer = -2f;
    public static float WeeklyTimer = -2f;
    public static float MonthlyTimer = -2f;

    public static bool ColorChangedVariable = true;

    public static bool family_die = false;
    public static bool is_attacking = false;
    public static bool is_extinguisher_locked = false;

    public static int randum_number_sword = 0;
    public static bool gotGift = false;
    public static bool enemySound = false;

    public static int KeyTutorialLevel = 4;
    public static int fightTutorialLevel = 2;
    public static int superMoveTutorial = 5;

    /// <summary>
    /// This field uses the CAMERA_ANGLE enum declared lower in the class and starts at DEFAULT, the
    /// enum's first member.
    /// </summary>
    public static Constants.CAMERA_ANGLE SelectedCamAngle = Constants.CAMERA_ANGLE.DEFAULT;

    public static int fireExtinguisherTutorial = 0;

    public static bool is_Dev_mode = true;

    public static bool isFire = false;

    public static string INAPP_CURRENCY = "USD";

    public static bool initalReached = false;

    public static bool is_inCart = false;

    public static bool DoorOpened = false;
    public static bool CardEquiped = false;
    public static bool PushButtonPressed = false;
    public static bool PullButtonPressed = false;

    public static bool isBlackScreenTutorial1 = false;

    public static int critical_shot_count = 0;
    public static bool isBGPlay = false;
    public static bool isContinuePressed = false;

    public static int finalroom = 0;

    public static string Password = "1234";

    public static bool IsSpecialHunt = false;

    public static bool AttackEnabled = true;
    public static bool firsttimedoorunlocked = false;

    public static bool isGernadeLevel = false;
    public static bool TimeBombUsed = false;
    public static bool isGasCylinderLevel = false;
    public static bool CinematicHasPlayed = false;
    public static bool OnNextPressed = false;

    public static int level = 0;

    public static int tutorialIncremental = 0;
    public static bool isFirstGameLaunch = true;
    public static bool IsFromCinematics = false;
    public static bool IsGamePause = false;
    public static bool StandingOnTiles = false;
    public static bool is_in_snow = false;

    public static int GAME_MODE_ID = 0;
    public static bool isKeyEquipped = false;
    public static bool keyTutorialLock = false;
    public static bool isAttackStart = false;

    public static bool is_in_collider = false;

    public static int FileCutRemains = 3;

    public static string IAPEventFlowString = string.Empty;

    public static string TANK3D_TAG_FAMILY = "Family";

    public static string TANK3D_TAG_PLAYER = "Fireman";
    public static string TAG_PLAYER_POSITION = "PlayerPosition";
    //	*---------------------------------*
    //	* 		ENEMY TEXT/PREFAB NAMES		*
    //	*---------------------------------*
    public static string TANK3D_TAG_ENEMY = "EnemyTank";

    public static string Kill_BONUS_MANAGER = "KillBonusManager";
    public static string TANK3D_TAG_AIRATTACK = "AirAttack";

    public static string TANK3D_TAG_SAM = "Submarine";

    public static string TANK3D_TAG_ENEMY_WEAPON = "EnemyWeapon";
    public static string TANK3D_TAG_ESCAPE_CHECKPOINT = "EscapeCheckPoint";
    public static string Door = "Door";
    public static bool InDoorCollider = false;
    public static string HammerDoor = "HammerDoor";
    public static string GlassDoor = "GlassDoor";

    public static string TANK3D_TAG_HAMMER = "Hammer";
    public static string TANK3D_TAG_HAMMER_Prop = "HammerProp";
    public static string TANK3D_Fire_Extingusher = "FireExtingusher";
    public static string TANK3D_magicMove = "MagicMove";
    public static string TANK3D_Water_Hose = "WaterHose";
    public static string TANK3D_CandyStick = "CandyStick";
    public static string TANK3D_TAG_Wrench = "Wrench";
    public static string TANK3D_TAG_Wrench_Prop = "WrenchProp";
    public static string TANK3D_TAG_File_Prop = "FileProp";
    public static string TANK3D_TAG_Bat_Prop = "Bat";
    public static string TANK3D_TAG_File = "File";
    public static string TANK3D_TAG_ROD = "Rod";
    public static string TANK3D_TAG_TEMP = "Temp_test";

    public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();

    /// <summary>
    /// Maps SelectedGameMode to a label with a trailing colon. ESCAPE gives "Escape:" and RIOT
    /// gives "Riot:". Every other mode, SURVIVAL and CHASECAST included, falls through to
    /// "Survival:".
    /// </summary>
    public static string Return_Game_Mode()
    {
        if (SelectedGameMode == Constants.GAME_MODE.ESCAPE)
        {
            return "Escape:";
        }
        else
        {
            return (SelectedGameMode == Constants.GAME_MODE.RIOT) ? "Riot:" : "Survival:";
        }
    }

    /// <summary>
    /// The result is the direction from startVect toward destVect. Swapping the arguments turns it
    /// by π: dest (0,0) from start (1,1) gives -3π/4 instead of π/4.
    /// </summary>
    public static float getAngle(Vector2 destVect, Vector2 startVect)
    {
        // Atan2 gets (dy, dx) and returns radians from the +x axis, in -π..π. Example: dest
        // (1,1) from start (0,0) gives π/4 ≈ 0.785.
        float delX = destVect.x - startVect.x;
        float delY = destVect.y - startVect.y;
        return Mathf.Atan2(delY, delX);
    }

    public enum Medals
    {
        BRONZE,
        SILVER,
        GOLD
    }

    /// <summary>
    /// CHASECAST has no label of its own in Return_Game_Mode and reads as "Survival:".
    /// </summary>
    public enum GAME_MODE
    {
        ESCAPE,
        RIOT,
        SURVIVAL,
        CHASECAST
    }

    /// <summary>
    /// Return_Game_Mode reads this field; a fresh run starts in ESCAPE mode.
    /// </summary>
    public static GAME_MODE SelectedGameMode = GAME_MODE.ESCAPE;
    public static Android_Scene Current_Scene = Android_Scene.SPLASH;

    /// <summary>
    /// Clears the soldier, rocket, copter, cop car and tank counters that getLevelKP and getLevelCash
    /// add up. The other kill counters keep their values.
    /// </summary>
    public static void reset()
    {
        isGameOver = false;
        kill_count_soldier = kill_count_rocket = kill_count_copter = kill_count_copCar = kill_count_tank = 0;
        // The escaped-enemy count, the scene unit total and the gameplay-over flag on LMC are also
        // cleared here, so a new round does not inherit the previous round's values.
        LMC.g_enemiesEscaped = 0;

        LMC.totalEnemyUnitsInScene = 0;
        LMC.gameplayOver = false;
        killBonus = 0;
        // In this chained assignment currentCoin is set to 0 first, and that value is then
        // assigned to currentCash.
        currentCash = currentCoin = 0;
        stageBonus = 0;
    }

    public static int totalEnemies = 0;

    /// <summary>
    /// Kill points are a weighted sum: soldier 1, rocket 2, cop car 4, copter 10 and tank SG_5
    /// (20). For example, 3 soldiers, 2 copters and 1 tank give 3 + 20 + 20 = 43. Other kill
    /// counters, such as drones or planes, add nothing here.
    /// </summary>
    public static int getLevelKP()
    {
        return kill_count_soldier * 1 +
            kill_count_rocket * 2 +
            kill_count_copCar * 4 +
            kill_count_copter * 10 +
            kill_count_tank * Constants.SG_5;
    }

    /// <summary>
    /// Cash uses its own weights: soldier 10, rocket 15, cop car 65, copter 125 and tank 365. The
    /// same 3 soldiers, 2 copters and 1 tank give 30 + 250 + 365 = 645.
    /// </summary>
    public static int getLevelCash()
    {
        return kill_count_soldier * 10 +
            kill_count_rocket * 15 +
            kill_count_copCar * 65 +
            kill_count_copter * 125 +
            kill_count_tank * 365;
    }

    /// <summary>
    /// This is the round state that reset() clears. It is declared below reset, which is valid for
    /// static fields.
    /// </summary>
    public static bool isGameOver = false;
    public static int currentCash = 0;
    public static int currentCoin = 0;
    public static int stageBonus = 0;
    public static int killBonus = 0;

    public static bool WeaponEquippedLevel = false;
    public static bool CCTVFirstLevel = false;
    public static bool FirstLaserLevel = false;

    public static int lastSurvKilled;
    public static int cashcollected;
    public static bool ComputerRoomReached;
    public static bool ComputerRoomLevel;
    public static float AIRSTRIKE_DAMAGE;
    public static float MINE_DAMAGE;

    /// <summary>
    /// Backing fields checked by getStore and getHud; while one is null, the matching method
    /// searches the scene by tag instead.
    /// </summary>
    private static NewStoreScript store;
    private static HudScript hud;

    public const string Enemy_Fire = "HurdleFire";

    /// <summary>
    /// These tag strings are passed to FindGameObjectWithTag. T_STORE and T_HUD must match tags set
    /// on scene objects, or getStore and getHud cannot find their components.
    /// </summary>
    public const string T_PLAYER = "Player";
    public const string T_ENEMY = "enemy";
    public const string T_ENEMY_DEAD = "dead";
    public const string T_SPAWNMANAGER = "SpawnManager";
    public const string T_STORE = "Store";
    public const string T_HUD = "Hud";

    public const string N_A_EXPLOSION = "A_Explosion";
    public const string N_MINE = "Mine";

    public const int AIR_STRIKE_BASE_DAMAGE = 30;
    public const int SPECIAL_POWER_DAMAGE_UPGRADE = 5;

    public const float CASH_REWARD_TO_XP = 0.005f;

    public const string Sound_AutoReload = "AutoReload";
    public const string Sound_AutoShot = "AutoShot";
    public const string Sound_DragonAlerted = "DragonAlerted";
    public const string Sound_DragonClaw = "DragonClaw";
    public const string Sound_DragonDie = "DragonDie";
    public const string Sound_DragonFire = "DragonFire";
    public const string Sound_DragonIdle = "DragonIdle";
    public const string Sound_DragonScream = "DragonScream";
    public const string Sound_DragonScreamFlying = "DragonScreamFlying";
    public const string Sound_SniperReload = "SniperReload";
    public const string Sound_SniperShot = "SniperShot";
    public const string Sound_GameplayBG = "GameplayBG";
    public const string Sound_GameplayBGDragon = "GameplayBGDragon";
    public const string Sound_Gun = "Gun";

    public const int DIRECTION_FRONT = 0;
    public const int DIRECTION_BACK = 1;
    public const int DIRECTION_LEFT = 2;
    public const int DIRECTION_RIGHT = 3;

    public const int LEVELS_IN_BUILD = 31;
    public const int LEVELS_IN_HardMode = 8;

    public const int TOTAL_LEVEL_POSITIONS = 8;
    public const int TOTAL_GUNS = 24;

    public enum Bullet_Pattern
    { STRAIGHT, FOLLOW };

    public const int NOT_FOUND = 404;


    public static bool isTutorialSpawningPaused;
    public const string N_EXITTRIGGER = "ExitTrigger";

    /// <summary>
    /// SG_5 is the per-tank weight in getLevelKP; changing it changes kill points for every tank
    /// killed.
    /// </summary>
    public const int SG_1 = 8;
    public const int SG_2 = 9;
    public const int SG_3 = 10;
    public const int SG_4 = 11;
    public const int SG_5 = 20;
    public const int SG_6 = 21;
    public const int SG_7 = 22;
    public const int SG_8 = 23;

    public const int WEAPON_PURCHASE_CURRENCY_CASH = 1;
    public const int WEAPON_PURCHASE_CURRENCY_GOLD = 2;
    public const int ExpTriggerLevelForPromo = 2130;

    public const int ENERGY_REFILL_COST = 10;
    public const int HEALTH_REFILL_COST = 10;

    public static class StoreItem
    {
        public const int Item1 = 1;
        public const int Item2 = 2;
        public const int Item3 = 3;
        public const int Item4 = 4;
        public const int Item5 = 5;
        public const int Item6 = 6;
        public const int Item7 = 7;
        public const int Item8 = 8;
    }

    public static int levelKillPoints = 0;
    public const string PACKAGE_NAME = "com.example.santa.christmas.canyouescape";
    public const string APP_RATING_LINK_URL = "market://details?id=" + PACKAGE_NAME;

    public static class WeaponDamage
    {
        public const float DEFAULT = 5;
    }

    /// <summary>
    /// LevelNames.GamePlayScene and SceneName.Gameplay hold the same scene name, so both must be
    /// changed together or they will name different scenes.
    /// </summary>
    public static class LevelNames
    {
        public const string GamePlayScene = "Santa Escape";
    }

    public static class SceneName
    {
        public const string Gameplay = "Santa Escape";

        public const string Loading = "LoadingScene";

        public const string Menu = "Menu";

        public const string ServerHandShake = "ServerLogin";

        public const string CineMatics = "cinematics2";
    }

    public static class TAGS
    {
        public const string T_CAMERA_HOLDER = "cameraholder";
    }

    public enum CAMERA_ANGLE
    {
        DEFAULT,
        FORWARD,
        BACKWARD,
        LEFT_RIGHT,
        RIGHT_LEFT
    }

    public static bool DoorCollider = false;

    public static bool shouldShowPromoWeapon
    {
        set { }
        get { return false; }
    }

    /// <summary>
    /// Returns the stored reference when it is set. Otherwise it finds the object tagged T_STORE
    /// and returns that object's NewStoreScript. If no object carries the tag,
    /// FindGameObjectWithTag returns null and the GetComponent call throws.
    /// </summary>
    public static NewStoreScript getStore()
    {
        if (store == null)
        {
            return GameObject.FindGameObjectWithTag(T_STORE).GetComponent<NewStoreScript>();
        }
        return store;
    }

    /// <summary>
    /// Uses the same lookup as getStore, with T_HUD and HudScript in place of the store tag and
    /// type.
    /// </summary>
    public static HudScript getHud()
    {
        if (hud == null)
        {
            return GameObject.FindGameObjectWithTag(T_HUD).GetComponent<HudScript>();
        }
        return hud;
    }

    /// <summary>
    /// Finds the object tagged SoundContainer, then its child named id, and returns that child's
    /// AudioSource. The id must match a child's name exactly, because a missing child yields null
    /// and the chained GetComponent call fails.
    /// </summary>
    public static AudioSource getAudioFromContainer(string id)
    {
        return GameObject.FindGameObjectWithTag("SoundContainer").transform.FindChild(id).GetComponent<AudioSource>();
    }

    /// <summary>
    /// Runs the counter coroutine on the given MonoBehaviour. The animation therefore stops early
    /// if that behaviour's GameObject is deactivated or destroyed.
    /// </summary>
    public static void AnimateText(MonoBehaviour mono, TextMesh txt, float from, float to, float time)
    {
        mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
    }

    private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
    {
        // Speed is in units per second: from 0 to 100 over 2 seconds gives 50, so a 0.02 s frame
        // adds 1. A negative speed counts down. When from equals to, speed is zero and the else
        // loop's condition is false at once, so only the final write runs.
        float speed = (to - from) / time;
        if (speed > 0f)
        {
            while (from < to)
            {
                from += speed * Time.deltaTime;
                yield return null;
                // The text is written after the yield, so each displayed value appears one frame
                // after its step. The int cast truncates toward zero, so 99.7 shows as 99.
                txt.text = ((int)from).ToString();
            }
        }
        else
        {
            while (from > to)
            {
                from += speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }
        // The loop can step past to, so this final write makes the display end exactly on the
        // target.
        txt.text = ((int)to).ToString();
    }

    /// <summary>
    /// Searches the cached list in order and returns the first entry whose id matches. It returns
    /// null when the list is null or when no entry has that id.
    /// </summary>
    public static WeaponInfo GetWeaponInfo(int id)
    {
        if (CachedServerData_Weapons == null)
        {
            return null;
        }
        for (int i = 0; i < CachedServerData_Weapons.Count; i++)
        {
            if (CachedServerData_Weapons[i].id == id)
            {
                return CachedServerData_Weapons[i];
            }
        }
        return null;
    }

    /// <summary>
    /// XP is read through PreferenceManager on every call; nothing is stored in this class.
    /// </summary>
    public static int getPlayerXp()
    {
        return PreferenceManager.getXP();
    }

    /// <summary>
    /// Greedy word wrap. Each word is appended after a space while the line stays within
    /// lineLength; otherwise the current line is closed with a newline and the word starts the next
    /// line. Splitting on single spaces means double spaces produce empty words that still add a
    /// space.
    /// </summary>
    public static string ResolveTextSize(string input, int lineLength)
    {
        string[] words = input.Split(' ');
        string result = string.Empty;
        string line = string.Empty;
        foreach (string word in words)
        {
            // The first candidate is " " + word, so the first line carries a leading space that
            // counts toward lineLength. Later lines start with the bare word.
            string candidate = line + " " + word;
            if (candidate.Length > lineLength)
            {
                // Example with "ab cd ef" and lineLength 5: " ab" (3) fits, but " ab cd" (6) does
                // not, so result becomes " ab" plus a newline and line becomes "cd". Then "cd ef"
                // (5) fits.
                result = result + line + "\n";
                line = word;
            }
            else
            {
                line = candidate;
            }
        }
        result += line;
        // Drops the first character, the leading space, so the example returns "ab", a newline,
        // then "cd ef". If the first word alone exceeds lineLength, the first character is instead
        // the newline written for the empty first line. Empty input with lineLength 1 or more
        // returns an empty string.
        return result.Substring(1, result.Length - 1);
    }
}
