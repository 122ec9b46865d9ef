/*
 * Derives a level's enemy mix, per-type health, boss status and cash rewards from the level number
 * using fixed per-type tables. Both constructors run calculateStrategy, shuffleEnemyList and then
 * calculateHealth, in that order. The counts and totalEnemies must exist before the spawn list is
 * sized, and isBossLvl must be set before boss health is computed. Callers then draw type ids one
 * at a time from generateEnemyId.
 */
using UnityEngine;

/// <summary>
/// As level manager.
/// </summary>
public class AsLevelManager {

    //config data
    // all the units of a particular level will be generated
    // out of these units
    private float[] baseHealthArray = { 24, 28, 32, 34, 30, 32, 34 };
    /// <summary>
    /// The tables are indexed by enemy type, and every loop stops at TOTAL_ENEMIES, so only the
    /// first four entries of each are read.
    /// </summary>
    private float[] healthOffsetArray = { 0, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };
    private int[] unitUnlockLevelArray = { 1, 3, 5, 7, 9, 12, 15 };
    private int[] unitStartingCountArray = { 3, 1, 1, 1, 1, 1, 1 };
    private int[] unitIncrementCountArray = { 3, 4, 6, 7, 8, 8, 10 };
    private const int MINIMUM_ENEMIES = 15;
    private const int MAXIMUM_ENEMIES = 150;
    private const int TOTAL_ENEMIES = 4;

    private const float BOSS_BASE_HEALTH = 1500f;
    private const float BOSS_HEALTH_STEP = 450f;

    public const int BOSS_SHOW_LEVEL = 5;

    //dynamic data
    private bool isBossLvl = false;
    private float currentBossHealth;
    private int currentLevel;
    private int totalEnemies;
    private int[] individualEnemyCount = new int[TOTAL_ENEMIES];
    private int[] enemySpawnId;
    private int spawnIdCounter = 0;
    private float[] currentHealthArray;

    public AsLevelManager(int pLevel)
    {
        this.currentLevel = pLevel;
        calculateStrategy();
        shuffleEnemyList();
        calculateHealth();
    }

    public AsLevelManager()
    {
        this.currentLevel = PreferenceManager.getLevelNumber();
        calculateStrategy();
		shuffleEnemyList();
		calculateHealth();
        Debug.Log("Counter : " + spawnIdCounter);
        Debug.Log("spawnid array length : " + enemySpawnId.Length);
        Constants.totalEnemies = totalEnemies;
    }

    public void shuffleEnemyList()
    {
        // Each enemy gets one slot holding its type index, so counts {6,3,2,2} give six 0s, three
        // 1s and two each of 2 and 3 before the array is passed to Methods.Shuffle.
        enemySpawnId = new int[totalEnemies];
        int z = 0;
        for (int i = 0; i < TOTAL_ENEMIES; i++)
        {
            for (int j = 0; j < individualEnemyCount[i]; j++)
            {
                enemySpawnId[z] = i;
                z++;
            }
        }
        Methods.Shuffle(enemySpawnId);
    }

    public int generateEnemyId()
    {
        // Returns -1 once every id has been taken, which is the same point where isLastShark turns
        // true.
        if (spawnIdCounter == (enemySpawnId.Length))
        {
            return -1;
        }
        return enemySpawnId[spawnIdCounter++];
    }

    public bool isLastShark()
    {
        return spawnIdCounter == (enemySpawnId.Length);
    }

    public int getTotalEnemies()
    {
        return totalEnemies;
    }

    public float getEnemyHealth(int id)
    {
        // Level 1 uses a flat 24, where the formula would give 48 for type 0.
        if (currentLevel == 1)
            return 24;
        else
        return currentHealthArray[id];
    }

    public int getEnemyCount(int id)
    {
        int val = individualEnemyCount[id];
        return (val == 0) ? -1 : val;
    }

    private void calculateStrategy()
    {
        for (int i = 0; i < TOTAL_ENEMIES; i++)
        {
            if (isEnemyUnlocked(i))
            {
                // Integer division adds one enemy per unitIncrementCountArray[i] levels, so at
                // level 10 the four types get 6, 3, 2 and 2 enemies, 13 in total.
                individualEnemyCount[i] = unitStartingCountArray[i] +
                    currentLevel / unitIncrementCountArray[i];
                totalEnemies += individualEnemyCount[i];
            }
        }
        if (currentLevel % 5 == 0)
        {
            isBossLvl = true;
        }
    }

    private void calculateHealth()
    {
        currentHealthArray = new float[TOTAL_ENEMIES];
        for (int i = 0; i < currentHealthArray.Length; i++)
        {
            float enemyHealthValue = baseHealthArray[i];
            // The level term uses float division and is negative for types not yet unlocked; at
            // level 10, type 1 gets 2 * (28 + 7/28 + 0.1) = 56.7.
            currentHealthArray[i] = 2 * (enemyHealthValue + ((currentLevel - unitUnlockLevelArray[i]) / enemyHealthValue) + healthOffsetArray[i]);
        }
        if (isBossLvl)
        {
            // Boss levels are every fifth level, and level 10 gives 1500 + (10 / 5) * 450 = 2400.
            currentBossHealth = BOSS_BASE_HEALTH + ((currentLevel / 5) * BOSS_HEALTH_STEP);
        }
    }

    /// <summary>
    /// Determines whether enemy is unlocked in the specified level
    /// </summary>
    /// <returns><c>true</c> if this instance is enemy unlocked the specified enemyId; otherwise, <c>false</c>.</returns>
    /// <param name="enemyId">Enemy identifier.</param>
    private bool isEnemyUnlocked(int enemyId)
    {
        return currentLevel >= unitUnlockLevelArray[enemyId];
    }
    public bool IsBossLevel()
    {
        return isBossLvl;
    }

    public int calculateStagebonus(float healthPercent)
    {
        // The result is 2, 4, 6 or 8: plus 2 at 70 percent health or more, and plus 4 on a boss
        // level.
        int cashReward = 2;
        if (healthPercent >= 70)
            cashReward += 2;

        if (IsBossLevel())
            cashReward += 4;
        return cashReward;
    }
    public int calculateStageCompletionCash()
    {
        // A draw of 630 gives 0.63, which becomes 6 after scaling by 10 and truncating, then 12
        // after doubling; boss levels add the truncated boss health.
        float positiveCashDivider = Methods.getRandomNumber(500, 700)/1000.0F;
        int stagePositiveCash =  (int)(positiveCashDivider * 10) * 2;
        if (IsBossLevel())
            stagePositiveCash += (int)getBossHealth();
        return stagePositiveCash;
    }

    public float getBossHealth()
    {
        return currentBossHealth;
    }
    public int getCurrentLevel()
    {
        return currentLevel;
    }
}
