/// <summary>
/// Static state of the running wave-shooter level: its data, whether play is over, and the enemy
/// counts the enemies keep up to date.
/// </summary>
public static class LMC
{
	public enum EnemyClass
	{
		POLICE,
		GANGSTER
	}

	public enum EnemyType
	{
		SOLDIER,
		COMMANDO,
		COPCAR,
		COPTER,
		TANK
	}

	public static bool isTestMode = false;
	public static LevelData currentLevelData;
	public static bool gameplayOver = false;
	public static int totalEnemyUnitsInScene = 0;
	public static int g_enemyUnitsRemaining = 0;
	public static int g_enemiesEscaped = 0;
}
