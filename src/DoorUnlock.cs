using UnityEngine;
using System.Collections;

public class DoorUnlock : MonoBehaviour {

	public int[] levels;

	IEnumerator Start () {
		// Level checks run one second after start.
		yield return new WaitForSeconds(1.0f);
		for (int i = 0; i < levels.Length; i++) {
			// A matching entry freezes the body; the triggers are disabled only when no entry
			// matches the selected level. An empty array changes nothing.
			if(Constants.Selected_Level == levels[i]){
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}
			else if(System.Array.IndexOf(levels, Constants.Selected_Level) < 0){
				BoxCollider[] collide = GetComponents<BoxCollider>();
				foreach (BoxCollider bx in collide) {
					if(bx.isTrigger == true)
						bx.enabled = false;
				}
			}
		}
	}
}
