/*
 * Referees a level. Other scripts raise its static flags, and each frame it turns them into a win
 * or a loss and animates the outcome. Completion, from getEnoughIncome or timeOver, slides the
 * completed panel to screen centre and raises Menu.levelArrived. A loss comes from showFace, a
 * score below 100, noLight, or gameOver being set directly by other scripts; it triggers the
 * camera's gameOver animation, activates the face after 2 s and slides in the game-over panel
 * after 3 s. The class also respawns an inactive cat after 10 s and forwards the on-screen jump
 * button to the player's JumpMan.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static bool getEnoughIncome;
    public static bool timeOver;
    public static bool showFace;
    public static bool lowScore;
    public static bool foodCome;
    public static bool noLight;
    public int levelIndex;

    public static bool gameOver;
    public static bool gameCompleted;

    public GameObject gameOverPanel;
    public GameObject gameCompletedPanel;
    
    public GameObject theCat;
    private float catTimer;
    private bool catAlive;

    public string currentAchievement;

    public GameObject foodMan;
    public GameObject gameOverCam;

    public GameObject face;
    float gameOverTimer;
    private float screenWidth;
    private float screenHeight;

    private GameObject player;

    public GameObject showFaceTexture;
    public GameObject lowScoreTexture;
    public GameObject foodComeTexture;
    public GameObject noLightTexture;

    public GameObject theGirl;

    /// <summary>
    /// Static fields keep their values across scene loads, so every level start clears them.
    /// Without this, a retry would begin already won or lost.
    /// </summary>
    void Awake()
    {
        getEnoughIncome = false;
        timeOver = false;
        showFace = false;
        lowScore = false;
        foodCome = false;
        noLight = false;
        gameOver = false;
        gameCompleted = false;
        // The screen size is read once and then used as the panels' centre target.
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The completion and face checks only run while the game is not yet lost.
        if(!gameOver)
        {
            if(getEnoughIncome)
            {
                gameCompleted = true;
            }
             
            if(timeOver)
            {
                gameCompleted = true;
            }

            if(showFace)
            {      
                gameOver = true;
                showFaceTexture.SetActive(true);
            }


        }
        
        if(gameCompleted)
        {
            // Lerp with 0.4 closes 40% of the remaining gap each frame, so the panel eases in. At
            // 1920x1080 the target is (960, 540).
            gameCompletedPanel.transform.position = Vector3.Lerp(gameCompletedPanel.transform.position, new Vector3(screenWidth / 2, screenHeight / 2, 0), 0.4f);
            // The value is only ever raised, so replaying an earlier level never locks later ones.
            if(Menu.levelArrived<levelIndex)
            {
                Menu.levelArrived = levelIndex;
            }
            
        }
        else
        {
            gameCompletedPanel.transform.position = Vector3.Lerp(gameCompletedPanel.transform.position, new Vector3(960, 2000, 0), 0.4f);
        }

        if (gameOver)
        {
            // This runs every frame while lost, so the trigger is set again each frame and
            // gameOverTimer keeps counting.
            Camera.main.GetComponent<Animator>().SetTrigger("gameOver");

            theGirl.layer = LayerMask.NameToLayer("Default");
            GetComponent<AudioSource>().enabled = false;

            gameOverTimer += Time.deltaTime;
            if(gameOverTimer>2)
            {
                face.SetActive(true);
            }
            if(gameOverTimer>3)
            {
                gameOverPanel.transform.position = Vector3.Lerp(gameOverPanel.transform.position, new Vector3(screenWidth / 2, screenHeight / 2, 0), 0.4f);
            }  
        }
        else
        {
            gameOverPanel.transform.position = Vector3.Lerp(gameOverPanel.transform.position, new Vector3(screenWidth / 2, -2000, 0), 0.4f);
        }

        // The lowScore latch keeps this from firing twice, and the check is skipped once the level
        // is completed.
        if(JumpGameManager.score<100&&!lowScore&&!gameCompleted)
        {
            lowScore = true;
            gameOver = true;
            lowScoreTexture.SetActive(true);
        }              
        
        if(theCat!=null)
        {

            // The respawn countdown only runs while the cat is inactive, for example after
            // Cat.Update deactivates it on a fall.
            if(!theCat.gameObject.activeSelf)
            {
                catTimer += Time.deltaTime;
            }

            // After 10 s the cat is reactivated at (0,5,-37) with its timer zeroed, so it waits
            // the full 7 s before it dashes again.
            if(catTimer>10)
            {
                catTimer = 0;
                theCat.SetActive(true);
                theCat.GetComponent<Cat>().timer = 0;
                theCat.transform.position = new Vector3(0,5,-37);
            }
        }
        

        if(foodCome)
        {
            // This runs on every frame that foodCome stays set, re-triggering the camera's move
            // animation each time.
            TakeOutFoodComeIn();
        }

        if(noLight&&!gameCompleted)
        {
            gameOver = true;
            noLightTexture.SetActive(true);
        }


    }

    public void TakeOutFoodComeIn()
    {
        foodMan.SetActive(true);
        Camera.main.GetComponent<Animator>().SetTrigger("move");
        foodComeTexture.SetActive(true);
    }

    public void RetryButton()
    {
        SceneManager.LoadScene( SceneManager.GetActiveScene().name);

    }

    public void QuitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Level n sits at build index n, so the next level is buildIndex + 1. LoadScene switches
    /// scenes on a later frame, so targetLevel is set in time for LoadingCanvas.Awake to read it.
    /// </summary>
    public void NextLevel()
    {     
        Scene currentScene =  SceneManager.GetActiveScene();
        SceneManager.LoadScene("LoadingScene");
        LoadingCanvas.targetLevel = currentScene.buildIndex + 1;
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Both button handlers go to the JumpMan on the Player-tagged object, so touch play uses the
    /// same charge-and-jump path as the space key.
    /// </summary>
    public void FButtonDown()
    {
        player.GetComponent<JumpMan>().FButtonDown();
    }

    public void FButtonUp()
    {
        player.GetComponent<JumpMan>().FButtonUp();
    }


}
