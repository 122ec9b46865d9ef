/*
 * Runs the gameplay HUD of a level, from the mission briefing to the win or fail screen and on to
 * the next scene. OnEnable resets shared Constants flags and subscribes to the player's game-over
 * event, and Start shows the mission screen. onMissionContinuePressed then reveals the HUD,
 * enables enemies and starts two coroutines: a once-per-second text countdown and a per-frame
 * clipped timer bar. Those coroutines share TimeToComplete_Timer, rate and i_timerBar with the
 * time pickup and revive. Zero health or an expired countdown leads to gameOver, while lvlComplete
 * saves stars, cash and the unlocked level. Both endings freeze the player, may play a slow-motion
 * camera effect, then slide in levelFailComplete, whose buttons run ad-then-load-scene routines.
 */
using UnityEngine;
using System.Collections;
using System;
using GameAnalyticsSDK;
using System.Collections.Generic;


public class HudScript : MonoBehaviour {
	public GameObject pauseBtn;
	/// <summary>
	/// Length of the mission countdown in seconds; startTimer and TimerProgress both read it when
	/// they start, e.g. 75 is shown as 01:15.
	/// </summary>
	public int timeToComplete = 60;
    public SkinnedMeshRenderer person_cap_mesh;
    public SkinnedMeshRenderer person_body_mesh;
    bool reviveloadflag;

    /// <summary>
    /// Set once the mission screen is dismissed; OnPausePressed ignores presses until then.
    /// </summary>
    public bool missionStarted;

    public GameObject PropPositions;
     public GameObject CriticalShot;

     
		public AudioSource FollowMe;		
		public GameObject cameraEffect;
		public GameObject cameraEffect2;

		public tk2dCamera hudCamera;
		public tk2dClippedSprite TimerSprite;
		public TextMesh timerText;

		public AudioSource playerWin;
		public AudioSource playerLoose;

		public AudioSource BGMusic;
		public GameObject KickButton;
		public GameObject SuperMove;


		public tk2dUIProgressBar healthBar;

		public GameObject timepanel;

		public  GameObject player;


		public TextMesh txtCash;

		public TextMesh txtCoin;

		public TextMesh txtLvl;

		public TextMesh txtEnemyCount;
		public TextMesh txtEscapeCount;
		public TextMesh missionDetail;
		public TextMesh missionDetail1;
		public GameObject HealthBar;
		public GameObject PowerBar;
		


		public tk2dSprite hBarSprite;


		public GameObject levelFailComplete;

		public GameObject hudItems;
		public GameObject gameItems;



		private float currentPower;
		public AudioSource plusBtnSound;

        public EnemySpawnManager spawnManager;
		/// <summary>
		/// Cash picked up during this run; lvlComplete adds the remaining bonus values and banks
		/// the total into the saved balance.
		/// </summary>
		private int collectedCash;
		public AnimateTweenUsingPositionArray RateUs;
		public AnimateTweenUsingPositionArray LevelUp;
		public AnimateTweenUsingPositionArray MissionScreen;
		public AnimateTweenUsingPositionArray EquipPanel;
		public AnimateTweenUsingPositionArray pausePanel_;

		public TextMesh levelUpScreenVal;
		public AudioSource levelUpSound;

		public bool GameCompleteEarned;

		public static event Action OnRefillBtnPressed;


		public GameObject fistbutton;
		/// <summary>
		/// Raised by both the fail and the complete routines; nothing in this class clears it.
		/// </summary>
		private bool levelOver;
		public GameObject GunBuuton;

    public string zoneId;

    public tk2dSprite OverLay;

    private GameObject fireButtons;




    public void setLevelOver()
    {
        levelOver = true;
    }

    public bool getLevelOver()
    {
        return levelOver;
    }

