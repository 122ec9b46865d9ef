/*
 * On start, creates an AsLevelManager with 50 and reads its getTotalEnemies count.
 */
using UnityEngine;

public class TempScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AsLevelManager asLevelMan = new AsLevelManager (50);
		for (int i = 1; i < asLevelMan.getTotalEnemies(); i++) {
		}
	}
	
}
