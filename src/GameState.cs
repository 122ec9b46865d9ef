/*
 * Bootstrap object that sets global flags, persists across scenes, and then handles the back key.
 * Awake copies DevMode into Constants and prepares a discounted weapon offer when item 3 is
 * unbought. It also reports the app open to MoPub, can wipe PlayerPrefs, starts Google Play Games
 * sign-in after a delay, and loads the Menu scene after 0.1 s. Update sends Escape or P to the
 * menu or to the gameplay HUD, according to Constants.Current_Scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;


public class GameState : MonoBehaviour
{
	/// <summary>
	/// OnApplicationPause ignores pause events in the first 25 real seconds after launch.
	/// </summary>
	const float INIT_TIME                   = 25f;
	
	[SerializeField]
	bool                    clearPrefs;
	
	bool                    doneInit;
	bool                    shownOnce;
	public bool             DevMode;
	private System.DateTime appGoingBG;
	
	void Awake()
	{
		Constants.is_Dev_mode = DevMode;
		if (!PreferenceManager.getitemBought(3)) {
			Constants.discountedWeaponInfo = new WeaponInfo ();
			Constants.discountedWeaponInfo.id = 3;
			Constants.discountedWeaponInfo.name = "Metal Bat";
			Constants.discountedWeaponInfo.buyingAmount = 20;
			Constants.discountedWeaponInfo.discountedbuyingAmount = 10;//heavy tank weapon's cost
			
			if (!PreferenceManager.getIsPromoShown ()) {//weapon promo not shown yet..
				Constants.shouldShowPromoWeapon = true;
			} else {
				Constants.shouldShowPromoWeapon = false;
			}
		}
		
		MoPubAndroid.reportApplicationOpen();
		// Clearing comes after the promo check above, so that check still reads the old prefs.
		if (clearPrefs)
			PlayerPrefs.DeleteAll ();
		
		Input.multiTouchEnabled = true;
		Invoke("loadGameplayScene", 0.1f);

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		StartCoroutine(LoginPlayServices());

		DontDestroyOnLoad(this.gameObject);
	}

	IEnumerator LoginPlayServices() {		
		// Waits 3 seconds, then authenticates only if not already signed in; success sets HasLogIn
		// and loads achievements.
		yield return new WaitForSeconds(3f);
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate((bool success) =>
		                              {
			if(success)
			{
				Debug.Log("GAMESTATE : Log In successfull with google play games");
				PreferenceManager.HasLogIn = true;
				Social.LoadAchievements(OnLoadAC);
			}
			else
			{
				Debug.Log("GAMESTATE : Failed to sign in with Google Play Games.");
			}
		});

	}
	
	public void OnLoadAC (IAchievement[] achievements) {
		Debug.Log ("GPGUI: Loaded Achievements: " + achievements.Length);
	}
	
	void OnEnable()
	{
		Debug.Log ("*********Enable");
	}
	
	void OnDisable()
	{}

	
	private void onAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	void loadGameplayScene()
	{
		Application.LoadLevel("Menu");
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus == false) {
			//Resume
			
		}
		if(Time.realtimeSinceStartup < INIT_TIME)
		{
			Debug.Log("returning, realtime is : " + Time.realtimeSinceStartup);
			return;
		}
		// The first pause event after the startup window only sets doneInit. Later pauses record
		// the time the app went to the background. On resume, shownOnce is set after more than 60
		// s away, or cleared if it was already set.
		if(!doneInit)
			doneInit = true;
		else
		{
			if(!pauseStatus)
			{
				if(!shownOnce)
				{
					if(System.DateTime.Now.Subtract(appGoingBG).TotalSeconds > 60)
					{
						shownOnce = true;
					}
				}
				else
				{
					shownOnce = false;
				}
			}
			else
			{
				appGoingBG = System.DateTime.Now;
			}
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
		{
			// While back is disabled, both keys do nothing.
			if(Constants.isBackButtonDisabled)
				return;
			//MenuScene's back button pressed
			if(Constants.Current_Scene == Constants.Android_Scene.MENU){
				FindObjectOfType<MainMenu>().OnBackButtonPressed();
			}
			//GamePlay Scene's back button pressed
			switch(Constants.Current_Scene)
			{
			// In gameplay, back toggles pause while the level runs and goes to the menu once the
			// level is over.
			case Constants.Android_Scene.GAMEPLAY:
				if(!Constants.getHud ().getLevelOver())
				{
					if(!Methods.isPaused())
					{
						Constants.getHud ().OnPausePressed();
					}
					else
					{
						Constants.getHud ().OnResumePressed();
					}
				}
				else
				{
					Constants.getHud().OnMenuPressed ();
				}
				
				break;
			}
		}


	}
}
