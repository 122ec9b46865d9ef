/*
 * Picks which pre-placed dragon objects to activate from the stored level number. It adds up the
 * dragons' values into cash and XP rewards, and writes the kill target into the scene controller
 * and Constants. DragonDefination groups the interchangeable prefabs of one type with a value and
 * a minimum count.
 */
using UnityEngine;

[System.Serializable]
public class DragonDefination{
	public float value;
	public GameObject[] prefabs;
	public int minSpawn=1;
}


public class DragonsContractController : MonoBehaviour {
	
	
	public DragonDefination[] dragons;


	public int level;
	public int levelWithHomogeniousProb = 70;
	public int maxTypesAtOnce = 8;
	
	public void init(DragonsSceneBehaviour controller){

        level = PreferenceManager.getRandomLevelNumber() - 1;
		SpawnDragons(controller);
		Constants.Selected_Level=-1;
	}
	
	private void SpawnDragons(DragonsSceneBehaviour controller){
		//Index of Dragons that can be spawned
		var maxIndex = level/2;
		// Higher types unlock one per two levels. For example, level 17 allows indices 0 to 8, and
		// the index is further clamped to the last defined type.
		maxIndex = Mathf.Clamp(maxIndex, 0, dragons.Length);
		
		//Number of types of dragons spawned
		var typeCount = level/(levelWithHomogeniousProb/maxTypesAtOnce);
		
		var totalSpawnCount = 0;
		var totalValue = 0;
		
		for(int i=0; i<=typeCount; ++i){
			var index = Random.Range(0, maxIndex+1);
			index = Mathf.Clamp(index, 0, dragons.Length - 1);
			// The integer Random.Range excludes its upper bound, so the last prefab of a type is
			// never activated.
			var spawnCount = Random.Range(dragons[index].minSpawn, dragons[index].prefabs.Length);
			
			print("Spawning "+spawnCount+" of type "+index);
			
			for(var j=0; j<spawnCount; ++j)
			{   
				// A type drawn again finds its dragons already out: each dragon counts once.
				if(dragons[index].prefabs[j].activeSelf)
					continue;
				dragons[index].prefabs[j].SetActive(true);
				totalValue+=(int)dragons[index].value;
				++totalSpawnCount;
			}
		}
		
		print("Total Spawned "+totalSpawnCount);
		
		controller.TotalDragonCount = totalSpawnCount;
		
		Constants.Level_Message = "Kill "+totalSpawnCount+" Dragons.";
		Constants.CashReward = totalValue;
		// XP is 0.5% of the total value, so a total of 4000 gives 20.
		Constants.Level_XP=(int)(totalValue*0.005f);
	}
}
