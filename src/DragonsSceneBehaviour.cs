/*
 * Runs a dragon level. Awake lets the contract controller spawn dragons and set TotalDragonCount
 * before the counters are shown. Dragons register in their own Start, which runs after this Awake
 * has created the list. Update runs the countdown that ends the level in failure. OnDragonDeath
 * counts kills toward the win. Once any dragon raises the alert, Update gives the CanAttack
 * trigger to one airborne dragon at a time. It waits for AirAttackEnded before choosing the next,
 * and it does so only while no living grounded non-runner dragon remains. StartSlowMotion provides
 * a shared, non-overlapping time-slow effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragonsSceneBehaviour : MonoBehaviour {
	
    List<DragonController> dragons;
	
	bool alreadyAlerted;
	
	
	
	/// <summary>
	/// Set while one dragon's air attack is running. It blocks Update from starting another until
	/// AirAttackEnded clears it.
	/// </summary>
	bool waitingForAttackEnd;
	
	
	public float LevelTotalTime = 5.0f;
	
	public MouseLook controlScript;
	
	public int TotalDragonCount;
	public int DragonKilledCount;
	
	public GameObject LevelWinFailPrefab;
	
	float TimeRemaining;
	public TextMesh timer;
	
	public TextMesh dragonCounts;


    public DragonsContractController contracts;

    bool isInSlowMotion;
    bool hasGround=true;
    public float timeSlowLimit = 0.5f;
	
	void Awake () {

        // This runs first so that the TotalDragonCount copied into Constants and the counter text
        // is the spawned count.
        if (contracts != null)
        {
            contracts.init(this);
        }

		dragons = new List<DragonController>();
		TimeRemaining = LevelTotalTime;
		
		Constants.Total_Dragons = TotalDragonCount;
		
		dragonCounts.text = "("+DragonKilledCount.ToString()+"/"+TotalDragonCount.ToString()+")";
		
		StartCoroutine(playAfterFixedUpdate());
	}
	IEnumerator playAfterFixedUpdate(){
		// Polls once per frame until an object tagged SoundContainer exists.
		while(GameObject.FindGameObjectWithTag("SoundContainer")==null)	
			yield return null;   					
		Methods.playMusic(Constants.getAudioFromContainer("GameplayBG"));
	}
	
	void Update()
	{
		if(!Methods.isPaused() && !controlScript.isMovementDisabled)
		{
			// The clock only runs while the game-tutorial preference is set.
			if(PreferenceManager.getGameTutorialShowin())
				TimeRemaining -= Time.deltaTime;
		
			// For example, 125.4 s shows as "2:5", because the seconds are not zero-padded.
			int minutes = (int)((TimeRemaining % 3600) / 60);
			int seconds = ((int) TimeRemaining) % 60;
			
			timer.text = minutes+":"+seconds;
		
			if(TimeRemaining < 0.0f)
			{
				// A timeout shows the same prefab as a win, but with isGameOver set to true.
				Constants.isGameOver=true;
				LevelWinFailPrefab.SetActive(true);
			}
		}
		
		
		if(alreadyAlerted && !waitingForAttackEnd)
		{
			int Size = dragons.Count;
			
			this.hasGround = false;
			
			for(int i=0; i<Size; ++i)
			{
				if(dragons[i].isGrounded && !dragons[i].isRunner && !dragons[i].isDead)
				{
					hasGround = true;
					break;
				}
			}
			if(!hasGround){
				//Disable All
				for(int i=0; i<Size; ++i)
					dragons[i].GetComponent<Animator>().SetBool("CanAttack",  false);
				
				for(int i=0; i<Size; ++i)
				{
					if(!dragons[i].isGrounded && dragons[i].isBackInAir && !dragons[i].isDead)
					{
						dragons[i].GetComponent<Animator>().SetTrigger("CanAttack");
						dragons[i].isBackInAir = false;
						waitingForAttackEnd=true;
						Methods.playSound(Constants.getAudioFromContainer("DragonScreamFlying"));
						break;
					}
				}
			}
		}
	}

	public void RegisterDragon(DragonController dragon)
	{
		dragons.Add(dragon);
	}

	
	IEnumerator slowMotion(float delay, float lenght)
	{
		isInSlowMotion = true;
        yield return new WaitForSeconds(delay);
        while (Time.timeScale > timeSlowLimit)
		{
            // deltaTime is itself scaled, so each frame's step shrinks as time slows and the ramp
            // eases out. With the default limit of 0.5, the scaled hold of lenght 0.5 lasts about
            // one real second.
            Time.timeScale -= Time.deltaTime;
            yield return null;
        }
		Time.timeScale = timeSlowLimit;
        yield return new WaitForSeconds(lenght);
		
        while (Time.timeScale < 1.0f)
        {
            Time.timeScale += Time.deltaTime;
            yield return null;
        }
        Time.timeScale = 1f;
		isInSlowMotion = false;
    }

    public void StartSlowMotion(float delay, float lenght)
    {
        if (!isInSlowMotion)
        {
            // Set here as well as in the coroutine, so a second call in the same frame is also
            // ignored.
            isInSlowMotion = true;
            StartCoroutine(slowMotion(delay, lenght));
        }
    }
	
	public void OnDragonDeath()
	{
		Methods.playSound(Constants.getAudioFromContainer("DragonDie"));
		++DragonKilledCount;
		PreferenceManager.upgradeKillShots(1);
		CheckKillAchievements();
        Constants.KIll_count_dragons++;

		dragonCounts.text = "("+DragonKilledCount.ToString()+"/"+TotalDragonCount.ToString()+")";
		// Victory needs the kill count to match the total exactly; dragons that are not counted in
		// the total never satisfy it.
		if(DragonKilledCount == TotalDragonCount)
		{
			Constants.isGameOver=false;
			LevelWinFailPrefab.SetActive(true);
			
		}
		
	}
	
	void CheckKillAchievements()
	{
		int Killcnt = PreferenceManager.getKillShots();
		// An achievement unlocks only when the stored count equals one of these values exactly.
		switch(Killcnt)
		{
		case 1:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_1"); break;
		case 5:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_5"); break;
		case 10:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_10"); break;
		case 20:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_20"); break;
		case 50:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_50"); break;
		case 100:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_100"); break;
		case 250:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_250"); break;
		case 500:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_KILLS_500"); break;
		}
	}
	
	public void AlertAll(DragonController source)
	{
		// Only the first alert switches the music and alerts every registered dragon.
		if(alreadyAlerted)
		{	
			return;
		}
		alreadyAlerted = true;
		
		int size = dragons.Count;
		for(int i=0; i<size; ++i)
		{
			dragons[i].AlertDragon(source);
		}
		
		Methods.stopMusic(Constants.getAudioFromContainer("GameplayBG"));
		Methods.playMusic(Constants.getAudioFromContainer("GameplayBGDragon"));
		Methods.playSound(Constants.getAudioFromContainer("DragonAlerted"));
		
	}
	
	public void AirAttackEnded()
	{
		waitingForAttackEnd=false;
	}
}