    /// <summary>
    /// Resets per-run Constants before play. isGameOver starts true so that an expired countdown
    /// counts as a failure until showLvlCompleteAfterDelay clears it.
    /// </summary>
    void OnEnable()
    {
        Constants.IsGamePause = false;
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        if (Constants.Selected_Level == 4)
        {
            UnlockLevel4doors();
        }
        if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
        {
            timepanel.SetActive(false);
        }
        if(PreferenceManager.getSuperMovetutorial() == 1)
        {
            SuperMove.SetActive(true);
        }

        // Paired with the unsubscribe in OnDisable so a disabled HUD stops receiving game-over
        // callbacks.
        PlayerScript.OnGameOver += gameOver;
        AdManager.LoadMopub();
        Constants.cashcollected = 0;
        Constants.lastSurvKilled = 0;
        Constants.isGameOver = true;
    }


    /// <summary>
    /// Clearing all Rigidbody constraints on each tagged door lets physics push it open.
    /// </summary>
    private void UnlockLevel4doors()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("Level4Door");
        foreach (var item in list)
        {
            item.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }

    private void OnDisable()
    {
        PlayerScript.OnGameOver -= gameOver;
    }

    /// <summary>
    /// Hides the gameplay controls and slides the mission screen in at position 0; the controls
    /// come back in onMissionContinuePressed.
    /// </summary>
    private void Start()
    {
        UpdateCash();
        hudItems.SetActive(false);
        MissionScreen.MoveToPostion(0, false, 0f);
        Constants.isContinuePressed = false;
    }

    /// <summary>
    /// Counts the pickup twice: in the HUD's own total shown in txtCash, and in
    /// Constants.cashcollected, which OnEnable zeroes for each run.
    /// </summary>
    public void onCashPicked(int val)
    {
        collectedCash += val;
        Constants.cashcollected += val;
        UpdateCash();
    }

    /// <summary>
    /// Health is only added while the player is alive (non-zero) and below TotalHealth; the bar is
    /// redrawn either way.
    /// </summary>
    public void onHealthPicked(int val)
    {
        HealthController hp = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>();
        if (hp != null)
        {
            if (hp.health != 0)
            {
                if (hp.health < hp.TotalHealth)
					hp.health += val;
            }
            updateHealthBar(hp.health / hp.TotalHealth);
        }
    }


    /// <summary>
    /// Extends the countdown and rescales the bar's drain so the remaining fraction empties when
    /// the new time runs out: with the bar at 0.5 and 30 s left, a pickup of 10 gives 40 s and a
    /// rate of 0.5 / 40 = 0.0125 per second.
    /// </summary>
    public void onTimePicked(int val)
    {
        TimeToComplete_Timer += val;
        rate = i_timerBar / (TimeToComplete_Timer * 1f);
    }

    /// <summary>
    /// Redraws the bar from the health fraction. At zero or below it ends the run, and in survival
    /// mode it stores this run's kill count and raises the saved best when beaten, e.g. 12 kills
    /// against a best of 10 saves 12.
    /// </summary>
    public void onPlayerHit(float health, float MaxHealth)
    {
        updateHealthBar(health / MaxHealth);
        if (health <= 0)
        {
            gameOver();
            if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
            {
                PreferenceManager.setSurvLast(Constants.lastSurvKilled);
                if (PreferenceManager.getSurvLast() > PreferenceManager.getSurvivalMax())
                {
                    PreferenceManager.setSurvivalMax(PreferenceManager.getSurvLast());
                }
            }
        }


    }
	/// <summary>
	/// Seconds left on the countdown, shared by startTimer, onTimePicked and OnRevivePressed.
	/// </summary>
	int TimeToComplete_Timer;
    /// <summary>
    /// Shows mm:ss once per second, counting down through 00:00 and stopping at -1, so 60 gives 61
    /// ticks. At the end it fails the level only if isGameOver is still true, which the completion
    /// routine clears.
    /// </summary>
    IEnumerator startTimer()
    {
        TimeToComplete_Timer = timeToComplete;
        while (TimeToComplete_Timer>= 0)
        {
            int mins = TimeToComplete_Timer / 60; //Convert seconds into minutes
            int secs = TimeToComplete_Timer % 60; //Check the remaining seconds

            timerText.text = mins.ToString("00") + ':' + secs.ToString("00");

            TimeToComplete_Timer--;
            yield return new WaitForSeconds(1);
        }
        if (Constants.isGameOver)
        {
            gameOver();
        }
    }

