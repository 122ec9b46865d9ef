/*
 * Builds a level at scene start from a LevelSpawnDef asset loaded from Resources. Start resets the
 * per-level flags in Constants and launches one coroutine chosen by game mode. Each coroutine
 * loads def, sets the camera angle and mission text, and calls SetPositions to move pooled scene
 * objects onto the asset's positions. It then waits one fixed update before enabling the player's
 * NavMeshAgent. Escape and riot levels spawn all their enemies once, and EnableEnemies switches
 * their AI on. Survival spawns enemies every two seconds after EnableEnemies sets
 * survival_mode_started, until the player's health reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour {
    /// <summary>
    /// Pooled hint markers. In SetPositions, entry i takes the transform, desc and ShoutIconHint of
    /// def.PopUpDes[i].
    /// </summary>
    public HintDesc[] PopUpDes;
    /// <summary>
    /// Every enemy this component instantiates is kept here so EnableEnemies can switch their AI on
    /// together.
    /// </summary>
    private List<GameObject> enemyObjects = new List<GameObject>();

	public GameObject[] enemyPrefabs;
	public GameObject[] enemyPrefabs_RiotMode;
	
	
	/// <summary>
	/// Bound that SurvivalSpawning applies both to the total spawned and to spawned minus killed.
	/// </summary>
	public int maxspawned = 15;
	/// <summary>
	/// False until EnableEnemies runs. While it is false, SurvivalSpawning keeps looping and
	/// waiting but spawns nothing.
	/// </summary>
	public bool survival_mode_started;
	public string missionstring;
	public HudScript HUDscript;

	/// <summary>
	/// The level asset loaded by the start coroutine. SetPositions, spawnEnemies and
	/// SurvivalSpawning all read it, so they can only do their work after it is assigned.
	/// </summary>
	public LevelSpawnDef def;
	public GameObject wife;
    public GameObject GirlFriend;
	public GameObject escapeCheckPoint;
	public GameObject safeArea;
	public GameObject guidingArrow;
    public GameObject inital_checkPoint;

	public GameObject LockedDoor;
	public GameObject BlockedDoor;
	public GameObject Grenade;
	public GameObject Key;
    public GameObject GasCylinder;
    public GameObject[] CCTvCamera;
    public GameObject ComputerRoom;
    public GameObject WeaponBat;
    public GameObject[] LaserFence;
    public GameObject LaserCARD;

    public bool isDevMode = false;
    public int selectedLevel = 1;

    /// <summary>
    /// Scene pools of hint objects. For each entry i of the matching def array, SetPositions
    /// activates and moves entry i of the pool, so each pool needs at least as many entries as any
    /// level's array. Pool entries past that count are not touched.
    /// </summary>
    public GameObject[] HintLockedDoors;
    public GameObject[] HintKeys;
    public GameObject[] HintTimeBombs;
    public GameObject[] HintGasCylinders;
    public GameObject[] HintBlockedDoors;
    public GameObject[] Level1GuardDoors;

    public TextMesh[] TextMeshOnWall;



	// Use this for initialization
	void Start () {
        // Dev mode replaces Constants.Selected_Level with the inspector value and forces riot
        // mode, which sends Start down the escape-and-riot path.
        if (isDevMode)
        {
            Constants.Selected_Level = this.selectedLevel;
            Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        }

         // Constants holds static fields, which keep their values across scene loads, so every
         // per-level flag is reset here before SetPositions sets the ones this level needs.
         // DoorOpened and ComputerRoomReached start true. They are lowered only by
         // third-checkpoint or computer-room levels.
         Constants.ColorChangedVariable = true; 
        Constants.InDoorCollider = false;
        Constants.NoOfKeys = 0;
        Constants.KeyEquipped = false;
        Constants.NoOfTimeBombs = 0;
        Constants.NoOfGasCylinders = 0;
        Constants.CardEquiped = false;
        Constants.TimeBombUsed = false;
        Constants.WeaponEquippedLevel = false;
		Constants.CCTVFirstLevel = false;
        Constants.ComputerRoomLevel = false;
        Constants.isGernadeLevel = false;
        Constants.isGasCylinderLevel = false;
        Constants.DoorOpened = true;
		 
        Constants.ComputerRoomReached = true;

        Constants.FirstLaserLevel = false;

		// All optional pickups start hidden. SetPositions reactivates at most one of them, chosen
		// by the level's objective flags.
		Grenade.SetActive(false);
		Key.SetActive(false);
        GasCylinder.SetActive(false);
        WeaponBat.SetActive(false);
		 
		// In survival the wife is hidden here, and SetPositions never reactivates her, so she
		// stays hidden.
		if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
		{
			wife.SetActive(false);
			// Coroutines are started by name, so renaming Survival or EscapeAndRiotLevels breaks
			// these calls without a compile error.
			StartCoroutine("Survival");
		}
		else  // escape and riot
		{
			StartCoroutine("EscapeAndRiotLevels");
		}


      


	}


    /// <summary>
    /// The angle is written to Constants.SelectedCamAngle before the camera script's setCamAngle is
    /// called; that call takes no argument.
    /// </summary>
    void setCamAngle(LevelSpawnDef def)
    {
        Constants.SelectedCamAngle = def.CameraAngle;
        GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraSecondOption>().setCamAngle();
    }
    
    IEnumerator Survival()
    {
        def = (LevelSpawnDef)Resources.Load("LevelDetails/SurvivalLevel", typeof(LevelSpawnDef));
        setCamAngle(def);

        HUDscript.setMissionDetailText(def.levelDescription.ToString());
        // StartCoroutine runs SurvivalSpawning up to its first wait right away, which is before
        // SetPositions. With survival_mode_started still false, that first pass only reads the
        // player's health and waits.
        StartCoroutine("SurvivalSpawning");
        SetPositions();
        GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);

     
        
        // SetPositions moves the player by its transform while the NavMeshAgent is off. The agent
        // is enabled only after one fixed update, so it starts from the new spawn point.
        yield return new WaitForFixedUpdate();
        player.GetComponentInChildren<NavMeshAgent>().enabled = true;
        
    }

    void setLaserFencePositions(){
        // The card is activated and placed only for levels that define a card position.
        if(def.CardPosition != null)
        {
            LaserCARD.SetActive (true);
            LaserCARD.transform.position = def.CardPosition.position;
        }

        if(def.LaserFencePos != null)
        {
            // Scene fence i takes the position, rotation and blink timings of
            // def.LaserFencePos[i]. Timings are copied only when the scene fence has a
            // DoneLaserBlinking.
            for(int i=0; i<def.LaserFencePos.Length; i++)
            {
                LaserFence[i].SetActive(true);
                if(LaserFence [i].GetComponent<DoneLaserBlinking>() != null)
                {
                    LaserFence [i].GetComponent<DoneLaserBlinking>().offTime = def.LaserFencePos[i].GetComponent<DoneLaserBlinking>().offTime;
                    LaserFence [i].GetComponent<DoneLaserBlinking>().onTime = def.LaserFencePos[i].GetComponent<DoneLaserBlinking>().onTime;
                }
                LaserFence[i].transform.position = def.LaserFencePos[i].position;
                LaserFence[i].transform.rotation = def.LaserFencePos[i].rotation;
                // Only the x and z scale come from the level; y keeps the scene fence's own
                // height. For example, a level scale of (4, 10, 0.2) on a fence with y 2 gives (4,
                // 2, 0.2).
                LaserFence[i].transform.localScale = new Vector3(def.LaserFencePos[i].localScale.x, LaserFence[i].transform.localScale.y, def.LaserFencePos[i].localScale.z);
            }
        }
    }

    public void SetPositions()
	{

		// The password and the HUD's time limit are copied straight from def.
		Constants.Password = def.password;

		HUDscript.timeToComplete = def.levelDuration;

        // Every block below follows one pattern: a null def array is skipped; otherwise entry i of
        // the def array is copied onto entry i of the scene pool, which is activated.
        if (def.TextOnWall != null)
        {
            for (int i = 0; i < def.TextOnWall.Length; i++)
            {
                TextMeshOnWall [i].gameObject.SetActive(true);
                TextMeshOnWall [i].gameObject.transform.position = def.TextOnWall [i].gameObject.transform.position;
                TextMeshOnWall [i].gameObject.transform.rotation  = def.TextOnWall [i].gameObject.transform.rotation;
                // Text and font size are copied along with the transform, so each wall label shows
                // the level's own wording.
                TextMeshOnWall [i].text =def.TextOnWall [i].text;
                TextMeshOnWall [i].fontSize = def.TextOnWall [i].fontSize;
              
            }
        }

        if (def.GuardDoors != null)
        {
            for (int i = 0; i < def.GuardDoors.Length; i++)
            {
                Level1GuardDoors [i].SetActive(true);
                Level1GuardDoors [i].transform.position = def.GuardDoors [i].transform.position;
                Level1GuardDoors [i].transform.rotation = def.GuardDoors [i].transform.rotation;
            }
        }

        if (def.LockedDoors != null)
        {
            for (int i = 0; i < def.LockedDoors.Length; i++)
            {
                HintLockedDoors [i].SetActive(true);	
                HintLockedDoors [i].transform.position = def.LockedDoors [i].transform.position;
                HintLockedDoors [i].transform.rotation = def.LockedDoors [i].transform.rotation;
            }
        }

        if (def.BlockedDoors != null)
        {
            for (int i = 0; i < def.BlockedDoors.Length; i++)
            {
                HintBlockedDoors [i].SetActive(true);	
                HintBlockedDoors [i].transform.position = def.BlockedDoors [i].transform.position;
                HintBlockedDoors [i].transform.rotation = def.BlockedDoors [i].transform.rotation;
            }
        }

        if (def.Keys != null)
        {
            for (int i = 0; i < def.Keys.Length; i++)
            {
                HintKeys [i].SetActive(true);	
                HintKeys [i].transform.position = def.Keys [i].transform.position;
                HintKeys [i].transform.rotation = def.Keys [i].transform.rotation;
            }
        }

        if (def.TimeBombs != null)
        {
            for (int i = 0; i < def.TimeBombs.Length; i++)
            {
                HintTimeBombs [i].SetActive(true);	
                HintTimeBombs [i].transform.position = def.TimeBombs [i].transform.position;
                HintTimeBombs [i].transform.rotation = def.TimeBombs [i].transform.rotation;
            }
        }

        if (def.Gas_Cylinders != null)
        {
            for (int i = 0; i < def.Gas_Cylinders.Length; i++)
            {
                HintGasCylinders [i].SetActive(true);	
                HintGasCylinders [i].transform.position = def.Gas_Cylinders [i].transform.position;
                HintGasCylinders [i].transform.rotation = def.Gas_Cylinders [i].transform.rotation;
            }
        }
        {
            // Hint popups are not switched on with SetActive. Instead their HintDesc IsAcTive flag
            // is set, and desc and ShoutIconHint are copied.
            if (def.PopUpDes != null)
            {
                for (int i = 0; i < def.PopUpDes.Length; i++)
                {
                    PopUpDes [i].GetComponent<HintDesc>().IsAcTive = true;	
                    PopUpDes [i].gameObject.transform.position = def.PopUpDes [i].gameObject.transform.position;
                    PopUpDes [i].gameObject.transform.rotation = def.PopUpDes [i].gameObject.transform.rotation;
                    PopUpDes [i].desc = def.PopUpDes [i].desc;
                    PopUpDes [i].ShoutIconHint = def.PopUpDes [i].ShoutIconHint;

                }
            }
        }

        if (def.CCTVCameraPos != null)
        {
            for (int i = 0; i < def.CCTVCameraPos.Length; i++) {
                CCTvCamera [i].SetActive(true);
                CCTvCamera [i].transform.position = def.CCTVCameraPos [i].position;
                CCTvCamera [i].transform.rotation = def.CCTVCameraPos [i].rotation;
            }
        }

        setLaserFencePositions ();

        // ComputerRoomReached ends up false only on levels that have a computer room.
        Constants.ComputerRoomReached = !def.ComputerRoomLevel;
        Constants.ComputerRoomLevel = def.ComputerRoomLevel;
		  
		// def.playerPosition is used without a null check, so every level asset needs one.
		GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);
		player.transform.position = def.playerPosition.position;
		player.transform.rotation = def.playerPosition.rotation;
		


        // The wife is hidden when the level gives no position. GirlFriend is null-checked before
        // hiding, so that reference may be empty on levels that give her no position.
        if (def.wifePosition != null)
        {
            wife.transform.position = def.wifePosition.position;
            wife.transform.rotation = def.wifePosition.rotation;
            // MovingPartnerLevel is passed to whichever partner gets placed.
            wife.GetComponent<Civilian> ().ismovingPartnerLevel = def.MovingPartnerLevel;
        } else
        {
            wife.SetActive(false);
        }

        if (def.GirlFriendPosition != null)
        {
            GirlFriend.transform.position = def.GirlFriendPosition.position;
            GirlFriend.transform.rotation = def.GirlFriendPosition.rotation;
            GirlFriend.GetComponent<Civilian> ().ismovingPartnerLevel = def.MovingPartnerLevel;
        } else if (GirlFriend != null)
        {
            GirlFriend.SetActive(false);
        }

		// Escape levels place the checkpoints and the safe area. Other levels hide those objects
		// instead.
		if(def.isEscapeLevel)
		{
            // Computer room levels reuse LockedDoor, activating it at def.lockedDoor when one is
            // given.
            if (def.ComputerRoomLevel)
            {
                ComputerRoom.SetActive(true);
                ComputerRoom.transform.position = def.ComputerRoomPos.position;

                if (def.lockedDoor != null)
                {
                    LockedDoor.SetActive(true);
                    LockedDoor.transform.position = def.lockedDoor.position;
                    LockedDoor.transform.rotation = def.lockedDoor.rotation;
                }
            }

            // With an initial checkpoint, initalReached starts false and the level gets one
            // objective. The first true flag among grenade, gas cylinder, weapon, CCTV and laser
            // wins; if none is set, the Key and LockedDoor are used. A level marked both grenade
            // and weapon therefore gets only the grenade.
            if (def.initaL_check_point)
            {
                inital_checkPoint.transform.position = def.initaL_check_pos.position;
                inital_checkPoint.transform.rotation = def.initaL_check_pos.rotation;
                Constants.initalReached = false;

                // Only third-checkpoint levels lower DoorOpened from the true value set in Start.
                if (def.thirdCheckPoint)
                {
                    Constants.DoorOpened = false;
                }

                if (def.isGrenadeLevel)
                {
                    Grenade.SetActive(true);
                    Constants.isGernadeLevel = true;

                    // Grenade and gas levels move BlockedDoor, not LockedDoor, to def.lockedDoor.
                    if (def.lockedDoor != null)
                    {
                        BlockedDoor.transform.position = def.lockedDoor.position;
                        BlockedDoor.transform.rotation = def.lockedDoor.rotation;
                    }

                }
                else if (def.isGasCylinderLevel)
                {
                    GasCylinder.SetActive(true);
                    Constants.isGasCylinderLevel = true;

                    if (def.lockedDoor != null)
                    {
                        BlockedDoor.transform.position = def.lockedDoor.position;
                        BlockedDoor.transform.rotation = def.lockedDoor.rotation;
                    }
                }
                else if (def.WeaponLevel)
                {
                    WeaponBat.SetActive(true);
                    Constants.WeaponEquippedLevel = true;
                }
                else if (def.CCTVFirstLevel)
                {
                    Constants.CCTVFirstLevel = true;
                }
                else if (def.FirstLaserLevel){

                    Constants.FirstLaserLevel = true;
                }
                else
                {
                    Key.SetActive(true);
                    if (def.lockedDoor != null)
                    {
                        LockedDoor.transform.position = def.lockedDoor.position;
                        LockedDoor.transform.rotation = def.lockedDoor.rotation;
                    }
                }
                wife.GetComponent<Civilian>().isKeyLevel = def.initaL_check_point;
                 
            }
            else
            {
                // Without an initial checkpoint, the level counts it as already reached.
                inital_checkPoint.SetActive(false);
                Constants.initalReached = true;
            }

			escapeCheckPoint.transform.position = def.EscapeCheckPint.position;
			escapeCheckPoint.transform.rotation = def.EscapeCheckPint.rotation;
			wife.GetComponent<Civilian>().isEscapeLevel = def.isEscapeLevel;

			safeArea.transform.position = def.SafeArea.position;
			safeArea.transform.rotation = def.SafeArea.rotation;
			// The wife is given the placed safeArea object itself, not just a position.
			wife.GetComponent<Civilian>().safeArea = safeArea;
		}
		else
		{
			escapeCheckPoint.SetActive(false);
			guidingArrow.SetActive(false);
			safeArea.SetActive(false);
            inital_checkPoint.SetActive(false);
		}

        // This runs after the escape branch, so riot level 7 always ends with the escape
        // checkpoint hidden, even when its asset marks it as an escape level.
        if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT && Constants.Selected_Level == 7)
        {
            escapeCheckPoint.SetActive(false);
        }

	}
 



	IEnumerator EscapeAndRiotLevels()
	{ 

        // Design and progression start events carry the level number; for example, level 3 logs
        // Mission3:Start.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":Start");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Castle", "MissionStart", "Mission" + Constants.Selected_Level, 0);


		// Assets load from LevelDetails_StickMan/Lvl plus the level number, such as Lvl3 for level
		// 3. With as, a missing or wrong-typed asset gives null, and def is then used without a
		// check.
		def = (Resources.Load("LevelDetails_StickMan/Lvl" + Constants.Selected_Level, typeof(LevelSpawnDef)) as LevelSpawnDef);
		// Escape and riot levels both spawn from enemyPrefabs_RiotMode; only survival uses
		// enemyPrefabs. spawnEnemies does not set AIController.isEnabled; EnableEnemies does that
		// later.
		spawnEnemies (enemyPrefabs_RiotMode);

        setCamAngle (def);

		missionstring = Constants.ResolveTextSize(def.levelDescription.ToString(),35);
		HUDscript.setMissionDetailText(missionstring);


		SetPositions();
		GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);

		
		yield return new WaitForFixedUpdate();
		player.GetComponentInChildren<NavMeshAgent>().enabled = true;

	}
	
   
	void spawnEnemies(GameObject[] enemyPrefabList){		
		// One enemy is created per entry in def.positions. prefabID indexes the given prefab list,
		// so it must be below that list's length.
		for (int i = 0; i < def.positions.Length; i ++) {
			GameObject newobject = (GameObject)Instantiate(enemyPrefabList[def.positions[i].prefabID]);
			newobject.transform.position = def.positions[i].transform.position;
			newobject.transform.rotation = def.positions[i].transform.rotation;
			// Damage, health and drops come from the position entry, so enemies built from the
			// same prefab can differ from spot to spot.
			newobject.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = def.positions[i].damage;
			
			HealthController myController = newobject.GetComponent<HealthController>();
			myController.health = def.positions[i].health;
			myController.dropType = def.positions[i].dropType;
			myController.dropValue = def.positions[i].dropValue;
			
			// An empty Target_Tag keeps the prefab's own PrimaryTarget_Tag.
			if(def.Target_Tag != string.Empty)
			{
				newobject.GetComponent<AIController>().PrimaryTarget_Tag = def.Target_Tag;
			}
			newobject.GetComponent<AIController>().runThreshold = def.runThreshold;
			
			if(def.positions[i].type == LevelPositionData.PositionType.STANDINGANGRY){
				newobject.GetComponent<Animator>().SetBool("IsAngry",true);
			}
			// Patrol points are copied only when the position has a non-empty PetrolPositions list
			// and the enemy has an EnemyPetrol.
			if(def.positions[i].gameObject.GetComponent<PetrolPositions>() != null){
				Transform[] pos = def.positions[i].gameObject.GetComponent<PetrolPositions>().PetrolPositionsList;
				if(pos != null && pos.Length > 0 && newobject.GetComponent<EnemyPetrol>() != null ){
					newobject.GetComponent<EnemyPetrol>().points = pos;
				}
			}
			enemyObjects.Add(newobject);
			
		}
	}
	
	public IEnumerator SurvivalSpawning(){
        
        // Each loop pass waits this long, whether or not it spawned.
        float waittime = 2f;

        int EnemiesSpawned = 0;
   		// Health is re-read on ticks that spawn an enemy and after each wait.
   		float health = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>().health;
		// With maxspawned 15, the first 16 spawns need no kills, since counts 0 to 15 pass the
		// first test. After that, a spawn needs spawned minus Constants.lastSurvKilled to be at
		// most 15. For example, 20 spawned with 5 killed allows a 21st spawn, while 20 spawned
		// with 4 killed does not.
		while(health>0){

            // killed exist + alives exist  
            // kill-less 15 
            if((EnemiesSpawned <= maxspawned) || ((EnemiesSpawned - Constants.lastSurvKilled) <= maxspawned))
            {
				if(survival_mode_started){
					
					EnemiesSpawned ++;
					health = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>().health;

					// Random.Range with ints excludes the upper bound, so i falls within
					// def.positions.
					int i = Random.Range(0, def.positions.Length);
				
					GameObject newobject = (GameObject)Instantiate(enemyPrefabs[def.positions[i].prefabID]);
					newobject.transform.position = def.positions[i].transform.position;
					newobject.transform.rotation = def.positions[i].transform.rotation;
					// Damage cycles with the spawn count: spawns 1 to 5 get 2, 3, 4, 5 and 1, and
					// the cycle then repeats.
					newobject.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = (EnemiesSpawned%5)+1;
					
					HealthController myController = newobject.GetComponent<HealthController>();
					myController.health = def.positions[i].health;
					myController.dropType = def.positions[i].dropType;
					myController.dropValue = def.positions[i].dropValue;

					if(def.Target_Tag != string.Empty)
					{
						newobject.GetComponent<AIController>().PrimaryTarget_Tag = def.Target_Tag;
					}
					newobject.GetComponent<AIController>().runThreshold = def.runThreshold;

					if(def.positions[i].type == LevelPositionData.PositionType.STANDINGANGRY){
						newobject.GetComponent<Animator>().SetBool("IsAngry",true);
					}
					// Survival enemies have their AI enabled at once, unlike those created by
					// spawnEnemies.
					newobject.GetComponent<AIController>().isEnabled = true;
				
					GameObject.FindGameObjectWithTag(Constants.Kill_BONUS_MANAGER).GetComponent<KillBonusManager>().SurvialOnDeath(newobject);
					enemyObjects.Add(newobject);
				}
            }

			yield return new WaitForSeconds(waittime);
			// The loop ends once the health read after a wait is zero or below.
			health = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>().health;
		}
	}

	public void EnableEnemies()
	{
		// The mission has started: survival spawning begins.
		survival_mode_started = true;
		// Also enables AI on every enemy in enemyObjects, including those from spawnEnemies.
		// Survival enemies in the list already have it on, so setting it again changes nothing.
		foreach (GameObject enemy in enemyObjects) {
			enemy.GetComponent<AIController>().isEnabled = true;
		}
	}
}
