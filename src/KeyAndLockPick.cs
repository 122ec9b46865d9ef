/*
 * While a key is equipped and the player stays inside the trigger, this registers the door with
 * the player's controller and sets the global in-door flag; leaving the trigger clears both.
 */
using UnityEngine;

public class KeyAndLockPick : MonoBehaviour {

	public bool is_PlayerCollide;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnTriggerStay(Collider col)
	{
		// is_PlayerCollide limits registration to once per visit. Exit clears it whether or not a
		// key is equipped.
		if (Constants.KeyEquipped && (!is_PlayerCollide) && col.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
		{
			is_PlayerCollide = true;
			col.gameObject.GetComponent<Controller3DExample>().DoorToUnlock = this.gameObject;
			Constants.InDoorCollider = true;
		}
	}


	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
		{
			is_PlayerCollide = false;
			col.gameObject.GetComponent<Controller3DExample>().DoorToUnlock = null;
			Constants.InDoorCollider = false;
		}
	}

}
