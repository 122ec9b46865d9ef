/*
 * Slides the unlock dialog to local x -1000 over a quarter second.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour
{
	public GameObject unlockDialog;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void onContinuedPressed()
	{
		LeanTween.moveLocalX(unlockDialog, -1000f, 0.25f);
	}
}
