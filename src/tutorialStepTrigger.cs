using UnityEngine;

// Placed by the level scene at a tutorial step's spot (level 1's moves, level 4's door and key,
// level 2's checkpoint): the player's entry on its level raises Constants.tutorialIncremental,
// which tutorialScripts waits on, to its step.
public class tutorialStepTrigger : MonoBehaviour {

	public int level;
	public int step;

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			// Each step follows the one before, so a spot reached early, or again, counts nothing.
			if(Constants.Selected_Level == level && Constants.tutorialIncremental == step - 1)
			{
				Constants.tutorialIncremental = step;
			}
		}
	}
}
