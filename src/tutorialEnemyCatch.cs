/*
 * On level 2 while the fight tutorial is unfinished, enables every collider on this object. The
 * first time the player enters its trigger, it bumps the shared tutorial counter and sets the
 * parent enemy to attacking.
 */
using UnityEngine;

public class tutorialEnemyCatch : MonoBehaviour {

	bool local_Lock = false;

	void Start () {
		if (Constants.Selected_Level == 2 && PreferenceManager.getFighttutorial() != 1)
		{
			Collider[] cols = gameObject.GetComponents<Collider>();
			foreach(Collider col in cols)
			{
				col.enabled = true;
			}
		}
	}
	
	void OnEnable () {
		// Repeating the Start check here re-enables the colliders each time the object is
		// activated again.
		if (Constants.Selected_Level == 2 && PreferenceManager.getFighttutorial() != 1)
		{
			Collider[] cols = gameObject.GetComponents<Collider>();
			foreach(Collider col in cols)
			{
				col.enabled = true;
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{  

		if(other.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			if(Constants.Selected_Level == 2 && PreferenceManager.getFighttutorial() != 1)
			{
				// local_Lock limits each component to one increment of tutorialIncremental,
				// however often the player re-enters.
				if(!local_Lock)
				{
					local_Lock = true;
					Constants.tutorialIncremental++;
					GameObject enemy = gameObject.transform.parent.gameObject;
					enemy.GetComponent<AIController>().isAttacking = true;
				}
			}
		}
	}
}
