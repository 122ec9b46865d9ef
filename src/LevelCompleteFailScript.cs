/*
 * Runs the end-of-level panel. Each time the panel is enabled, OnEnable marks the analytics scene,
 * stops enemy audio, starts the stat and button tweens, picks a medal from the level timer, resets
 * the enemy totals, fills in texts and buttons, and may show the rate-us prompt. Retry and Home
 * reload through LoadingScene, while Next raises OnContinuePressed and hides the panel. The tweens
 * use LeanTween's estimated real time rather than scaled game time.
 */
using UnityEngine;
using System;

public class LevelCompleteFailScript : MonoBehaviour {
	
	public RateUsScript rateUs;

	public HudScript hud;
	public PlayerScript player;
	
	/// <summary>
	/// Only initialised and never read in this class.
	/// </summary>
	private bool IslevelFail = true;//determines whether player finished the level
	
	public AudioSource failSound;		//failing sound
	public AudioSource completeSound;	//level complete sound
	
	/*
	 * following values show the constant values to use for cash and coins and later other values
	 */
	 private int Cash = 200;
	 private int Coins = 3;
	 private int PlayerHealth = 100;
	 
	 //score awards for killing enemies
	 private int EnemyScore = 20;
	 private int TankScore = 3;
	 private int HelicopterScore = 2;
	 
	 /// <summary>
	 /// Filled in by setValues from the object tagged SpawnManager.
	 /// </summary>
	 private EnemySpawnManager spawnManager;
	
	//generic delegate functions, used during level complete or fail
	public static event Action OnContinuePressed;
	
	public TextMesh CashText;
	public TextMesh CoinsText;
	public TextMesh PlayerHealthText;

	public TextMesh Plane1KillCount;
	public TextMesh Plane2KillCount;
	public TextMesh Plane3KillCount;
	public TextMesh Plane4KillCount;
	public TextMesh Plane5KillCount;
	public TextMesh Plane6KillCount;
	
	public GameObject WinText;
	public GameObject FailText;
	
	public GameObject btnRetry;
	public GameObject btnContinue;

	public GameObject MedalsRoot;
	public GameObject GoldMedal;
	public GameObject SilverMedal;
	public GameObject BrawnsMedal;
	private Constants.Medals MEDAL;

	//Medals
	public float tweenTime = 0.5f;
	private int counter = 0;

	public tk2dCamera CameraLevelWinFail;

	public GameObject medalParent;
	public GameObject LevelSelectionPanel;
	public GameObject OtherRoot;
	public GameObject[] DestroySections;
	public GameObject[] DestroyText;
	public GameObject Home_Btn;
	public GameObject Continue_Btn;
	public GameObject Retry_Button;

	// Use this for initialization
	void Start () {
		
	}
	