	/// <summary>
	/// Fraction of the timer bar drained per second; set by TimerProgress and rescaled by
	/// onTimePicked and OnRevivePressed.
	/// </summary>
	float rate;
	/// <summary>
	/// Visible width of the timer bar, from 1 (full) down to 0.
	/// </summary>
	private float i_timerBar;
    /// <summary>
    /// With timeToComplete 60, rate is 1/60, so the bar loses deltaTime/60 each frame and empties
    /// after about 60 scaled seconds. The clip rect's width is the remaining fraction.
    /// </summary>
    IEnumerator TimerProgress()
    {
        rate = 1f / (timeToComplete * 1f);
        i_timerBar = 1.0f;
        while (i_timerBar > 0)
        {
            i_timerBar -= Time.deltaTime * rate;
            TimerSprite.ClipRect = new Rect(0, 0, i_timerBar, 1f);
            yield return 0;
        }
    }

    public  void updateHUD()
    {
	}

    /// <summary>
    /// The pause panel slides in at once, but the pause itself is applied 0.9 s later.
    /// </summary>
    public void OnPausePressed()
    {
        if (missionStarted)
        {
            Constants.IsGamePause = true;
            hudItems.SetActive(false);
            pausePanel_.MoveToPostion(0, false, 0f);

            StartCoroutine(GamePauseCoroutine());
        }

    }

	/// <summary>
	/// Checking the flag after the wait lets a resume pressed within 0.9 s cancel the pending
	/// pause.
	/// </summary>
	IEnumerator GamePauseCoroutine(){
        yield return new WaitForSeconds(0.9f);
        if (Constants.IsGamePause)
            Methods.pauseGame();
	}

    /// <summary>
    /// Brings the HUD controls back after the panel slides out, unless the game was paused again
    /// during the wait.
    /// </summary>
    IEnumerator GameResumeCoroutine()
    {
        yield return new WaitForSeconds(0.9f);
        if (missionStarted && !Constants.IsGamePause)
        {
            hudItems.SetActive(true);
        }
    }

	public void OnResumePressed(){
        Constants.IsGamePause = false;
        if(pausePanel_ != null)
        {
            pausePanel_.MoveToPostion(1, false, 0f);
        }
		
        StartCoroutine(GameResumeCoroutine());
		Methods.resumeGame();
	}

	/// <summary>
	/// Restores normal time and music volume and resets the game mode to ESCAPE before leaving for
	/// the menu.
	/// </summary>
	public void OnMenuPressed()
	{
		resetTimeScale ();
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f;
        Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
        Methods.resumeGame();

        StartCoroutine("onMenuPressedRoutine");
	}

	void hideWinFail()
	{
	}

    /// <summary>
    /// Shows the interstitial if one is loaded, otherwise waits one physics step. Either way it
    /// loads LoadingScene with Menu as the target, and a pending promo retry is consumed and marked
    /// as played.
    /// </summary>
    IEnumerator onMenuPressedRoutine()
    {
        hideWinFail();
        if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
        {
            showAd();
        }
        else
        {
          
            yield return new WaitForFixedUpdate();
        }
        if (Constants.retryWithPromoTank)
        {
            Constants.retryWithPromoTank = false;
            Constants.hasPlayedWithPromo = true;
            SwitchScreenScript.Target = "Menu";
            Application.LoadLevel("LoadingScene");
            yield break;
        }
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
       
    }

	public void onNextPressed()
	{
		resetTimeScale ();
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f;
		Methods.resumeGame();

		// Level 0 has no next level, so it goes to the menu instead.
		if(Constants.Selected_Level == 0)
		{
			StartCoroutine("onMenuPressedRoutine");
		}
		else
		{
			StartCoroutine("onNextPressedRoutine");
		}

	}

