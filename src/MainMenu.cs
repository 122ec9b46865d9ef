/*
 * Runs the main menu: a START view with the play button, a STORE view and a LEVELS view, switched
 * by tweens and a back button. It also has overlay panels for energy, notifications, in-app
 * purchases, level-up and rating. Start shows launch content once, begins a 10-second energy-bar
 * refresh, seeds default progress, and fills XP and currency. If Constants.OnNextPressed is set,
 * Start goes straight into the play flow. Loading gameplay spends energy, slides a panel away,
 * fades to black and loads a scene after 2 seconds. ignoreInput and the panel flags make
 * OnBackButtonPressed close the topmost panel before changing views.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// currentView decides what OnBackButtonPressed does once no overlay panel is open.
    /// </summary>
    public enum View
    {
        START,
        STORE,
        LEVELS,
        MODES
    };

    public enum LevelType
    {
        SERIAL,
        RANDOM,
        SPECIAL,
    };
    public GameObject TopBar;
    public GameObject ModeObj;
    public CameraFade fadeOverlay;
    public GameObject door;
    public GameObject player;
    public GameObject StorePrefab;
    public GameObject StoreScreen;
    public GameObject StoreButton;
    public GameObject PlayButton;
    public GameObject LeaderBoardButton;
    public GameObject energyFillButton;
    public Animator anim;
    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Notification;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray LevelScreen;
    public AnimateTweenUsingPositionArray RiotLevelScreen;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray IAPScreen;
    public TextMesh connectingScreenTxt;
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public TextMesh energyFillText;
    public TextMesh levelNumber;
    public Transform levelBar;
    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;
    public GameObject WeaponLockingItem;
    public TextMesh energyTime;
    public LevelButtonsInitializer levels;
    public LevelType selectedLevelType;
    public View currentView;
    /// <summary>
    /// Set by OnEnergyPressed; the back button closes the energy panel before it looks at
    /// currentView.
    /// </summary>
    private bool isEnergyView;
    /// <summary>
    /// Holds the label's original text from the first time the energy panel opens, so it can be
    /// restored after the full-energy message has replaced it.
    /// </summary>
    private string energyFillDefault;
    private bool isHealthView;
    private bool isLeaderboardView;
    /// <summary>
    /// While set, back is passed to IAPScreenManager.onBACK, and its return value becomes the new
    /// flag.
    /// </summary>
    public bool isIAPView;
    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;
    /// <summary>
    /// While true, OnBackButtonPressed returns at once; it is set during item selection, IAP
    /// opening, level-up and the rating prompt.
    /// </summary>
    private bool ignoreInput;
    private bool isOnConnectingScreen;
    public EnergyBar mEnergyBar;
    public Animator playerAnim;
    public bool isAttacking;
    private bool isShowingConnectingForLeaderboard;
    private bool loadingEnergy;
    /// <summary>
    /// Starting each event with an empty delegate lets it be invoked with no subscribers without a
    /// null check.
    /// </summary>
    public static event Action OnPlayPressed = delegate {};
    public static event Action OnPlayFromStore = delegate {};
    public static event Action OnLevel1Pressed = delegate {};
    public static event Action OnUpgradePressedEvent = delegate {};
    public static event Action OnBackPressed = delegate {};
    public static bool IsTutorialAllowed = false;
    public void SetIgnoreInput(bool flag)
    {
        ignoreInput = flag;
    }
    void setDefaultLevels()
    {
        PreferenceManager.setLevelUnlocked(1);
    }


    // Use this for initialization
    IEnumerator UpdateEnergyBar()
    {
        // Started once from Start, it refreshes the bar every 10 seconds while this object runs
        // coroutines.
        while (true)
        {
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
            yield return new WaitForSeconds(10);
        }
    }
	void Start()
    {
        // Launch content is shown only on the first Start of a run; clearing the flag skips it on
        // later menu visits.
        if (Constants.isFirstGameLaunch)// at game launch
        {
            AdManager.ShowPHContent("game_launch");
            Constants.isFirstGameLaunch = false;
        }
       
       
        StartCoroutine(UpdateEnergyBar());
		fadeOverlay.SetScreenOverlayColor(new Color(0f, 0f, 0f, 0f));

        setDefaultLevels();
		// Item 1 is marked bought on every Start and equipped when the stored equipped item is 0.
		PreferenceManager.setitemBought (1);

		if (PreferenceManager.getItemEquipped() == 0)
        {
			PreferenceManager.setItemEquipped (1);
		}
        Constants.level = PreferenceManager.getXP_LEVEL();
        mEnergyBar.updateBar(EnergyManager.EnergyValue);
        if (!Constants.OnNextPressed)
        {
            GAManager.Instance.LogDesignEvent("SplashStart:MainMenuScreen");
        }
        Constants.reset();
		reloadCash ();
        Constants.Current_Scene = Constants.Android_Scene.MENU;

        int _XPRemaining = 1;
        int _XPPool = 1;
        int _playerLevel = PreferenceManager.getXP_LEVEL(ref _XPRemaining, ref _XPPool);
        levelNumber.text = _playerLevel.ToString();
        // The bar's x-scale is the ratio of the two ref values; for example, 30 and 120 give 0.25.
        // The float casts prevent integer division, which would give 0.
        levelBar.localScale = new Vector3((float)_XPRemaining / (float)_XPPool, 1, 1);
        InAppHandler.initialize ();
		reloadCash ();
        // Arriving with OnNextPressed set goes straight into the play flow, and
        // OnPlayButtonPressed clears the flag at its end.
        if (Constants.OnNextPressed)
        {
            OnPlayButtonPressed();
        }
	}

   
   
    void SetTopBarForRestScreens()
    {
    
    }
	void onStorePressed()
    {
		StorePrefab.GetComponent<NewStoreScript> ().refreshItems ();
		int equippedItem = PreferenceManager.getItemEquipped ();
        // The scroll position is (equipped - 1) * 0.1, with equipped 0 mapped to 0: item 4 gives
        // 0.3, and item 0 gives 0 instead of -0.1.
        StoreScreen.gameObject.GetComponentInChildren<tk2dUIScrollableArea>().SetScrollPercentWithoutEvent((equippedItem - 1 == -1 ? 0 : equippedItem - 1) * 0.1f);

        currentView = View.STORE;
		BackButton.MoveToPostion (0, false, 0);
        PlayButton.SetActive(false);
        LeanTween.rotateZ(StoreScreen, 0, 0.5f).setEase(LeanTweenType.easeOutBack);
        GAManager.Instance.LogDesignEvent("Store");
	}

    public void ItemSelected()
    {
        ignoreInput = true;
        // Blocks back for 0.9 s; the method is invoked by name, so renaming
        // SelectionAnimationEnded breaks the unblock.
        Invoke("SelectionAnimationEnded", 0.9f);
    }

    void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    void OnEnable()
    {
        // These subscriptions are paired with removals in OnDisable, so the static events stop
        // calling this menu while it is disabled.
        AdManager.LoadMopubVideo();
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

	void Update ()
    {
		
    	
   	}    
    public void reloadCash()
    {

        coinCurrency.text = string.Empty + PreferenceManager.getPlayerCoins();
        cashCurrency.text = string.Empty + PreferenceManager.getPlayerCash();
    }

    void AdStatus (bool status)
    {
        print("Ad Status = " + status.ToString());
        // Only a true status sets AdsRemoved; false leaves the stored flag as it was.
        if (status)
            PreferenceManager.AdsRemoved = true;
    }

    void updateCash(int c)
    {
        print("Coins bought" + c.ToString());
		reloadCash ();
		}

    void OnMoreGamePressed()
    {
    }

    public void OnPlayButtonPressed()
    {
        // The door opens to -70 on every path; going back from LEVELS closes it to 0.
        LeanTween.rotateY(door, -70, 1);
        // The first tutorial whose flag is not 1 selects levels 1 to 5 in that order and loads
        // directly, without spending energy. For example, with movement and fight done but fire
        // extinguisher not done, level 3 loads. After all tutorials, a first launch goes through
        // loadGameplayScene, which costs energy.
        if (PreferenceManager.getMovementtutorial() != 1)
        {
            Constants.Selected_Level = 1;
            StartCoroutine(loadLevelAfterDelay());
        }
        else if (PreferenceManager.getFighttutorial() != 1)
        {
            Constants.Selected_Level = 2;
            StartCoroutine(loadLevelAfterDelay());
        }
        else if (PreferenceManager.GetFireExtinguisherTutorial() != 1)
        {
            Constants.Selected_Level = 3;
            StartCoroutine(loadLevelAfterDelay());
        }
        else if (PreferenceManager.getcarttutorial() != 1)
        {
            Constants.Selected_Level = 4;
            StartCoroutine(loadLevelAfterDelay());
        }
        else if (PreferenceManager.getSuperMovetutorial() != 1)
        {
            Constants.Selected_Level = 5;
            StartCoroutine(loadLevelAfterDelay());
        }
        else if (PreferenceManager.isFirstLaunch())
        {
            PreferenceManager.setFirstLaunch();
            Constants.Selected_Level = 1;
            if (!Constants.OnNextPressed)
            {
                GAManager.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu");
            }
            loadGameplayScene();
        }
        else
        {
            TopBar.GetComponent<TopBarManipulator>().SetRestScreenBar();
            if (!Constants.OnNextPressed)
            {
                GAManager.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu");
            }
            currentView = View.LEVELS;
            PlayButton.SetActive(false);
            levels.refreshLevels();
            // The chapter comes from the escape level: up to 10 gives chapter 1, up to 20 gives
            // chapter 2, anything higher gives chapter 3. For example, 15 opens chapter 2.
            int escapeLevel = PreferenceManager.getEscapeLevel();
            if (escapeLevel <= 10)
            {
                levels.Chapter1Call();
            }
            else if (escapeLevel <= 20)
            {
                levels.Chapter2Call();
            }
            else
            {
                levels.Chapter3Call();
            }
            // The mode object appears 0.25 s later; animatemode is invoked by name.
            Invoke("animatemode", 0.25f);
            LevelsMain.MoveToPostion(0, false, 0);
            BackButton.MoveToPostion(0, false, 0.5f);
        }
        GAManager.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:MissionScreen");
        // Clearing the flag stops a later Start from re-entering the play flow.
        Constants.OnNextPressed = false;
    }

    private void enterPlayer()
    {
        player.GetComponentInChildren<EnterExitDoor>().overrideMovement = false;
        player.GetComponent<Controller3DExample1>().togglePosition();
    }

    public void loadGameplayScene()
    {
        
        // Without enough energy, the energy panel opens instead; otherwise energy is spent and the
        // bar is updated before the panel slides.
        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            EnergyManager.UseEnergy();
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
            
            // Which panel slides away depends on the game mode; loading starts only in that
            // tween's completion callback.
            if (Constants.SelectedGameMode == Constants.GAME_MODE.CHASECAST)
            {
                LevelScreen.MoveToPostion(1, false, 0, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                  
                });
            }
            else if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
            {
                RiotLevelScreen.MoveToPostion(1, false, 0, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                });
            }
            else
            {
                LevelsMain.MoveToPostion(1, false, 0, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                });
            }
           
        }
        
        else
        {
            OnEnergyPressed();
        }
    }

    private IEnumerator loadLevelAfterDelay()
    {
        GAManager.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:MissionScreen:Mission" + Constants.Selected_Level);
        // The fade runs over 5 s but the scene loads after 2 s, so loading begins part way through
        // the fade.
        fadeOverlay.StartFade(new Color(0f, 0f, 0f, 1f), 5f);
        yield return new WaitForSeconds(2f);
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        // RIOT loads hintMode directly; other modes go through LoadingScene with the target set on
        // SwitchScreenScript.
        if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
        {
            Application.LoadLevel("hintMode");
            
            
        }else
        {
            SwitchScreenScript.Target = "Santa Escape";
            Application.LoadLevel("LoadingScene");
        }
    }

    void OnAdCoinsPressed()
    {
        
		// In LEVELS, OnPlayButtonPressed has already switched the top bar to the rest-screen
		// style.
		if (currentView != View.LEVELS)
			TopBar.GetComponent<TopBarManipulator> ().SetRestScreenBar ();
        SetIgnoreInput(true);
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.Instance.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        // Input is released only once the panel has finished moving in.
        IAPScreen.MoveToPostion(0, false, 0, () =>
        {
            SetIgnoreInput(false);
        });
    }

   
  

    void OnAdCashPressed()
    {
        SetIgnoreInput(true);
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.Instance.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        // Unlike the coins path, ignoreInput stays true after arrival, and the IAP screen is sent
        // onGetCash.
        IAPScreen.MoveToPostion(0, false, 0, () =>
        {
            IAPScreen.SendMessage("onGetCash");
        });
    }


    public void OnBackButtonPressed()
    {
        print(currentView.ToString());
        // Checked in this order: blocked input, the IAP panel, the energy panel, then the view;
        // from START, back quits the application.
        if (ignoreInput)
            return;
        if (isIAPView)
        {
            isIAPView =  IAPScreen.GetComponent<IAPScreenManager>().onBACK();
            return;
        }
        if (isEnergyView)
        {
            isEnergyView = false;
            Energy.MoveToPostion(1, false, 0);

            return;

        }
        if (currentView == View.START)
        {
            Application.Quit();
        }
        else if (currentView == View.STORE)
        {
            BackButton.MoveToPostion(1, false, 0);
            currentView = View.START;
            PlayButton.SetActive(true);
            LeanTween.rotateZ(StoreScreen, -180, 0.5f).setEase(LeanTweenType.easeOutBack);

            // Leaving the store plays a one-second attack animation and slides the weapon lock
            // item off to x -1000.
            StartCoroutine(attackCoroutine());
			LeanTween.moveLocalX (WeaponLockingItem, -1000, 0.25f);
        }
        else if (currentView == View.LEVELS)
        {
            TopBar.GetComponent<TopBarManipulator>().SetMenuScreenBar(true);
            LeanTween.rotateY(door, 0, 1);
            currentView = View.START;
            LevelsMain.MoveToPostion(1, false, 0, () =>
            {
            });

            PlayButton.SetActive(true);
            BackButton.MoveToPostion(1, false, 0);
        }
    }

    void OnEnergyPressed()
    {
        isEnergyView = true;
        if (energyFillDefault == null)
            energyFillDefault = energyFillText.text;
        energyFillText.text = energyFillDefault;
        // The cast truncates before adding 1; for example, 1250 remaining seconds gives 2 + 1 = 3.
        int _time = (int)(EnergyManager.RemainingSeconds / 600f) + 1;
        energyTime.text = _time.ToString();
        // The refill button shows only below 10; at exactly 10 the text changes to the full
        // message and the time is blanked.
        energyFillButton.SetActive(EnergyManager.EnergyValue < 10f);

        if (EnergyManager.EnergyValue == 10f)
        {
            energyFillText.text = "YOUR ENERGY IS CURRENTLY FULL";
            energyTime.text = " ";
        }
        Energy.MoveToPostion(0, false, 0);
    }

    void OnEnergyRefillPressed()
    {
        // A refill needs a loaded interstitial: the video is shown, energy is increased, the panel
        // closes and a sound plays. Otherwise a notification appears and the energy panel closes.
        if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
        {
            AdManager.ShowMopubVideo();
            EnergyManager.incEnergy();

            OnEnergyRefillCanceled();
            Methods.playSound(energyRefillSound);
        
        }
        else
        {
            Notification.MoveToPostion(0, false, 0);
            OnEnergyRefillCanceled();
        }
    }

    void OnEnergyRefillCanceled()
    {
        Energy.MoveToPostion(1, false, 0);
        mEnergyBar.updateBar(EnergyManager.EnergyValue);
    }

    void onNotificationCanceled()
    {
        Notification.MoveToPostion(1, false, 0);
        // Dismissing the notification reopens the energy panel.
        OnEnergyPressed();
    }

    void onNotificationRetryPressed()
    {
        Notification.MoveToPostion(1, false, 0);
        // Retry closes the notification and attempts the refill again after 1 s, invoked by name.
        Invoke("OnEnergyRefillPressed", 1);
    }
    
  

    void OnLevelUpContinuePressed()
    {
        SetIgnoreInput(false);
        // After the level-up panel leaves, the rating prompt opens only if the player has not
        // rated and the XP level is 2 or 5; input is blocked again while it shows.
        LevelUp.MoveToPostion(1, false, 0, () =>
        {
            if (!PreferenceManager.HasRatedUs)
            {
                if (PreferenceManager.getXP_LEVEL() == 2 || PreferenceManager.getXP_LEVEL() == 5)
                {
                    RateUs.MoveToPostion(0, false, 0);
                    SetIgnoreInput(true);
                }
            }
        });
    }
    void ShowLevelUpScreen(int level)
    {
        SetIgnoreInput(true);
        levelUpScreenVal.text = level.ToString();
        LevelUp.MoveToPostion(0, false, 0);
        Methods.playSound(levelUpSound);
      
    }

    void RateUsYES()
    {
        PreferenceManager.HasRatedUs = true;
        RateUs.MoveToPostion(1, false, 0);
        SetIgnoreInput(false);
        Application.OpenURL(Constants.APP_RATING_LINK_URL);
    }
    void RateUsNO()
    {
        PreferenceManager.HasRatedUs = true;
        RateUs.MoveToPostion(1, false, 0);
        SetIgnoreInput(false);
    }
    /// <summary>
    /// YES and NO both set HasRatedUs, which stops the prompt in OnLevelUpContinuePressed; LATER
    /// leaves it unset, so it can appear at the next qualifying level.
    /// </summary>
    void RateUsLATER()
    {
        RateUs.MoveToPostion(1, false, 0);
        SetIgnoreInput(false);
    }
    IEnumerator attackCoroutine()
    {
        // Holds the Attacking animator bool true for 1 s, then OnAttackEnd clears it and resets
        // AttackVal to 0.
        OnAttackStart();
        yield return new WaitForSeconds(1f);
        OnAttackEnd();
    }
    public void OnAttackStart()
    {
        isAttacking = true;
       
        UpdateAttackStateMachine();
    }

    public void OnAttackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal", 0); // reset the training attack
    }

    void UpdateAttackStateMachine()
    {
        Debug.Log("playerAnim.GetFloat('AttackVal'): " + playerAnim.GetFloat("AttackVal"));
        playerAnim.SetBool("Attacking", isAttacking);
    }

    public void animatemode()
    {
        ModeObj.SetActive(true);
    }

    public void OnLeaderboardPressed()
    {
        PlayServicesManager.ShowLeaderboard();
    }

    

    
	
}
