/*
 * Holds compile-time prices, limits and per-index stat tables for upgrades and weapons. Related
 * arrays line up by index, so a Min table and its Max table read with the same index give a range.
 */
using UnityEngine;

public class STATCONSTANTS
{
	/// <summary>
	/// Four upgrade categories.
	/// </summary>
	public enum TANK_UPGRADES
	{
		TURRET,
		BARREL,
		ARMOR,
		ENGINE
	}
	public const int POWER_REFILL_PRICE = 1;
	public const int HEALTH_REFILL_PRICE = 1;
	
	public const float MAX_POWER = 100.0f;
	public const float MAX_HEALTH = 100.0f;

	public const int PRIMARY_POWER = 33;
	public const int INTERMEDIATE_POWER = 66;
	public const int ADVANCED_POWER= 99;
	
	public const int LV_POWER_PRIMARY = 1;
	public const int LV_POWER_INTERMEDIATE = 6;
	public const int LV_POWER_ADVANCED = 12;
	
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;
	
	
	public const int BONUS_COPTER_MIN = 17;
	public const int BONUS_COPTER_MAX = 20;
	
	public const int BONUS_SOLDIER_MIN = 5;
	public const int BONUS_SOLDIER_MAX = 7;
	
	public const int BONUS_TANK_MIN = 10;
	public const int BONUS_TANK_MAX = 16;
	
	public const int BONUS_COMANDER_MIN = 8;
	public const int BONUS_COMANDER_MAX = 12;
	
	public const int BONUS_LEVEL_COMPLETION = 2;
	public const int BONUS_GOOD_HEALTH = 2;
	public const int BONUS_BOSS_LEVEL = 4;
	
	
	public const int MIN_LIMIT = 500;
	public const int MAX_LIMIT = 700;
	
	public const float DIVIDER = 1000f;
	
	public const int TOTAL_GUNS = 4;
	public const int BASE_GRENADE_GUN_RATE = 10;
	public const int BASE_RELOAD_MULTIPLIER = 100;
	
	/// <summary>
	/// Not readonly, so the array reference itself can be replaced as well as its elements.
	/// </summary>
	public static int[] gunCashGoldPrice = new int[] {0, 270, 983, 1165, 50, 100, 300, 600};
	/// <summary>
	/// Eight entries, index-aligned with gunCashGoldPrice and gunNames.
	/// </summary>
	public static int[] gunPurchasePriceType = new int[] {1, 1, 1, 1,
		1, 1, 1, 1
	};
	

	public static string[] gunNames = new string[]{"", "", "", "", "", "", "", ""};
	
	/// <summary>
	/// Four entries each, in this group of four tables.
	/// </summary>
	public static readonly float[] GunRateUpgrade = {1.0f,1.75f,2.50f,3.25f};
	
	public static readonly float[] GunRateBasePrice = {600,800,1200,1400};
	public static readonly float[] GunRatePriceStep = {310,420,535,680};
	public static readonly int[] GunLevelStep = {1,2,3,4};
	
	public static readonly float[] GunMinReloadTime = {1f,1f,1f,1f};
	public static readonly float[] GunMaxReloadTime = {5f,5f,5f,5.0f};
	/// <summary>
	/// The engine, barrel, armor, damage and reload tables here each hold 25 entries. Any code that
	/// indexes them must stay below 25.
	/// </summary>
	public static readonly float[] GunMaxEngine = {15.0f,20.0f,33.0f,45.0f,
		18f,20.0f,22.0f,40.0f,6f,16f,120f,14f,
		12.0f,14.0f,
		16.0f,26.0f,
		18.0f,20.0f,22.0f,40.0f,6f,16.0f,120.0f,14f,14.0f
	};
	public static readonly float[] GunMinBarrel = {2.45f,1.75f,1.225f,0.56f,
		1.1f,1.1f,1.5f,1.4f,1.2f,1.2f,1.5f,1.2f,
		4.0f,6.0f,
		14.0f,14.0f,
		1.1f,1.1f,1.5f,1.4f,1.2f,1.2f,1.5f,1.2f,1.2f,
	};
	public static readonly float[] GunMaxBarrel = {3.5f,2.8f,2.1f,1.575f,
		1.8f,2f,2.8f,3.5f,4f,4.2f,4.2f,4.5f,
		24f,26.0f,
		30f,32f,
		1.8f,2f,2.8f,3.5f,4f,4.2f,4.2f,4.5f,4.5f
	};
	public static readonly int[] GunMinArmor = {65,143,208,286,
		3,3,15,22,3,3,5,1,
		10,20,70,75,
		3,3,15,22,3,3,5,1,1
	};
	public static readonly int[] GunMaxArmor = {165,234,442,533,
		12,18,30,50,17,19,25,18,
		87,90,90,92,
		12,18,30,50,17,19,25,18,18
	};
	public static readonly float[] GunMinEngine = {6.0f,13.0f,20.0f,28.0f,
		15f,15.0f,30.0f,15.0f,50.0f,50.0f,50.0f,50.0f,
		5.0f,8.0f,
		5.0f,8.0f,
		30f,15f,30.0f,15.0f,50.0f,50.0f,50.0f,50.0f,30.0f
	};
	public static readonly int[] GunMinDamage = {45,117,195,442,
		5,7,10,14,15,22,35,51,
		150,150,
		275,300,
		20,30,30,56,76,110,161,242,60
	};
	/// <summary>
	/// The same 25-entry length, with the last entry standing apart at 60.
	/// </summary>
	public static readonly float[] GunReloadTime = {1f,0.5f,1f,0.5f,
		3.0f,3.0f,2.0f,3.0f,2f,2f,2f,2f,
		1f,0.5f,
		1.0f,0.5f,
		2f,3f,2.0f,2.0f,2f,2f,2f,2f,
		60f
	};
	public static readonly int[] GunMaxDamage = {161,248,622,1288,
		37,62,74,105,360,570,38,620,
		124,151,
		399,711,
		37,62,74,105,360,570,38,620,620
	};
	
	/// <summary>
	/// readonly fixes only the array reference, so these tables' elements can still be written at
	/// runtime. This one starts as ten zeros.
	/// </summary>
	public static readonly int[] gunUpgradeWaitTime = new int[10];
	/// <summary>
	/// Ten entries, index-aligned with gunUpgradeWaitTime.
	/// </summary>
	public static readonly int[] gunUpgradeWaitGems = {0,0,0,0,0,1,2,3,4,8};
}
