/*
 * Handles the mode buttons; each stores the chosen mode in the shared Constants. Survival starts
 * gameplay at level 1, while escape and riot first clamp their saved level, then swap the mode
 * screen for their level screen.
 */
using UnityEngine;


public class ModeSelection : MonoBehaviour
{
	public MainMenu menu;

	public AnimateTweenUsingPositionArray LevelScreen;
	public AnimateTweenUsingPositionArray RiotLevelScreen;
	
	public AnimateTweenUsingPositionArray ModeScreen;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    public void OnSurvivalPressed() {
		Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
		Constants.Selected_Level = 1;
		menu.loadGameplayScene();
	}

	public void OnEscapePressed()
	{
        Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
        if(PreferenceManager.getEscapeLevel() > Constants.LEVELS_IN_BUILD) {
            PreferenceManager.setEscapeLevel(Constants.LEVELS_IN_BUILD);

        }
		ModeScreen.MoveToPostion(1, false, 0);
		LevelScreen.MoveToPostion(0, false, 0.5f);
		
		menu.currentView=MainMenu.View.LEVELS;

	}

	public void OnRiotPressed()
	{
		// Capping at 31 matches the divisor ModeIni uses, so the riot bar never exceeds full
		// width.
		if(PreferenceManager.getRiotLevel()>31){
			PreferenceManager.setRiotLevel(31);
		}
		Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;

		ModeScreen.MoveToPostion(1, false, 0);
		RiotLevelScreen.MoveToPostion(0, false, 0.5f);

		menu.currentView=MainMenu.View.LEVELS;

	}
}
