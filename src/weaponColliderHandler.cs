using UnityEngine;

public class weaponColliderHandler : MonoBehaviour {
	public GameObject[] weapons;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void enable_weapon_collider(){
		foreach(GameObject gun in weapons){
			gun.GetComponent<Collider>().enabled = true;
		}
	}
	
	void disable_weapon_collider(){
		foreach(GameObject gun in weapons){
			gun.GetComponent<Collider>().enabled = false;
		}
	}
}