	/*
	 * OnEnable used to show post level statistics, stop enemy sounds and fill in values for cash coins once the
		player completes or fails the level
	 */
	void OnEnable(){
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;	//for Game Analytics
		stopAllEnemySounds();
		counter = 0;
		animateStats ();
		// calculateMedals reads Constants.totalEnemies, so it must run before the next line sets
		// that total to zero.
		MEDAL = calculateMedals(player.timer.stopTime());
		Constants.totalEnemies = 0;
		Constants.totalSpawn = 0;
		setValues();

		// While the player hasn't rated, the counter rises on every panel showing, and the prompt
		// appears on each showing where the counter is a multiple of SHOW_RATEUS_VALUE.
		if (!PreferenceManager.HasRatedUs) {
			Constants.RATEUS_COUNTER++;
			if(Constants.RATEUS_COUNTER%Constants.SHOW_RATEUS_VALUE == 0)
			{
				rateUs.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// With totalEnemies 10 and TIME_PER_KILL 6, the total is 60, so gold needs 30 or less and
	/// silver needs 48 or less; anything slower gets bronze. With zero enemies both limits are 0,
	/// so only a time of 0 or less earns gold.
	/// </summary>
	private Constants.Medals calculateMedals(float levelTime)
	{
		float totalEnemyKillTime =  Constants.totalEnemies * Constants.TIME_PER_KILL;
		float goldMinTime = Mathf.Ceil (totalEnemyKillTime * 0.5f);
		float silverMinTime = Mathf.Ceil (totalEnemyKillTime * 0.8f);
		if (levelTime <= goldMinTime)
						return Constants.Medals.GOLD;
		else if (levelTime <= silverMinTime)
						return Constants.Medals.SILVER;
		else return Constants.Medals.BRONZE;
	}

	/// <summary>
	/// Section i grows to 1.2 scale after a delay of i × 0.5 seconds; each finished tween calls
	/// animDone, so DestroyText must have at least as many entries as DestroySections.
	/// </summary>
	void animateStats(){
		for (int i = 0; i < DestroySections.Length; i++) {
						LeanTween.scale (DestroySections [i].gameObject, new Vector3 (1.2f, 1.2f, 1f), 0.3f)
								.setUseEstimatedTime (true)
								.setDelay (i * 0.5f)
							.setOnComplete (animDone);

				}	
		LeanTween.moveLocalX (Continue_Btn, 109, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 109, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn, -222, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
	}

	/// <summary>
	/// This uses counter rather than the section index; it stays matched because the tweens have
	/// equal length and rising delays, so they finish in order.
	/// </summary>
	void animDone(){
		DestroyText[counter].SetActive (true);
		LeanTween.scale(DestroySections[counter].gameObject, new Vector3(1f, 1f, 1f), 0.1f)
			.setUseEstimatedTime (true);
		counter++;
	}

	void ShowMopub(){
		Debug.Log("****************Mopub");
	}

	/// <summary>
	/// The locals Cash and Coins hide the fields of the same name and stay 0, so both texts show 0
	/// and both PreferenceManager increments add 0.
	/// </summary>
	private void setValues(){
		spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();

		int Cash = 0;

		int Coins = 0;

		CashText.text = Cash.ToString();
		CoinsText.text = Coins.ToString();

		//set winText
		if(Constants.isGameOver){
			Coins = 0;
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
			btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			WinText.gameObject.SetActive(false);
			CoinsText.text = Coins.ToString();
		}else{
			WinText.gameObject.SetActive(true);
			FailText.gameObject.SetActive(false);
			btnRetry.SetActive(false);
			btnContinue.SetActive(true);
			MedalsRoot.gameObject.SetActive(true);
			if (MEDAL == Constants.Medals.BRONZE)
			{
				BrawnsMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if (MEDAL == Constants.Medals.GOLD)
			{
				GoldMedal.gameObject.SetActive(true);
				BrawnsMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if (MEDAL == Constants.Medals.SILVER)
			{
				SilverMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				BrawnsMedal.gameObject.SetActive(false);
			}
			// The medal group drops to y = -70 after a one-second delay; Retry, Home and Next send
			// it back to 240.
			LeanTween.moveY(medalParent, -70, 1.0f).setEase(LeanTweenType.easeInBack).setDelay(1f)
				.setUseEstimatedTime(true);

		}
		PreferenceManager.incrementPlayerCoins(Coins);
		PreferenceManager.incrementPlayerCash(Cash);
		Plane1KillCount.text = Constants.kill_count_classic1.ToString();
		Plane2KillCount.text = Constants.kill_count_classic2.ToString();
		Plane3KillCount.text = Constants.kill_count_planeMg.ToString();
		Plane4KillCount.text = Constants.kill_count_planeRocket.ToString();
		Plane5KillCount.text = Constants.kill_count_copter.ToString();
		Plane6KillCount.text = Constants.kill_count_bomberMirage.ToString();
	}

	/// <summary>
	/// Moves the buttons off screen, resets the shared state and resumes the game, then loads
	/// LoadingScene with "Santa Escape" as its target.
	/// </summary>
	public void OnRetry(){
		LeanTween.moveLocalX (Continue_Btn, 525, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 525, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn, -570, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f)
			.setUseEstimatedTime(true);
		Constants.isGotHit = false;
		Constants.reset ();
		Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		SwitchScreenScript.Target = "Santa Escape";
		Application.LoadLevel ("LoadingScene");
	}

	public void OnHome(){
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f)
			.setUseEstimatedTime(true);
		Constants.isGotHit = false;
		Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		SwitchScreenScript.Target = "Menu";
		Application.LoadLevel ("LoadingScene");
	}

	public void onLevelSelection() {
		LeanTween.moveLocalX (Continue_Btn, 525, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 525, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn, -570, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		Constants.LevelSwitchFromMenu = false;
		LevelSelectionPanel.SetActive (true);
		OtherRoot.SetActive (false);
	}

	/// <summary>
	/// OnContinuePressed fires only when it has subscribers, but the sound stop and panel hide
	/// always run.
	/// </summary>
	public void OnNext(){
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(.1f)
			.setUseEstimatedTime(true);
		Constants.isGotHit = false;
		if(OnContinuePressed != null){
			Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;	//for Game Analytics
			OnContinuePressed();
		}
		Methods.stopSound (completeSound);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Counts the text up from 0 to val over two seconds after a one-second delay, cutting each
	/// step to an int in valueChanged.
	/// </summary>
	private void animateText(TextMesh txt, float val){
		LeanTween.value(gameObject, valueChanged, 0f, val, 2.0f)
			.setUseEstimatedTime(true).setOnUpdateParam(txt).setDelay(1f);
	}

	private void valueChanged(float val, object obj){
		TextMesh t = (TextMesh)obj;
		t.text = (((int)val)).ToString();
	}

	/// <summary>
	/// Finds enemies by the literal tag "enemy" and stops every AudioSource on each of them.
	/// </summary>
	private void stopAllEnemySounds(){
		GameObject[] GO = GameObject.FindGameObjectsWithTag ("enemy");
		for (int i = 0; i < GO.Length; i++) {
			AudioSource[] AS = GO[i].GetComponents<AudioSource>();
			for(int j =0; j < AS.Length; j++){
				Methods.stopSound (AS[j]);
			}
		}
	}
}
