/*
 * Shows level buttons in chapters of ten: indices 0–9 belong to chapter 1, 10–19 to chapter 2, and
 * 20–29 to chapter 3. Start refreshes every button and then starts the reveal coroutine. Each
 * chapter call shows only that chapter's buttons and gives the visible tabs their sprites, "btn"
 * for the chosen chapter and "button-up" for the others.
 */
using UnityEngine;
using System.Collections;

public class LevelButtonsInitializer : MonoBehaviour {
    
    #region Variables

    public GameObject chap1;
    public GameObject chap2;
    public GameObject chap3;

    private int selectedLevel;
    public LevelButtonController[] levels;
    public bool isEscapeLevel;
    #endregion
    #region Functions on Generic Events

    // START is called on the frame when a script is enabled just before any of the Update methods is called the first time.
    private void Start()
    {		
        refreshLevels();
        StartCoroutine(Call_1_Wait());
    }

    #endregion

    #region UD Functions

    public void refreshLevels()
    {
        foreach (LevelButtonController level in levels)
        {
            level.refreshLevel();
        }
    }

    #endregion
    /// <summary>
    /// Waits one second, then, if escape progress is at most 10, reveals the first ten buttons one
    /// every 0.2 seconds, about two seconds for all ten, and hides the rest. Otherwise it leaves
    /// button visibility alone but still highlights the chapter 1 tab.
    /// </summary>
    IEnumerator Call_1_Wait() {
        yield return new WaitForSeconds(1f);
        int CurrentLevel = PreferenceManager.getEscapeLevel();

        // This reads escape progress whatever isEscapeLevel is set to.
        if (CurrentLevel <= 10)
        {
            for (int i = 0; i < levels.Length; i++)
            {
                if (i < 10)
                {
                    levels[i].gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    levels[i].gameObject.SetActive(false);
                }

            }
        }

        // A tab that is null or inactive is skipped and keeps its current sprite.
        if ((chap1 != null) && (chap1.activeSelf))
        {
            chap1.GetComponent<tk2dSprite>().SetSprite("btn");
        }
        if ((chap2 != null) && (chap2.activeSelf))
        {
            chap2.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
        if ((chap3 != null) && (chap3.activeSelf))
        {
            chap3.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
    }
    public void Chapter1Call() {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i < 10)
            {
                levels[i].gameObject.SetActive(true);
            }
            else
            {
                levels[i].gameObject.SetActive(false);
            }
        }

        if ((chap1 != null) && (chap1.activeSelf))
        {
            chap1.GetComponent<tk2dSprite>().SetSprite("btn");
        }
        if ((chap2 != null) && (chap2.activeSelf))
        {
            chap2.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
        if ((chap3 != null) && (chap3.activeSelf))
        {
            chap3.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
    }
    
    /// <summary>
    /// With 25 buttons, indices 10–19 are shown, while 0–9 and 20–24 are hidden.
    /// </summary>
    public void Chapter2Call() {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i >= 10 && i < 20)
            {
                levels[i].gameObject.SetActive(true);
            }
            else
            {
                levels[i].gameObject.SetActive(false);
            }
        }


        if ((chap2 != null) && (chap2.activeSelf))
        {
            chap2.GetComponent<tk2dSprite>().SetSprite("btn");
        }
        if ((chap1 != null) && (chap1.activeSelf))
        {
            chap1.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
        if ((chap3 != null) && (chap3.activeSelf))
        {
            chap3.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
    }
    /// <summary>
    /// Shows indices 20–29 only; buttons from index 30 onward stay hidden in every chapter.
    /// </summary>
    public void Chapter3Call()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i >= 20 && i < 30)
            {
                levels[i].gameObject.SetActive(true);
            }
            else
            {
                levels[i].gameObject.SetActive(false);
            }
        }


        if ((chap1 != null) && (chap1.activeSelf))
        {
            chap1.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
        if ((chap2 != null) && (chap2.activeSelf))
        {
            chap2.GetComponent<tk2dSprite>().SetSprite("button-up");
        }
        if ((chap3 != null) && (chap3.activeSelf))
        {
            chap3.GetComponent<tk2dSprite>().SetSprite("btn");
        }
    }
}
