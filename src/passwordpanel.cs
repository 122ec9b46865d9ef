/*
 * Runs a password entry panel: OnBackPressed removes the last character, and CheckPassword
 * compares the entered text with Constants.Password. A match shows the correct text, disables the
 * computer room collider, deactivates the laser fences, slides the panel away after one second and
 * completes the level after two. A mismatch shows the wrong text for half a second, then pauses
 * the game again.
 */
using UnityEngine;

public class passwordpanel : MonoBehaviour
{
	public TextMesh Password;
	public TextMesh Correct;
	public TextMesh Wrong;
    public HintsSerialActivation currentHint;


    AudioSource WrongPassword, CorrectPassword;

    public HudScript hud;

    // Use this for initialization
    void Start()
    {
        WrongPassword = GameObject.FindGameObjectWithTag("WrongPassword").GetComponent<AudioSource>();
        CorrectPassword = GameObject.FindGameObjectWithTag("CorrectPassword").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
   

	}

    void PauseGame()
    {
        Methods.pauseGame();
    }

    void ResumeGame()
    {
        Methods.resumeGame();
    }
    void OnBackPressed()
    {
        if (Password.text.Length > 0)
            Password.text = Password.text.Substring(0, Password.text.Length - 1);
    }

    void CheckPassword()
    {
        // With ignoreCase true, string.Compare returns 0 for text that differs only in letter
        // case, so "ab" matches "AB".
        if (string.Compare(Password.text, Constants.Password, true) == 0)
        {
            Correct.gameObject.SetActive(true);
            CorrectPassword.Play();
            Invoke("DisablePanel", 1.0f);
            GameObject.FindGameObjectWithTag("ComputerRoom").GetComponent<BoxCollider>().enabled = false;
            // FindGameObjectsWithTag returns only active objects, so fences that are already
            // hidden are not found again.
            GameObject[] LaserFences = GameObject.FindGameObjectsWithTag("LaserFence");
            foreach (var LaserFence in LaserFences)
                LaserFence.SetActive(false);
            ResumeGame();
            Invoke("LevelComplete", 2.0f);

        }
        else
        {
            Wrong.gameObject.SetActive(true);
            WrongPassword.Play();
            ResumeGame();
            Invoke("DisableTexts", 0.5f);
        }
    }

    void LevelComplete()
    {
        hud.lvlComplete(true);
    }

    void DisableTexts()
    {
        Wrong.gameObject.SetActive(false);
        PauseGame();
    }

    void DisablePanel()
    {
        gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0);
        Correct.gameObject.SetActive(false);
        ResumeGame();
        // Advances the hint counter once for each correct entry.
        currentHint.currentHintnumber++;

    }

    void BackFromPanel()
    {
        ResumeGame();
        gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0);
        Password.text = string.Empty;
    }
}