	/// <summary>
	/// Advances Selected_Level before loading, then spends energy to start it. Riot mode loads the
	/// hintMode scene. With too little energy the player lands on the menu, with the level already
	/// advanced.
	/// </summary>
	IEnumerator onNextPressedRoutine()
	{
		hideWinFail();
		yield return new WaitForEndOfFrame();
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
		{
			showAd();
		}
		else
		{
			yield return new WaitForFixedUpdate();
		}

		Constants.Selected_Level ++;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionComplete:Continue");

		if(EnergyManager.HasEnoughEnergyToPlay())
		{
			EnergyManager.UseEnergy();
            if(Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
            {
                Application.LoadLevel("hintMode");
            }
            else
            {
                Application.LoadLevel("LoadingScene");
            }
        }
		else
		{
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
        }
	}

	void showAd()
	{
        AdManager.ShowMopub();
	}

	private void UpdateCash()
	{
		Methods.UpdateText(txtCash, collectedCash.ToString());
	}

	/// <summary>
	/// The bar holds the fraction lost, not the fraction left: 75 of 100 health gives 0.25, and
	/// full health gives 0.
	/// </summary>
	public void updateHealthBar(float hp)
	{
		healthBar.Value = 1 - hp;
	}

	/// <summary>
	/// Shared end of a failed run, reached from zero health, the expired countdown or
	/// PlayerScript.OnGameOver. The countdown was started by name, which lets this string form of
	/// StopCoroutine stop it. Movement is cut 0.5 s later and the music restored after 5 s.
	/// </summary>
	public void gameOver()
	{
		StopCoroutine("startTimer");
		Methods.resumeGame ();
		playerLoose.Play ();
		Invoke ("ResumeBgMusic", 5.0f);
		StartCoroutine(showGameoverAfterDelay());
		Invoke ("playermovementdisabled", 0.5f);
	}
	IEnumerator showGameoverAfterDelay ()
	{
		// Each enemy is taken out of alert and attack mode before the fail screen.
		GameObject[] Enemies;
		Enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		foreach(GameObject Enemy in Enemies){
			Enemy.GetComponent<AIController>().hudOverride = true;
			Enemy.GetComponent<AIController>().isAlert = false;
			Enemy.GetComponent<AIController>().OnAttackEnd();
		}
        setLevelOver();
        Constants.isGameOver = true;
        hudItems.SetActive(false);

        if (cameraEffect2 != null)
        {

            // Detached from its parent so the spin is independent of it. Time runs at 0.2 until
            // the tween completes and calls resetTimeScale, so the 0.1 s wait below takes about
            // 0.5 s of real time.
            cameraEffect2.transform.parent = null;
            Time.timeScale = 0.2f;
            cameraEffect2.SetActive (true);
			LeanTween.rotateY(cameraEffect2, -500, 1f).onComplete += resetTimeScale;
            yield return new WaitForSeconds (0.1f);
        }
        else
            yield return new WaitForSeconds (0.1f);
        
        levelFailComplete.gameObject.SetActive (true);
        levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0f);
		// Analytics: two design events and a progression fail event, each keyed by the mission
		// number.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:Mission" + Constants.Selected_Level + ":Fail");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":Fail");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Fail, "Castle", "MissionFail", "Mission" + Constants.Selected_Level, 0);
    }

	/// <summary>
	/// Same reset as the menu path, then reloads the level.
	/// </summary>
	void onRetryPressed()
	{
		Time.timeScale = 1f;
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f;

		Methods.resumeGame();
		StartCoroutine("onRetryPressedRoutine");
	}

	/// <summary>
	/// Unlike the next-level routine, this keeps Selected_Level, so the same mission replays.
	/// Non-riot modes load the Santa Escape scene directly rather than going through LoadingScene.
	/// </summary>
	IEnumerator onRetryPressedRoutine()
	{
		hideWinFail();
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
		{
			showAd();
		}
		else
		{
            yield return new WaitForFixedUpdate();
		}

		if (Constants.retryWithPromoTank)
		{
			Constants.retryWithPromoTank = false;
			Constants.hasPlayedWithPromo = true;
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
            yield break;
		}

		if(EnergyManager.HasEnoughEnergyToPlay())
		{
			EnergyManager.UseEnergy();
            if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
            {
                Application.LoadLevel("hintMode");
            }
            else
            {
                Application.LoadLevel("Santa Escape");
            }
        }
		else
		{
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
        }
	}

