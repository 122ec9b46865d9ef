using UnityEngine;

// The level's key (EnemySpawnManager.Key) or the one a have_key guard drops (KillBonusManager.key):
// the player's touch adds a key, which DoorUnlocking spends, and removes it.
public class KeyPickup : MonoBehaviour
{
	bool isKeyPicked = false;

	// The player picks the key up by walking into it.
	void OnTriggerEnter(Collider other)
	{
		// Destroy only takes effect at frame end, so this flag stops a second touch in the same
		// frame from counting twice.
		if (other.CompareTag(Constants.TANK3D_TAG_PLAYER) && !isKeyPicked)
		{
			isKeyPicked = true;
			Constants.NoOfKeys++;
			Destroy(this.gameObject);
		}
	}
}
