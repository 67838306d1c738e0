/*
 * Runs the main menu. The levels and options panels slide between screen centre and off-screen
 * positions as their buttons toggle them, and each toggle also closes the levels panel or clears
 * showOptions. Level buttons are unlocked up to Menu.levelArrived, and choosing a level hands its
 * number to LoadingCanvas through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject levelsPanel;
    public GameObject optionsPanel;
    private bool showLevels;
    private bool showOptions;
    /// <summary>
    /// Static, so the progress that GameManager raises on completion survives returning to the
    /// menu, though not a restart of the application.
    /// </summary>
    public static int levelArrived;
    public Button[] levelButtons;
    private float screenWidth;
    private float screenHeight;
    
    void Awake()
    {
        // 0 means no level has been reached yet, so level 1 is always open.
        if(levelArrived==0)
        {
            levelArrived = 1;
        }
        for(int i=0;i<levelButtons.Length;i++)
        {
            levelButtons[i].interactable = false;
            // Button i is level i+1, so a levelArrived of 3 enables buttons 0, 1 and 2.
            if(i<levelArrived)
            {
                levelButtons[i].interactable = true;
            }

        }
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
        if(showLevels)
        {
            levelsPanel.transform.position = Vector3.Lerp(levelsPanel.transform.position, new Vector3(screenWidth / 2, screenHeight / 2, 0), 0.4f);
        }
        else
        {
            // A closed levels panel parks at y 2000 and a closed options panel at y -2000. Each
            // eases 40% of the way toward its target every frame.
            levelsPanel.transform.position = Vector3.Lerp(levelsPanel.transform.position, new Vector3(screenWidth / 2, 2000, 0), 0.4f);

        }

        if (showOptions)
        {
            optionsPanel.transform.position = Vector3.Lerp(optionsPanel.transform.position, new Vector3(screenWidth / 2, screenHeight / 2, 0), 0.4f);

        }
        else
        {
            optionsPanel.transform.position = Vector3.Lerp(optionsPanel.transform.position, new Vector3(screenWidth / 2, -2000, 0), 0.4f);
        }
    }

    public void LevelsPanelClick()
    {
        if(showLevels)
        {
            showLevels = false;
        }
        else
        {
            showLevels = true;
        }

        // Any click here hides the options panel, so the two panels are never open at the same
        // time.
        showOptions = false;
    }

    public void OptionsPanelClick()
    {
        showLevels = false;

        if(showOptions)
        {
            showOptions = false;
        }
        else
        {
            showOptions = true;
        }
    }

    public void SelectLevel(int levelIndex)
    {
        // Setting the value after LoadScene still works, because the scene switch happens on a
        // later frame, before LoadingCanvas.Awake reads it.
        SceneManager.LoadScene("LoadingScene");
        LoadingCanvas.targetLevel = levelIndex;
    }

    public void QuitButton()
    {
        Application.Quit();
    }

}
