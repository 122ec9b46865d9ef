/*
 * Shows a level button as unlocked, locked or selected from the progress stored in
 * PreferenceManager, reading escape progress or riot progress according to isEscapeLevel.
 * refreshLevel runs at Start and again whenever LevelButtonsInitializer refreshes all buttons.
 * Pressing play stores level in Constants.Selected_Level and asks the menu to load the gameplay
 * scene.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
    
    #region Variables

    public GameObject[] Active_Stars;
    public GameObject activeState;
    public GameObject lockedState;
    private LevelButtonsInitializer initHandler;
    public TextMesh missionNoTxt;
    public int level = 1;
    public bool isEscapeLevel = false;
    /// <summary>
    /// Static, so it is shared by every button; it is raised to the highest unlocked button's
    /// GameObject name read as an int, which means button names must be numeric or int.Parse
    /// throws.
    /// </summary>
    public static int MaxUnlockedLevel = 1;
    public MainMenu menu;

    public GameObject SelectedState;

    #endregion

    void Start()
    {
        refreshLevel();
    }

    public void refreshLevel() {
        if (isEscapeLevel)         
        {
            if (PreferenceManager.getEscapeLevel() >= level)
            {
                activeState.SetActive(true);
                lockedState.SetActive(false);

                // The three star counts are summed, and Active_Stars needs at least that many
                // entries; for example, 1 + 1 + 0 turns on the first two. Stars are only ever
                // turned on here, never off.
                int starsCount = PreferenceManager.getLevelStars(level, 1) + PreferenceManager.getLevelStars(level, 2) + PreferenceManager.getLevelStars(level, 3);

                for (int i = 0; i < starsCount; i++)
                {
                    Active_Stars[i].SetActive(true);
                }

                // On the current escape level the button shows SelectedState instead of
                // activeState.
                if (PreferenceManager.getEscapeLevel() == level)
                {
                    activeState.SetActive(false);
                    SelectedState.SetActive(true);
                }
                if ((int.Parse(gameObject.name) > MaxUnlockedLevel))
                {
                    MaxUnlockedLevel = int.Parse(gameObject.name);
                }
            }
            else
            {
                activeState.SetActive(false);
                lockedState.SetActive(true);
            }
        }
        else
        {
            if (PreferenceManager.getRiotLevel() >= level)
            {
                activeState.SetActive(true);
                lockedState.SetActive(false);

                if ((int.Parse(gameObject.name) > MaxUnlockedLevel))
                {
                    MaxUnlockedLevel = int.Parse(gameObject.name);
                }
            }
            else
            {
                activeState.SetActive(false);
                lockedState.SetActive(true);
            }
        }
    }
    private void OnPlayPressed()
    {
        Constants.Selected_Level = level;
        menu.loadGameplayScene();
    }
}