	/// <summary>
	/// The second line labels the mission with Night and the current level number.
	/// </summary>
	public void setMissionDetailText(String txt)
	{
		Methods.UpdateText(missionDetail, txt);
		Methods.UpdateText(missionDetail1, "Night  " + Constants.Selected_Level);
    }

	/// <summary>
	/// Marks the mission started, slides the mission screen out and shows the HUD. On levels 1 to 4
	/// and the super-move level, the pause button stays hidden until that level's tutorial
	/// preference reads 1. Enemies are then enabled and both timer coroutines are started by name,
	/// so gameOver and revive can stop them by name.
	/// </summary>
	public void onMissionContinuePressed()
	{
        missionStarted = true;
        Constants.isContinuePressed = true;
        MissionScreen.MoveToPostion(1, false, 0f);
		hudItems.SetActive(true);
        if(Constants.Selected_Level == 1 && PreferenceManager.getMovementtutorial() != 1)
        {
            pauseBtn.SetActive(false);
        }else if(Constants.Selected_Level == 2 && PreferenceManager.getFighttutorial() !=1)
        {
            pauseBtn.SetActive(false);
        }else if(Constants.Selected_Level == 3 && PreferenceManager.GetFireExtinguisherTutorial()!=1)
        {
            pauseBtn.SetActive(false);
        }else if(Constants.Selected_Level == 4 && PreferenceManager.getcarttutorial() !=1)
        {
            pauseBtn.SetActive(false);
        }else
        if(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
        {
            pauseBtn.SetActive(false);
        }
        spawnManager.EnableEnemies();
		StartCoroutine ("TimerProgress");
		StartCoroutine ("startTimer");
	}

    public void playfollowme()
    {
            Methods.playSound(FollowMe);
    }

    /// <summary>
    /// Freezes the player: disables the character controller and the input script, and zeroes the
    /// Translate parameter so the walk animation stops.
    /// </summary>
    public void playermovementdisabled()
    {
        player.GetComponent<CharacterController>().enabled=false;
        player.GetComponent<Controller3DExample>().enabled = false;
		player.GetComponent<Animator>().SetFloat("Translate", 0);
    }

	/// <summary>
	/// Deactivates every object tagged EnemyTank; lvlComplete schedules it 2 s after a win.
	/// </summary>
	public void DisableAllEnemies(){
		GameObject[] Enemies;
		Enemies = GameObject.FindGameObjectsWithTag("EnemyTank");
		foreach(GameObject Enemy in Enemies){
			Enemy.SetActive(false);
		}
	}

    /// <summary>
    /// Saves stars, schedules enemy removal, music and the player freeze, banks cash and advances
    /// the unlocked level.
    /// </summary>
    public void lvlComplete(bool isescapelevel)
    {
        PreferenceManager.setLevelStars(Constants.Selected_Level, Constants.StarsEarned);
        Invoke("DisableAllEnemies", 2f);
        playerWin.Play();
        Invoke("ResumeBgMusic", 3.0f);
        Invoke("playermovementdisabled", 0.5f);
        int prevCash = (PreferenceManager.getPlayerCash());
        GameObject[] cashbonus;
        cashbonus = GameObject.FindGameObjectsWithTag("CashBonus");
        // Cash bonuses still in the scene when the level ends join the run's cash before it is
        // banked: 500 saved, 40 picked up and 60 in bonuses saves 600.
        foreach (GameObject sbonus in cashbonus)
        {
            collectedCash += sbonus.GetComponent<Bonus>().value;
        }
        
        PreferenceManager.setPlayerCash(prevCash + collectedCash);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:Mission" + Constants.Selected_Level + ":Success");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":Success");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "Castle", "MissionComplete", "Mission" + Constants.Selected_Level, 0);

        // The saved level only moves forward when the player beats the highest one unlocked: with
        // 5 saved, finishing 3 keeps 5 and finishing 5 saves 6.
        if (Constants.SelectedGameMode == Constants.GAME_MODE.ESCAPE)
        {
            if (PreferenceManager.getEscapeLevel() == Constants.Selected_Level)
            {
                PreferenceManager.setEscapeLevel(PreferenceManager.getEscapeLevel() + 1);
            }
        }
        else if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
        {
            if (PreferenceManager.getRiotLevel() == Constants.Selected_Level)
            {
                PreferenceManager.setRiotLevel(PreferenceManager.getRiotLevel() + 1);
            }
        }

        StartCoroutine(showLvlCompleteAfterDelay(isescapelevel));
    }


    /// <summary>
    /// Clearing isGameOver here stops the still-running countdown from failing the level when it
    /// expires. With a camera effect and shouldRotateCamera set, rotateCamera shows the panel;
    /// otherwise the panel appears after 3.5 s.
    /// </summary>
    IEnumerator showLvlCompleteAfterDelay(bool isescapelevel)
    {
        setLevelOver();
        Constants.isGameOver = false;
        hudItems.SetActive(false);
        
        if (cameraEffect != null && Constants.shouldRotateCamera)
        {			
            cameraEffect.SetActive (true);
            RotateCameraInvoker();
            yield return new WaitForSeconds (0.1f);
            player.GetComponent<Animator>().SetInteger("State", 20);

        }
        else
        {
            
			yield return new WaitForSeconds (3.5f);

			// A Constants.level of 0 never triggers the level-up screen. After showing it, the
			// value is synced to the saved XP level so the screen appears once.
			if (Constants.level < PreferenceManager.getXP_LEVEL () && Constants.level != 0) {
				ShowLevelUpScreen (PreferenceManager.getXP_LEVEL());
				Constants.level = PreferenceManager.getXP_LEVEL ();
			}
            levelFailComplete.gameObject.SetActive(true);
            levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0f);
        }
    }


