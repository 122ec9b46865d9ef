using UnityEngine;
using System.Collections;

public class DoorUnlock : MonoBehaviour {

	public int[] levels;

	IEnumerator Start () {
		// Level checks run one second after start.
		yield return new WaitForSeconds(1.0f);
		for (int i = 0; i < levels.Length; i++) {
			// Each entry is tested separately. With levels {1,2} and level 1 selected, the body
			// freezes and the triggers are still disabled because of entry 2. An empty array
			// changes nothing.
			if(Constants.Selected_Level == levels[i]){
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}
			else{
				BoxCollider[] collide = GetComponents<BoxCollider>();
				foreach (BoxCollider bx in collide) {
					if(bx.isTrigger == true)
						bx.enabled = false;
				}
			}
		}
	}
}
