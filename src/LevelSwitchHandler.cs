/*
 * Places the player at a start marker chosen by mission type and a stored position index, starts
 * movement from it, finishes a level and restores control on continue. OnEnable subscribes
 * onContinuePressed to the static LevelCompleteFailScript.OnContinuePressed event, and OnDisable
 * removes it. In test mode OnEnable first copies lvlData into LMC.currentLevelData.
 * setStartingPosition must run before startMovement or onContinuePressed, because only it assigns
 * currentStartPos.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour
{
    public PlayerScript player;

    public HudScript hud;

    public Transform[] SADstartingPos;
    public Transform[] PABstartingPos;
    public EnemySpawnManager levelSpawnManager;
    public LevelData lvlData;
    private int posNumber;
    private Transform currentStartPos;
    void OnEnable()
    {
        if (LMC.isTestMode)
        {
            LMC.currentLevelData = lvlData;
        }
       LevelCompleteFailScript.OnContinuePressed += onContinuePressed; 

    }
    void OnDisable()
    {
        LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
    }
	// Use this for initialization
    void Start()
    {
    }


    public void setStartingPosition()
    {
       
        // The mission type comes from LMC.currentLevelData, but the position index comes from
        // lvlData; in test mode they are the same object. Any other mission type leaves the player
        // and currentStartPos unchanged.
        switch (LMC.currentLevelData.missionType)
        {

            case LevelData.MissionType.StandAndDeliver:
                posNumber = lvlData.SADLevelPosition;
               currentStartPos =  SADstartingPos[posNumber];
               player.transform.position = currentStartPos.transform.position;
               player.transform.eulerAngles = currentStartPos.transform.eulerAngles;

                break;

            case LevelData.MissionType.PointAtoB:
                posNumber = lvlData.PABLevelPosition;
                currentStartPos = PABstartingPos[posNumber];
                player.transform.position = currentStartPos.transform.position;
                player.transform.eulerAngles = currentStartPos.transform.eulerAngles;

                break;
        }

        
    }
    public void startMovement()
    {
        player.directStart(currentStartPos.transform.position);
    }

	// Update is called once per frame
	void Update ()
    {
	}

    public void OnLevelComplete()
    {
        player.hideGuns();
        // Stores Constants.Selected_Level as the saved level number, then disables player control
        // before the HUD shows completion.
        PreferenceManager.setLevelNumber(Constants.Selected_Level);
     
        player.controlScript.enabled = false;

        hud.lvlComplete(false);
    }
    public void onContinuePressed()
    {
        // Hides the start marker and re-enables control after Constants.reset.
        Constants.reset();
        currentStartPos.gameObject.SetActive(false);
        
        player.controlScript.enabled = true;
    }

  
}
