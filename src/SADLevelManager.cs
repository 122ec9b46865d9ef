/*
 * Turns a LevelData asset's per-type enemy counts into a shuffled list of type ids and hands them
 * out through one shared counter. generateSADEnemyId returns 404 once the list is used up.
 * generatePABEnemyId instead wraps back to the start and repeats the same order.
 */
using UnityEngine;

/// <summary>
/// SAD level manager.
/// </summary>
public class SADLevelManager 
{
	private int currentLevel;
    private int totalEnemies;
	
	private int[] individualEnemyCount;
	
    private int[] enemySpawnId;
    private int spawnIdCounter = 0;
	
	private int TOTAL_ENEMIES_TYPE;
    private LevelData levelData;
	
	public SADLevelManager(LevelData pData)
	{
        this.levelData = pData;
        // The count array is shared with the asset, not copied.
        this.individualEnemyCount = levelData.enemyCount;
        this.totalEnemies = Methods.calculateSum(individualEnemyCount);
        this.TOTAL_ENEMIES_TYPE = levelData.enemyCount.Length;
        shuffleEnemyList();
	}

	public void shuffleEnemyList()
	{
		// For example, counts {2,1} give [0,0,1] before Methods.Shuffle is called.
		enemySpawnId = new int[totalEnemies];
		int z = 0;
        for (int i = 0; i < TOTAL_ENEMIES_TYPE; i++)
		{
			for(int j = 0; j < individualEnemyCount[i]; j++)
			{
				enemySpawnId[z] = i;
				z++;
			}
		}
		Methods.Shuffle(enemySpawnId);	
	}

    public int generateSADEnemyId()
    {
        if (spawnIdCounter == (enemySpawnId.Length))
        {
            return 404;
        }
        return enemySpawnId[spawnIdCounter++];
    }

    public int generatePABEnemyId()
    {
        if (spawnIdCounter == (enemySpawnId.Length))
        {
            spawnIdCounter = 0;
        }
        return enemySpawnId[spawnIdCounter++];
    }
	public int getTotalEnemies()
	{
		return totalEnemies;
	}
    public int getCurrentLevel()
    {
        return currentLevel;
    }
    public EnemyDO getEnemyData(int id)
    {
        return levelData.enemyData[id];
    }	
}
