/*
 * Runs one level of the shooter scene. Start either sets up the step-by-step tutorial or picks a
 * random start point and mission target. The mission screen's OK button starts play by clearing
 * GameConstant.isEnd and spawning zombies every five seconds. While isEnd is false, Update
 * refreshes the health, ammo and kill labels and calls GameChecker, which sets isEnd on time up, a
 * cleared target or death, so the end checks run only once. Win and loss hide the controls after a
 * second, show ads when enabled and load the next scene. Pause, store and medic popups freeze play
 * through Time.timeScale, and the buttons that close them restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    //AIMING
    public Transform playerTransform;
    public FPSPlayer playerScript;

    //Sound
    public AudioSource HealthRefilSound;
    public AudioSource HealthLowSound;
    public AudioSource buttonClick;
    public AudioSource bgSound;

    public GameObject player;
    public Text zombiesText;
    /// <summary>
    /// Keeps the starting mission total for the kill label and the spawn cap, while
    /// GameConstant.zombiesToKill is the value GameChecker tests against zero.
    /// </summary>
    private int zombiesInt;
    public GameObject missionScreen;
    public GameObject pauseScreen;
    public GameObject loadingScreen;

    public Text missionNo;
    public Text missionDetail;
    public Text sensitivitytext;

    public Image lifeImage;
    public GameObject control;
    public GameObject weapons;
    public Text bullets;
    public GameObject ZoomButton, fireButton, mainCamera;

    public GameObject lifeRefilerButton;
    /// <summary>
    /// True means the low-health warning may fire, so the sound plays once per drop to 50 or below
    /// rather than every frame.
    /// </summary>
    private bool lifeRefilButtonChecker;

    public GameObject gameplayStore;
    public Text medicsXtext;
    public GameObject noMoreMedicsStatement;

    public GameObject zombies;
    /// <summary>
    /// Created in Start as the parent of every spawned zombie; its child count limits how many
    /// spawned zombies exist at once.
    /// </summary>
    private GameObject parentGameonject;
    public GameObject joyStick;
    private int spawnInt;

    /// <summary>
    /// Hit points read in Start, used as the full-health value for the health bar.
    /// </summary>
    private float playerLifeDivider;
    public Text medicsText;

    public GameObject tutorialScreen;
    public GameObject skipTutorialButton;
    public Text nextButtonText;
    private int tutorialInt;
    public GameObject map;
    public Text tutorialStatement;
    public GameObject otherScreen;

    public GameObject runButton;
    public GameObject mediPack;
    private GameObject menuSound;

    public GameObject freeModePositions;
    /// <summary>
    /// Start point index picked in GamePlayManagerFreeMode; checkTarget reads spawn points from the
    /// same child group.
    /// </summary>
    private int freeModeRand;
    private Transform freeModeSpawningPosition;
    /// <summary>
    /// Zombies spawned so far; once it reaches zombiesInt, spawning stops even if some have been
    /// killed.
    /// </summary>
    private int zombiesSpawnCount;
    //Google Analytics
    public GoogleAnalyticsV4 gA;

    //============================================================
    #region Start

    //Awake
    void Awake()
    {
        // An Ads value of 0 turns ads on, so interstitials are fetched in Awake to be ready when
        // the level ends; rewarded video is fetched either way.
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.FetchStaticInterstitial();
            AdsManagerKG.FetchVideoInterstitial();
        }
        AdsManagerKG.FetchRewardedVideoInterstitial();
    }

    // Use this for initialization
    void Start()
    {
        //Admob
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.HideBanner();
        }

        // Tutorial 0 means the tutorial has not been finished or skipped; skipTutorial stores 1.
        if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
           
                // The tutorial always uses the first start point instead of a random one.
                player.transform.position = freeModePositions.transform.GetChild(0).transform.position;

                
                //Player in game
                player.SetActive(true);
            
            player.SetActive(true);


            // Hides every control and then shows only the first; onTutorialOk reveals the
            // joystick, run, fire and medic controls one step at a time.
            for (int i= 0; i < control.transform.childCount; i++)
            {
                control.transform.GetChild(i).gameObject.SetActive(false);
            }
            
            
                medicsXtext.text = "x " + PlayerPrefs.GetInt("MedicsBox");
                medicsText.text = "x " + PlayerPrefs.GetInt("MedicsBox");
                
                control.transform.GetChild(0).gameObject.SetActive(true);
                otherScreen.SetActive(false);
                map.SetActive(false);
                // Tutorial pages are children of tutorialScreen indexed by tutorialInt, starting
                // at page 0.
                tutorialInt = 0;
                tutorialScreen.transform.GetChild(tutorialInt).gameObject.SetActive(true);
                tutorialStatement.text = "Change your view by touching the sceen and moving it.";
                tutorialStatement.gameObject.SetActive(true);

        }
        else
        {
            tutorialScreen.SetActive(false);
            skipTutorialButton.SetActive(false);
            nextButtonText.transform.parent.gameObject.SetActive(false);
           
            zombiesSpawnCount = 0;
            // The menu music object is carried over from the intro scene and found by name; it can
            // be absent, hence the check.
            menuSound = GameObject.Find("MenuSound");
            if (menuSound)
            { menuSound.GetComponent<AudioSource>().Pause(); }
            //Free mode Code
                parentGameonject = new GameObject("ParentGameonject");
                medicsXtext.text = "x " + PlayerPrefs.GetInt("MedicsBox");

                lifeRefilButtonChecker = true;
                
                spawnInt = 0;
                GameConstant.zombiesCount = 0;
                GameConstant.headshots = 0;
                GameConstant.timesUp = false;
                // isEnd stays true until OnClickOK, so Update does nothing while the mission
                // screen is up.
                GameConstant.isEnd = true;

                GameConstant.gameOver = false;
                GameConstant.levelClear = false;

                // Sensitivity is stored as one of three steps, 0.05, 0.1 and 0.15, shown as 1x to
                // 3x; any other value leaves the label as it is.
                if (PlayerPrefs.GetFloat("Sensitivity") == 0.05f)
                {
                    sensitivitytext.text = "SENSITIVITY 1 x";
                }
                else if (PlayerPrefs.GetFloat("Sensitivity") == 0.1f)
                {
                    sensitivitytext.text = "SENSITIVITY 2 x";
                }
                else if (PlayerPrefs.GetFloat("Sensitivity") == 0.15f)
                {
                    sensitivitytext.text = "SENSITIVITY 3 x";
                }

                // Places the player, sets zombiesToKill and shows the mission screen whose OK
                // button starts spawning.
                GamePlayManagerFreeMode();
                playerLifeDivider = playerScript.hitPoints;
           
            // Gun index 4 gets a zoom button; every other gun gets the fire button.
            if (PlayerPrefs.GetInt("GunSelected") == 4)
            {
                ZoomButton.SetActive(true);
            }
            else
            {
                ZoomButton.SetActive(false);
                fireButton.SetActive(true);
            }
          
        }
    } 
    #endregion 

    //=====================================================================================
    #region Update
    // Update is called once per frame
    void Update()
    {

       

        // Runs only during play: isEnd is true before OnClickOK and after GameChecker ends the
        // level.
        if (!GameConstant.isEnd)
        {
            medicsText.text = "x " + PlayerPrefs.GetInt("MedicsBox");
            // Example: with 200 starting hit points and 100 left, the bar fills to 0.5.
            lifeImage.fillAmount = playerScript.hitPoints / playerLifeDivider;

            // At 50 or below the warning sound plays and the refill button appears once; rising
            // above 50 hides the button and rearms the latch.
            if (playerScript.hitPoints <= 50 && lifeRefilButtonChecker)
            {
                HealthLowSound.Play();
                lifeRefilButtonChecker = false;
                lifeRefilerButton.SetActive(true);
            }
            else if (playerScript.hitPoints > 50 && !lifeRefilButtonChecker)
            {
                lifeRefilButtonChecker = true;
                lifeRefilerButton.SetActive(false);
            }

            // The selected gun index picks the matching child of weapons, whose bulletsLeft is
            // shown over an unlimited reserve.
            bullets.text = weapons.transform.GetChild(PlayerPrefs.GetInt("GunSelected")).GetComponent<WeaponBehavior>().bulletsLeft + "/∞";
           
            updateKills();
            GameChecker();

        }
        }
        #endregion

    //=========================================================================================
    #region Functions
    //Tutorial Ok
    public void onTutorialOk()
    {

        // Steps run through pages 0 to 4, so tutorialScreen needs at least five children; pressing
        // Done on page 4 ends the tutorial through skipTutorial.
        if (tutorialInt < 4)
        {
            buttonClick.Play();
            tutorialStatement.gameObject.SetActive(false);
            // The current page is hidden before advancing, so only one page shows at a time.
            tutorialScreen.transform.GetChild(tutorialInt).gameObject.SetActive(false);
            tutorialInt++;
            tutorialScreen.transform.GetChild(tutorialInt).gameObject.SetActive(true);

            if (tutorialInt ==1)
            {
                joyStick.SetActive(true);
                tutorialStatement.text = "Touch and move the Joystick in the required direction to move the player.";
            }
            else if (tutorialInt == 2)
            {
                runButton.SetActive(true);
                tutorialStatement.text = "Press the run button to mover Faster.";
            }
            else if( tutorialInt == 3)
            {
                fireButton.SetActive(true);
                tutorialStatement.text = "In order to shoot use the Fire button.";
            }
            else if(tutorialInt == 4)
            {
                tutorialStatement.text = "Use MediPack to refill the Health." ;
                mediPack.SetActive(true);
                // On the last step the next button itself finishes the tutorial, so skip is
                // hidden.
                skipTutorialButton.SetActive(false);
                nextButtonText.text = "Done";
            }

            tutorialStatement.gameObject.SetActive(true);
        }
        else
        {
            skipTutorial();

        }
    }

    public void skipTutorial()
    {
        //Google Analytics
        gA.LogEvent("Tutorial", "Tutorial Skipped", "From Game Play", 1);
        buttonClick.Play();
        // Marks the tutorial done so Start takes the play branch on the next load, then loads the
        // scene at build index 4.
        PlayerPrefs.SetInt("Tutorial", 1);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene(4);
    }

    public void GamePlayManagerFreeMode()
    {

        // Integer Random.Range excludes the upper bound, giving 0 to 3, so freeModePositions needs
        // at least four children, each holding its own spawn points.
        freeModeRand = Random.Range(0, 4);
        player.transform.position = freeModePositions.transform.GetChild(freeModeRand).transform.position;
        player.SetActive(true);

        // Example: level 3 sets a target of 4 kills.
        GameConstant.zombiesToKill = 1 + GameConstant.SelectedLevel;
        missionNo.text = "Mission " + GameConstant.SelectedLevel;
        missionDetail.text = "Locate and Eliminate " + GameConstant.zombiesToKill + " Zombies and stay alive.";
        zombiesInt = GameConstant.zombiesToKill;

        missionScreen.SetActive(true);
       
    }

    //LOADING NEXT SCENE
    public void LoadNextScene()
    {
       
        // Both win and loss use this, so the scene after this one in the build order must handle
        // either result.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    //LOADING PREVIOUS SCENE
    public void LoadPreviousScene()
    {
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    //LOADING CURRENT SCENE
    public void LoadCurrentScene()
    {
       
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    //SUCCESSFUL
    IEnumerator successfulWaiter(float w)
    {
        yield return new WaitForSeconds(w);
        successful();
    }

    //FAILED
    IEnumerator failedWaiter(float w)
    {
        yield return new WaitForSeconds(w);
        failed();
    }

    //GAME CHECKER
    public void GameChecker()
    {
        // Checked in order: time up, target reached, player dead; each branch sets isEnd, so
        // Update stops calling this after the first match.
        if (GameConstant.timesUp == true)
        {
            GameConstant.isEnd = true;
            ControlDeactivation();
            // On time up, failed runs after one second and successful after three.
            StartCoroutine(failedWaiter(1.0f));
            StartCoroutine(successfulWaiter(3.0f));
        }
        else if (GameConstant.zombiesToKill <= 0)
        {
            GameConstant.levelClear = true;
            GameConstant.isEnd = true;
            ControlDeactivation();
            // Health at the moment of winning is kept in GameConstant as a whole number.
            GameConstant.lifeAtEnd = (int)playerScript.hitPoints;
            StartCoroutine(successfulWaiter(3.0f));
        }
        else if (playerScript.hitPoints <= 0)
        {
            GameConstant.isEnd = true;
            GameConstant.gameOver = true;
            ControlDeactivation();
            StartCoroutine(failedWaiter(1.0f));
        }
    }

    //ControlDeactivation
    public void ControlDeactivation()
    {
        // Controls stay usable for one second after the level ends before the whole control panel
        // is hidden.
        StartCoroutine(ControlDeactivationWaiter(1.0f));
    }
    IEnumerator ControlDeactivationWaiter(float w)
    {
        yield return new WaitForSeconds(w);
        control.SetActive(false);
    }

    //SUCCESSFUL
    public void successful()
    {

        // Unlocks a level only when the highest unlocked one was played: with Levels at 2 and
        // level 3 selected, Levels becomes 3, while replaying level 1 changes nothing; a selected
        // level of 999 or more does not advance it.
        if (PlayerPrefs.GetInt("Levels") == GameConstant.SelectedLevel - 1)
        {
            if (GameConstant.SelectedLevel < 999)
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);

        }

        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        LoadNextScene();
    }

    //FAILED
    public void failed()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        LoadNextScene();
    }

    //UPDATE KILLS
    public void updateKills()
    {
        // Kills are shown against the starting target, for example 2/4.
        zombiesText.text = GameConstant.zombiesCount + "/" + zombiesInt;
    }
    public void onClickLifeRefiller()
    {
        buttonClick.Play();
        // A refill needs a kit and a living player below 200 hit points; it sets health to exactly
        // 200 and uses one kit.
        if (PlayerPrefs.GetInt("MedicsBox") > 0 && playerScript.hitPoints < 200 && playerScript.hitPoints >0)
        {
            //Google Analytics
            gA.LogEvent("Game Play", "Medic Used", "From Game Play", 1);
            PlayerPrefs.SetInt("MedicsBox", (PlayerPrefs.GetInt("MedicsBox") - 1));
            medicsXtext.text = "x " + PlayerPrefs.GetInt("MedicsBox");
            playerScript.hitPoints = 200;
            HealthRefilSound.Play();
            lifeRefilButtonChecker = true;
            lifeRefilerButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("MedicsBox") <= 0 )
        {
            // With no kits, play freezes and the store opens with a notice; onClickCross unfreezes
            // it.
            Time.timeScale = 0;
            noMoreMedicsStatement.SetActive(true);
            gameplayStore.SetActive(true);
        }
        // Set even when nothing was used, so if health is still 50 or below, the next frame plays
        // the warning and shows the button again.
        lifeRefilButtonChecker = true;
    }

    public void onClickGameplayStore()
    {
        buttonClick.Play();
        gameplayStore.SetActive(true);
        Time.timeScale = 0;
    }

    public void onClickCross()
    {
        buttonClick.Play();
        Time.timeScale = 1;
        // The kit count is read again on close so the label matches MedicsBox after the store was
        // open.
        medicsXtext.text = "x " + PlayerPrefs.GetInt("MedicsBox");
        noMoreMedicsStatement.SetActive(false);
        gameplayStore.SetActive(false);

    }

    //Onclicking  Sensitivity
    public void onClickSensitivity()
    {
        buttonClick.Play();
        // Cycles 1x, 2x, 3x and back to 1x; a stored value outside the three steps is left
        // unchanged.
        if (PlayerPrefs.GetFloat("Sensitivity") == 0.05f)
        {
            PlayerPrefs.SetFloat("Sensitivity", 0.1f);
            sensitivitytext.text = "SENSITIVITY 2 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 0.1f)
        {
            PlayerPrefs.SetFloat("Sensitivity", 0.15f);
            sensitivitytext.text = "SENSITIVITY 3 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 0.15f)
        {
            PlayerPrefs.SetFloat("Sensitivity", 0.05f);
            sensitivitytext.text = "SENSITIVITY 1 x";
        }
    }

    //CLICKING OK
    public void OnClickOK()
    {
        // Restores time in case a popup froze it, then clears isEnd to start Update's checks.
        Time.timeScale = 1;

        buttonClick.Play();
        missionScreen.SetActive(false);
        bgSound.Play();
        GameConstant.isEnd = false;
        // Spawns at once and every five seconds after; InvokeRepeating runs on scaled time, so it
        // stops while the game is paused.
        InvokeRepeating("spawningFreeMode", 0, 5);
       

    }

    //CLICKING PAUSE
    public void OnClickPause()
    {
        buttonClick.Play();
        bgSound.Pause();
        // menuSound is only looked up in Start's play branch, so in the tutorial it is null and
        // this is skipped.
        if (menuSound)
        { menuSound.GetComponent<AudioSource>().Play(); }
        pauseScreen.SetActive(true);
        Time.timeScale = 0;
    }

    //CLICKING RESUME
    public void OnClickResume()
    {
        Time.timeScale = 1;
        buttonClick.Play();
        bgSound.Pause();
        if (menuSound)
        { menuSound.GetComponent<AudioSource>().Pause(); }
        bgSound.Play();
        pauseScreen.SetActive(false);
    }

    //CLICKING RESTART
    public void OnClickRestart()
    {
        // Time.timeScale carries across scene loads, so it is reset before reloading.
        Time.timeScale = 1;
        loadingScreen.SetActive(true);
        buttonClick.Play();
        //Google Analytics
        string lab = "From GamePlay Level " + GameConstant.SelectedLevel;
        // The level number goes into the label so restarts can be told apart by level.
        gA.LogEvent("Restart", GameConstant.gameMode, lab, 1);
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }
        LoadCurrentScene();
    }

    //CLICKING MAIN MENU
    public void OnClickMainMenu()
    {
        Time.timeScale = 1;
        buttonClick.Play();
        //Google Analytics
        gA.LogEvent("Main Menu", "Pressed Button", "From Game Play", 1);

        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        // The menu is the scene at build index 1, the same one the intro scene loads.
        SceneManager.LoadScene(1);
    }

    //Spawning Function
    void spawningFreeMode()
    {
        // At most five spawned zombies exist at once, and no more than the mission total are ever
        // spawned; with a target of 4, one appears every five seconds until four exist.
        if (parentGameonject.transform.childCount < 5 && zombiesSpawnCount < zombiesInt)
        {
            zombiesSpawnCount++;
            checkTarget();
            // These settings are changed on the template before Instantiate, so each copy starts
            // with path following off and no path.
            zombies.GetComponent<SWS.splineMove>().enabled = false;
            zombies.GetComponent<SWS.splineMove>().pathContainer = null;
            GameObject FreeModeZombies = Instantiate(zombies, freeModeSpawningPosition.position, Quaternion.identity);
            FreeModeZombies.transform.parent = parentGameonject.transform;
            // Each copy's attack and listen ranges are set to 80 after it is created.
            FreeModeZombies.GetComponent<ZombieAI>().attackRange = 80f;
            FreeModeZombies.GetComponent<ZombieAI>().listenRange = 80f;
            FreeModeZombies.SetActive(true);
        }
    }

    public void checkTarget()
    {
        // Picks the spawn point farthest from the player, comparing squared distances to skip
        // square roots; squared distances 9, 25 and 4 pick the second point. With no children, the
        // earlier choice stays.
        float lastDist = 0;
        for (int i=0; i < freeModePositions.transform.GetChild(freeModeRand).childCount; i++)
        {
            GameObject spawnPoint = freeModePositions.transform.GetChild(freeModeRand).transform.GetChild(i).gameObject;

            float distanceTarget = (spawnPoint.transform.position - playerTransform.transform.position).sqrMagnitude;

            if (distanceTarget > lastDist)
            {
                lastDist = distanceTarget;
                freeModeSpawningPosition = spawnPoint.transform;

            }
        }
    }

    #endregion
}