	/// <summary>
	/// Restores normal speed; also the completion callback of the fail-screen spin.
	/// </summary>
	void resetTimeScale(){
		Time.timeScale = 1f;
	}
	private void SlowZoom(){
		LeanTween.rotateX (cameraEffect, 11.26f, 0.5f).onComplete += RotateCameraInvoker;
	}

	/// <summary>
	/// Parameterless wrapper so a tween completion callback can start rotateCamera.
	/// </summary>
	private void RotateCameraInvoker(){
		StartCoroutine(rotateCamera());
	}

	/// <summary>
	/// Time stays at 0.2 through both waits, so the 0.1 s and 1 s waits take about 0.5 s and 5 s of
	/// real time before the complete panel slides in.
	/// </summary>
	IEnumerator rotateCamera(){
		Time.timeScale=0.2f;
		iTween.RotateBy(cameraEffect, iTween.Hash("y",0.6f,"time",3.0f));

		yield return new WaitForSeconds (0.1f);
		if (Constants.level < PreferenceManager.getXP_LEVEL () && Constants.level != 0) {
			ShowLevelUpScreen (PreferenceManager.getXP_LEVEL());
			Constants.level = PreferenceManager.getXP_LEVEL ();
		}
		yield return new WaitForSeconds (1f);

		levelFailComplete.gameObject.SetActive(true);
        levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0f);
    }
		

	/// <summary>
	/// Back-key pause: unlike OnPausePressed, it pauses at once and doesn't check missionStarted.
	/// </summary>
	public void onBackPause(){
		Methods.pauseGame();
        hudItems.SetActive(false);
        pausePanel_.MoveToPostion(0, false, 0f);
        if (fireButtons != null)
            fireButtons.SetActive(false);
	}

    void OnLevelUpContinuePressed()
    {
        LevelUp.MoveToPostion(1, false, 0f, delegate ()
        {
            
        });
    }

	/// <summary>
	/// The rate prompt replaces the fail/complete panel only for players who haven't rated and have
	/// reached level 3 or above; other cases just set the value text.
	/// </summary>
	private void ShowLevelUpScreen(int level)
	{
		levelUpScreenVal.text = level.ToString();
		if(PreferenceManager.HasRatedUs == false && level >= 3)
		{
			Methods.playSound(levelUpSound);
			Invoke ("ResumeBgMusic", 5.0f);
			RateUs.MoveToPostion(0, false, 0f);
			levelFailComplete.SetActive (false);
		}
	}

	public void ResumeBgMusic()
	{
		GameObject bgMsc = GameObject.FindGameObjectWithTag ("BackGroundMusic");
		if (bgMsc) {
			bgMsc.GetComponent<AudioSource> ().volume = 0.69f;
		}
	}

	/// <summary>
	/// Yes and No both mark the game as rated so the prompt isn't shown again; Later only hides it.
	/// </summary>
	private void RateUsYES()
	{
		PreferenceManager.HasRatedUs = true;
		Application.OpenURL (Constants.APP_RATING_LINK_URL);
	}

	private void RateUsNO()
	{
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1, false, 0f);
	}

	private void RateUsLATER()
	{
		RateUs.MoveToPostion(1, false, 0f);
	}

    /// <summary>
    /// Shows an ad, then restores the player to 100 health with a full bar and hides the fail
    /// screen. It also re-enables the controls and clears the enemies' hudOverride.
    /// </summary>
    void OnRevivePressed()
    {
        hideWinFail();
		showAd();
        player.GetComponent<Animator>().SetInteger("State", 0);
        player.GetComponent<Animator>().SetTrigger("Revive");
		player.GetComponent<HealthController>().health = 100f;
		onPlayerHit(100f, 100f);
		if (cameraEffect2 != null) {
			cameraEffect2.SetActive (false);
		}
        levelFailComplete.SetActive (false);

		hudItems.SetActive(true);
		player.GetComponent<Controller3DExample> ().enabled = true;

		player.GetComponent<Controller3DExample>().ReLivePlayerAnim();

		player.GetComponent<Controller3DExample>().isDead = false;

        player.GetComponent<CharacterController>().enabled = true;
        GameObject[] Enemies;
        Enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        foreach (GameObject Enemy in Enemies)
        {
            Enemy.GetComponent<AIController>().hudOverride = false;
        }
        // StartCoroutine runs each timer to its first yield at once, so the assignments below
        // override what the restarted coroutines set. The countdown becomes 300 s and shows 05:00
        // on its next tick, and the bar refills to drain over 300 s.
        StopCoroutine("startTimer");
        StartCoroutine("startTimer");
        StopCoroutine("TimerProgress");
        StartCoroutine("TimerProgress");
        i_timerBar = 1;
        TimeToComplete_Timer = 300;
        rate = 1f / (TimeToComplete_Timer * 1f);
        // Loads the next interstitial 10 s later.
        Invoke ("loadAd", 10f);
    }

	void loadAd()
	{
		AdManager.LoadMopub();
	}

	void ShowReviveAd()
	{
	}



    /// <summary>
    /// Frees every MainControlDoors rigidbody so the gates can move, then plays the door sound
    /// found by tag.
    /// </summary>
    void OpenJailDoors()
    {
        GameObject[] gate;
        gate = GameObject.FindGameObjectsWithTag("MainControlDoors");
        foreach (GameObject sGate in gate)
        {
            sGate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        GameObject.FindGameObjectWithTag("JailDoorSound").GetComponent<AudioSource>().Play();

    }


    /// <summary>
    /// Blinks the player five times. Each round hides both meshes for 0.5 s and shows them for 0.5
    /// s, about 5 s in all after the 0.1 s start delay, with the character controller disabled
    /// throughout.
    /// </summary>
    IEnumerator Wait_Blinker()
    {
        
        yield return new WaitForSeconds(0.1f);
        int counter = 5;
        player.GetComponent<CharacterController>().enabled = false;

       
        while (counter > 0)
        {
            Debug.Log("Wait");
            person_body_mesh.enabled = false;
            person_cap_mesh.enabled = false;
            yield return new WaitForSeconds(.5f);
            person_body_mesh.enabled = true;
            person_cap_mesh.enabled = true;
            yield return new WaitForSeconds(.5f);
            counter--;
        }
        player.GetComponent<CharacterController>().enabled = true;


    }

    /// <summary>
    /// Silences the audio source on every object tagged LaserFence.
    /// </summary>
    private void stopLaserBuzzSound()
    {
        GameObject[] gate;
        gate = GameObject.FindGameObjectsWithTag("LaserFence");
        foreach (GameObject sGate in gate)
        {
            sGate.GetComponent<AudioSource>().Stop();
        }
    }

}
