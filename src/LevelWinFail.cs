/*
 * Fills the end-of-level screen each time it is enabled: it counts a hunt, hides HUD items and
 * shows either the fail branch or the win branch according to Constants.isGameOver. A survival
 * fail shows the last and best kill counts, raises the stored best, adds collected cash to the
 * saved total, and reports kills to a leaderboard when signed in; the report callback may show the
 * toast for 3 seconds. A fail in another mode starts the Revive countdown. A win plays its sound,
 * may hide the menu button and destroys every object tagged HurdleFire.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class LevelWinFail : MonoBehaviour
{
    public TextMesh surenmkilled;
    public TextMesh surMaxKilled;
    public TextMesh cashcollected;
    public AnimateTweenUsingPositionArray MainScreen;
    public AnimateTweenUsingPositionArray BottomArea;
    public AnimateTweenUsingPositionArray loadingScreen;
    public ErrorScreenHandler errorScreen;
    public TextMesh CashReward;	//variables to store refrence of the test
    public TextMesh HeadShots;
    public TextMesh WingShots;
    public TextMesh TotalReward;
    public TextMesh Message;
    public TextMesh totalKP;
    public TextMesh earnedKP;
    public GameObject WinTitle;
    public GameObject LoseTitle;
    public GameObject MenuButton;
    public GameObject RetryButton;
    public GameObject survivalTitle;
    public GameObject HudItems;
    public GameObject GameItems;
    public MouseLook ControlScript;
    public AnimateTweenUsingPositionArray BiteMark;
    public AnimateTweenUsingPositionArray BloodShed;
    public TextMesh StarsEarned;
    public GameObject[] Stars;
    public GameObject MoreTricks;
    public GameObject ReviveButton;
    public TextMesh ReviveTime;
    int reward;
    int xp;
    /// <summary>
    /// Whole-second countdown used by Revive; it is reset to 5 in Start and in every OnEnable.
    /// </summary>
    public float revivetimer = 5;
    private float waitTime = 4f;
    public TextMesh connectingScreenTxt;
    public AudioClip LevelCompleteSound;
    public AudioClip LevelFailSound;
    public GameObject toast;

    private string messageToShowOnConnectionScreen = "Saving";
    // Use this for initialization
    void Start()
    {
        revivetimer = 5;
        // Two seconds after Start, a copy of the toast object is instantiated.
        Invoke("showToast", 2f);

    }

    private void showToast()
    {
        Instantiate(toast);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void SubmitScoreSurvialKills(int KIllS)
    {
        // Reporting happens only for an authenticated local user, and the result arrives in
        // OnSubmitScore.
        if (!Social.localUser.authenticated)
        {
            return;
        }
        Social.ReportScore(KIllS, PlayServicesManager.LEADERBOARD_ID_SURVIVAL_KILLS, OnSubmitScore);
    }

    void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
        if (result)
        {
            // The toast is shown only if, when the callback runs, the stored last kill count is
            // above the stored maximum.
            if (PreferenceManager.getSurvLast() > PreferenceManager.getSurvivalMax())
            {
                StartCoroutine(showHideToast());
            }
        }
    }

    private IEnumerator showHideToast()
    {
        toast.SetActive(true);
        yield return new WaitForSeconds(3f);
        toast.SetActive(false);
    }

    /// <summary>
    /// Raises the stored survival maximum to the last count when the last count is higher; for
    /// example, last 42 and max 30 make the max 42. It then reports if signed in; otherwise it only
    /// starts sign-in, and nothing is reported for this run.
    /// </summary>
    void checkEnemyKillCount()
    {
        int last_kill_count = PreferenceManager.getSurvLast();
        int max_kill_count = PreferenceManager.getSurvivalMax();

        Debug.Log("LevelWinFail : on score submit before check");
        if (last_kill_count > max_kill_count)
        {
            PreferenceManager.setSurvivalMax(last_kill_count);

        }
        if (PlayServicesManager.isSignedIN())
        {
            SubmitScoreSurvialKills(last_kill_count);
            Debug.Log("LevelWinFail : on score submit");
        }
        else
        {
            PlayServicesManager.SignIn();
        }
    }
    /// <summary>
    /// Each pass, while the timer is above 0, it is decremented and shown; otherwise the revive
    /// button is hidden. From 5 the label shows 4, 3, 2, 1, 0, and the button hides on the sixth
    /// pass. The loop keeps ticking every second until the coroutine or its object stops.
    /// </summary>
    public IEnumerator Revive()
    {
        while (true)
        {
            if (revivetimer <= 0)
            {
                ReviveButton.SetActive(false);
            }
            else
            {
                revivetimer--;
                ReviveTime.text = revivetimer.ToString();
            }

            yield return new WaitForSeconds(1);
        }
    }
    void OnEnable()
    {
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        revivetimer = 5;
        // The hunt count goes up on every enable, whether the level was won or failed.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);


        HudItems.SetActive(false);
        SetValues();

    }

    void ShowLevelWinFail()
    {
    }

    IEnumerator ShowAdd()
    {
        yield return new WaitForSeconds(1.5f);
        PreferenceManager.NumberOfTimesGameIsPlayed++;
        PreferenceManager.NumberOfTimesTillSuggestion--;
    }

    void SetValues()
    {
        if (Constants.isGameOver)
        {
            // On a fail, the revive button stays visible only while the MoPub interstitial state
            // is LOADED.
            if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED)
            {
                ReviveButton.SetActive(false);
            }

            if (LevelFailSound != null)
            {
                playSound(LevelFailSound);
            }
            if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
            {
                survivalTitle.SetActive(true);
                surenmkilled.text = PreferenceManager.getSurvLast().ToString();
                Debug.Log("LevelWinFail : on score submit before method");
                // Runs before the max label is set, so that label already includes a raise from
                // this run.
                checkEnemyKillCount();
                surMaxKilled.text = PreferenceManager.getSurvivalMax().ToString();
                cashcollected.text = Constants.cashcollected.ToString();
                // Collected survival cash is added to the saved player cash each time this fail
                // branch runs.
                PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash() + Constants.cashcollected);
            }
            else
            {
                LoseTitle.SetActive(true);
                StartCoroutine(Revive());
            }
            WinTitle.SetActive(false);
        }
        else
        {
            if (LevelCompleteSound != null)
            {
                playSound(LevelCompleteSound);
            }
            LoseTitle.SetActive(false);
            WinTitle.SetActive(true);

            // Below level 6, until the super-move tutorial flag is 1, the menu button is hidden.
            if (Constants.Selected_Level < 6 && PreferenceManager.getSuperMovetutorial() != 1)
            {
                MenuButton.SetActive(false);
            }
            GameObject[] hurdleFires = GameObject.FindGameObjectsWithTag("HurdleFire");
            foreach (GameObject hurdleFire in hurdleFires)
            {
                Destroy(hurdleFire);
            }
        }
    }

    IEnumerator ShowStars()
    {
        // The star count is the sum of three per-level star values for Selected_Level. ShowStars
        // reveals one star every 0.3 s, so Stars needs at least that many entries, and a total
        // under 3 shows MoreTricks.
        int no_of_stars = PreferenceManager.getLevelStars(Constants.Selected_Level, 1) + PreferenceManager.getLevelStars(Constants.Selected_Level, 2) + PreferenceManager.getLevelStars(Constants.Selected_Level, 3);

        for (int i = 0; i < no_of_stars; i++)
        {
            Stars[i].SetActive(true);

            yield return new WaitForSeconds(0.3f);
        }

        if (no_of_stars < 3)
        {
            MoreTricks.SetActive(true);
        }
    }

    private void playSound(AudioClip sound)
    {
        // Needs an AudioSource on this same object.
        gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }




}
