/*
 * Runs one archery hunting level and the menus around it. Start fills three per-season mission
 * arrays from the children of SeasonMissionsParents and, a second later, shows the star total and
 * season unlocks. StartGamePlay picks a terrain and a level component (_lvl) by season and 1-based
 * level number, then swaps menu objects for gameplay objects. AddScore and MissNotifier update the
 * counters during play, and GameOver checks them against _lvl's targets to award stars and coins
 * in PlayerPrefs. RestartGame, nextLevelLoad and BackToMenu clear arrows and counters, while Pause
 * and resumeGame toggle Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("UI Elements")]
    public Button[] HuntingSeasonButtons;
    public GameObject[] seasonLockImages;
    public Text GameStartInfoDialogText;
    public Text GameOverInfoText;
    public Text GameOverStatusText;
    public GameObject gamePlayCameras;
    public Text pauseHuntDetails;

    public Image HuntTimerFillImage; 
    /// <summary>
    /// Set to Time.time whenever a level is started, restarted or advanced.
    /// </summary>
    private float timeToHunt;
    private string hitRequired;


    [HideInInspector]
    public string GameStatus;
    public GameObject gameOverMenuButton;
    public GameObject gameOverRestartButton;
    public Text gamePlayHuntDetailText;

    [HideInInspector]
    public AnimalBehavour _animal;
    public Text coinsMainMenu; // var to update coins on main Menu

    public GameObject LoadingScreen;
    public GameObject[] SeasonLockImages; // images to be unlocked after getting required stars
    public GameObject[] EventsLockImages; // images to be unlocked after getting required stars

    public GameObject MainMenu; // contains all main menu elements
    public GameObject SeasonEventsMenu; // contains Season missions and special events
    public GameObject HuntEventsMenu;

    public GameObject huntTypeSelectionMenu;  //hunt type selection
   public Text[] starTexts;
    public Text totalStarsText;

    [Header("Game Play Variables")]
    public Text AddOrMissText;
    public Text scoreText; //score
    public Text scoreNotifier;

    [HideInInspector]
    public int arrowsCount;
    public Text ArrowsCountText;
    public Text WindSpeedText;
    public Text NotificationText;
    public Image windDirectionImage;
    /// <summary>
    /// Index 0 is shown for negative wind, index 1 for zero or positive wind.
    /// </summary>
    public Sprite[] windDirectionSprites;
    public Text descriptionText; // this text contains description for the required hunt as per game played mode

    [Header("Levels Required Variables")]
    public GameObject[] SeasonMissionsParents;
    public level[] Season1Missions;
    public level[] Season2Missions;
    public level[] Season3Missions;

    [HideInInspector]
    public int highScore;

    [HideInInspector]
    public int distance;

    [HideInInspector]
    public int targetScore;

    [HideInInspector]
    public int dontMiss;
    [HideInInspector]
    public int BullsEye;

    [HideInInspector]
    public string helpDescription;

    [HideInInspector]
    public float windSpeed;

    [Header("Other Required Components")]
    public SoundManager _SM;
    public GameObject[] GamePlayStartObjects;
    public GameObject[] MainMenuObjects; // menu objects removed on Start Gameplay
    public CameraControll _CC; // main menu animation controller
    public Image[] newGameImages; // first time playing the game
    public Sprite continueButtonSprite;
    public PlayerBehavour[] _PBs; //Array of Player Behavour Selected Bow 
    public PlayerBehavour _PB; // selected player behavour instance
    public GameObject[] terrains; // all terrains available in the game

    [HideInInspector]
    public int score;
    [HideInInspector]
    public int missedArrows;
    [HideInInspector]
    public int bullseyecount;
    [HideInInspector]
    public int starsPlayerHas;
    [HideInInspector]
    public int extraArrowsGiven; // extra arrows given after hitting bullseye

   
    [Header("Game Over Items")]
    public GameObject[] GameOverScreens; // total three game over screens for: finished, yet to finish and success
    public Text GameOverRewardText; // Text on game over screen : reward
    public Text GameOverTitleText; // Text on game over screen : title
    public Text GameOverSuccessScore; // Score on game over screen on succeess game level completed
    public Text GameOverFailedScore; // Score on game over screen on fail game level failed
    public Image GameOverRequiredScoreImage; //image of a star which is fixed on game over screen
    public Image GameOverBullseyeRequiredImage;
    public Image GameOverDontMissRequiredImage;
    /// <summary>
    /// Index 0 is the off star and index 1 the on star, as GameOver assigns them.
    /// </summary>
    public Sprite[] StarOffOnSprites; // on and off star sprites
    public GameObject gameOverNextButton; // if next level is available then it will become visible or active on Game Over Screen
    public GameObject gameOverRestarButton; // restart the level on game over screen
    public GameObject pauseRestartButton;
    public GameObject resetButtonGamePlay;

    [Header("Pause Menu Items")]
    public GameObject pauseMenu;
    public Text pauseLevelnumberText;
    public Text pauseRequiredScoreText;
    public Text pauseBullseyeRequiredText;
    public Text pauseDontMissRequiredText;


    public bool isPaused; // if game is in  pause state
    public bool isGamePlay; // if game is in play state
    /// <summary>
    /// Set by gameModeSelect; Pause compares it with "Contract".
    /// </summary>
    private string currentGameMode;

    /// <summary>
    /// Loaded from the "Coins" key with 300 as the default when nothing is saved.
    /// </summary>
    public int playerCoins; // player golden coins

    private int EventLevelNumber; // may be used to save levels for giving rewards on levels
    private int SeasonLevelNumber; // may be used to save levels for giving rewards on levels

    private bool isBodyPartHit;
    /// <summary>
    /// Level being played, set in StartGamePlay; setPauseMenuDetails, GameOver, RestartGame,
    /// nextLevelLoad, newRandomWindSpeed and AddScore all read it, so StartGamePlay must run first.
    /// </summary>
    private level _lvl;

    private bool isAlertMeterOn;

    /// <summary>
    /// Fills each season's array in hierarchy order, so index i holds child i and StartGamePlay's
    /// level number n maps to child n-1. A child without a level component leaves a null entry.
    /// </summary>
    void setMissionArray()
    {
        Season1Missions = new level[SeasonMissionsParents[0].transform.childCount];
        Season2Missions = new level[SeasonMissionsParents[1].transform.childCount];
        Season3Missions = new level[SeasonMissionsParents[2].transform.childCount];

        for (int i = 0; i < SeasonMissionsParents[0].transform.childCount; i++)
        {

            Season1Missions[i] = SeasonMissionsParents[0].transform.GetChild(i).GetComponent<level>();
        }
        for (int i = 0; i < SeasonMissionsParents[1].transform.childCount; i++)
        {

            Season2Missions[i] = SeasonMissionsParents[1].transform.GetChild(i).GetComponent<level>();
        }
        for (int i = 0; i < SeasonMissionsParents[2].transform.childCount; i++)
        {

            Season3Missions[i] = SeasonMissionsParents[2].transform.GetChild(i).GetComponent<level>();
        }



        // Deferred by one second so star text and level buttons refresh after the missions exist.
        // starsPlayerHas is not read from PlayerPrefs: each level's Start adds its saved stars to
        // it, so the saved total is rebuilt from the levels.
        Invoke("starsUpdateXX", 1f);
    }




    /// <summary>
    /// Adds to the saved value, not the in-memory one: a saved 40 plus addStars 3 stores 43 and
    /// shows it on every star text.
    /// </summary>
    public void updateStars(int addStars)
    {
        starsPlayerHas = PlayerPrefs.GetInt("stars", 0);
        starsPlayerHas = starsPlayerHas + addStars;
        PlayerPrefs.SetInt("stars", starsPlayerHas);
        for (int i = 0; i < starTexts.Length; i++)
        {
            starTexts[i].text = starsPlayerHas.ToString();
        }

    }
    /// <summary>
    /// Reloads the total from PlayerPrefs and shows it without changing the saved value.
    /// </summary>
    public void updateStars()
    {
        starsPlayerHas = PlayerPrefs.GetInt("stars", 0);
        for (int i = 0; i < starTexts.Length; i++)
        {
            starTexts[i].text = starsPlayerHas.ToString();
        }

    }
    /// <summary>
    /// Works the other way from updateStars: the in-memory total overwrites the saved "stars" key,
    /// then the texts and season buttons refresh.
    /// </summary>
    public void starsUpdateXX()
    {

        PlayerPrefs.SetInt("stars", starsPlayerHas);
        for (int i = 0; i < starTexts.Length; i++)
        {
            starTexts[i].text = starsPlayerHas.ToString();
        }
        AssignValuesToLevelButtons();

    }
    /// <summary>
    /// Refreshes the coin label from PlayerPrefs and opens seasons whose star threshold is met;
    /// buttons are only ever enabled here, never disabled again.
    /// </summary>
    public  void AssignValuesToLevelButtons()
    {
        SeasonLevelNumber = PlayerPrefs.GetInt("SeasonLevelNumber", 0); // for unlocking levels

        // update coins
        playerCoins = PlayerPrefs.GetInt("Coins", 300);
        coinsMainMenu.text = playerCoins.ToString();

        // 50 or more stars opens button 1 and hides lock image 0; 80 or more also opens button 2
        // and hides image 1. With 65 stars only button 1 opens.
        if (starsPlayerHas > 49)
        {
            HuntingSeasonButtons[1].interactable = true;
            seasonLockImages[0].SetActive(false);
        }
        if (starsPlayerHas > 79)
        {
            HuntingSeasonButtons[1].interactable = true;
            HuntingSeasonButtons[2].interactable = true;
            seasonLockImages[0].SetActive(false);
            seasonLockImages[1].SetActive(false);
        }

    }

    /// <summary>
    /// Leaves one button interactable; indexToActive must be inside btns, or the last line throws
    /// after every button has already been disabled.
    /// </summary>
    void disableButtons(Button[] btns, int indexToActive)
    {


        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].interactable = false;
        }
        btns[indexToActive].interactable = true;
    }

    /// <summary>
    /// Same pattern for GameObjects; StartGamePlay passes the season number as the index, so
    /// terrains must be ordered by season.
    /// </summary>
    void disableTerrains(GameObject[] objs, int indexToActive)
    {


        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(false);
        }
        objs[indexToActive].SetActive(true);
    }


    public void gameModeSelect(string modeName)
    {
        currentGameMode = modeName;
    }

    /// <summary>
    /// Reads _lvl, so it must come after the level is assigned in StartGamePlay.
    /// </summary>
    void setPauseMenuDetails()
    {
        pauseLevelnumberText.text = "Level " + _lvl.levelNumber;
        pauseRequiredScoreText.text = "Required Score          " + _lvl.TargetScore;
        pauseBullseyeRequiredText.text = "Bullseye Required          " + _lvl.BullsEyeRequired;
        pauseDontMissRequiredText.text = "dont miss required          " + _lvl.DontMissRequired;
        scoreText.text = score.ToString() + "/" + _lvl.TargetScore;
    }

    /// <summary>
    /// levelNumber is 1-based and indexes the season array at levelNumber - 1. seasonNumber 0, 1 or
    /// 2 picks both terrain and array; any other value skips all three branches, so _lvl and the
    /// terrains stay as they were while the menus still switch to gameplay.
    /// </summary>
    public   void StartGamePlay(int levelNumber, int seasonNumber)
    {
        // Music is lowered to 0.05 for play; BackToMenu raises it to 0.7.
        _SM.changeMusicVolume(0.05f);
        _SM.OnClick();

        timeToHunt = Time.time;
        isGamePlay = true;

        if (seasonNumber == 0)
        {
            disableTerrains(terrains, 0); // set active 0 from terrains and deactive other terrains automatically


            // The season terrain's preview camera is turned off and the shared gameplay cameras
            // on.
            terrains[0].transform.GetComponentInChildren<TerrainsData>().PreviewCamera.SetActive(false);
            gamePlayCameras.SetActive(true);

            _lvl = Season1Missions[levelNumber - 1].GetComponent<level>(); // loading levels

            

            // Values load before setPauseMenuDetails and newRandomWindSpeed, which both read _lvl.
            _lvl.LoadGameValues();

            print(_lvl.transform.parent.childCount);

        
            setPauseMenuDetails();
            newRandomWindSpeed();

    

        }


        if (seasonNumber == 1)
        {
            disableTerrains(terrains, 1); // set active 1 from terrains and deactive other terrains automatically


            terrains[1].transform.GetComponentInChildren<TerrainsData>().PreviewCamera.SetActive(false);
            gamePlayCameras.SetActive(true);

            _lvl = Season2Missions[levelNumber - 1].GetComponent<level>();

         

            _lvl.LoadGameValues();

       
            setPauseMenuDetails();
            newRandomWindSpeed();

        }


        if (seasonNumber == 2)
        {
            disableTerrains(terrains, 2); // set active 2 from terrains and deactive other terrains automatically


            terrains[2].transform.GetComponentInChildren<TerrainsData>().PreviewCamera.SetActive(false);
            gamePlayCameras.SetActive(true);

            _lvl = Season3Missions[levelNumber - 1].GetComponent<level>();



            _lvl.LoadGameValues();
     
            setPauseMenuDetails();
            newRandomWindSpeed();

        }

        _SM.OnClick();

        // Shows arrowsCount as it stands; RestartGame and nextLevelLoad overwrite it from the new
        // level after this returns.
        populateValues();

        for (int i = 0; i < GamePlayStartObjects.Length; i++) // getting ready for turning real game
        {
            GamePlayStartObjects[i].SetActive(true);
        }

        for (int i = 0; i < MainMenuObjects.Length; i++)
        {
            MainMenuObjects[i].SetActive(false);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// A pass needs score of at least _lvl.TargetScore and earns one star. Each further star
    /// (bullseyecount reaching BullsEyeRequired, missedArrows at or below DontMissRequired) adds 50
    /// coins to cashReward. Example: cashReward 100, bullseyes met, too many misses gives 2 stars
    /// and 150 coins. A fail gives 0 of each.
    /// </summary>
    public void GameOver()
    {
        int reward = 0;
        int scoreStars = 0;

        isGamePlay = false;
        _PB.ResetView();

        if (score >= _lvl.TargetScore) // level completed 
        {
            //DOIN SUCCESS FULL GAME OVER
            _SM.PlayLevelSuccessed();
            GameOverScreens[0].SetActive(true);
            GameOverScreens[1].SetActive(true);
            GameOverScreens[2].SetActive(false);
            GameOverRequiredScoreImage.sprite = StarOffOnSprites[1];
            scoreStars++;
            GameOverTitleText.text = "Passed!";
            GameOverSuccessScore.text = score.ToString();
            reward = _lvl.cashReward;//  + coins updating


            if (bullseyecount >= _lvl.BullsEyeRequired)
            {
                GameOverBullseyeRequiredImage.sprite = StarOffOnSprites[1];
                reward = reward + 50;
                scoreStars++;
            }
            else
            {
                GameOverBullseyeRequiredImage.sprite = StarOffOnSprites[0];
            }
            if (missedArrows <= _lvl.DontMissRequired)
            {
                GameOverDontMissRequiredImage.sprite = StarOffOnSprites[1];
                reward = reward + 50;
                scoreStars++;
            }
            else
            {
                GameOverDontMissRequiredImage.sprite = StarOffOnSprites[0];
            }


            // Stars and high score are saved only when they beat the stored ones. Keys join
            // season, level and suffix, so season 1 level 3 writes "13stars" and "13highscore".
            // Only the per-level key changes here, not the "stars" total.
            if(_lvl.Stars < scoreStars)
            {
                _lvl.Stars = scoreStars;
                PlayerPrefs.SetInt(_lvl.seasonNumber.ToString() + _lvl.levelNumber.ToString() +"stars", scoreStars);
            }

            if (_lvl.HighScore < score)
            {
                _lvl.HighScore = score;
                PlayerPrefs.SetInt(_lvl.seasonNumber.ToString() + _lvl.levelNumber.ToString() + "highscore", score);
            }


             // _lvl's parent is the season's mission parent, so this checks for a following
             // sibling. If one exists, its "lock" key (for example "14lock" after season 1 level
             // 3) is set to 1 and the next button appears.
             if(_lvl.levelNumber +1 <= _lvl.transform.parent.childCount)
            {
                gameOverNextButton.SetActive(true);
                PlayerPrefs.SetInt(_lvl.seasonNumber.ToString() + (_lvl.levelNumber + 1).ToString() + "lock" , 1);

            }
            else
            {
                gameOverNextButton.SetActive(false);
            }

        }
        else
        {
            //DOIN FAIL GAME OVER
            _SM.PlayLevelFailed();
            GameOverTitleText.text = "Failed!";
            GameOverScreens[0].SetActive(true);
            GameOverScreens[2].SetActive(true);
            GameOverScreens[1].SetActive(false);
            gameOverNextButton.SetActive(false);
            GameOverFailedScore.text = "Your Score:          " + score.ToString() + "\n Target Score:        " + _lvl.TargetScore.ToString();
            // didn't complete the level
        }

        // Adds to the saved balance, so coins spent or gained since the menu was shown count. A
        // fail adds 0.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 300) + reward);
        GameOverRewardText.text = reward.ToString();
    }

    // Use this for initialization
    void Start()
    {
        // The mission arrays must be filled before any StartGamePlay call indexes them.
        setMissionArray();

        int selectedPlayer = PlayerPrefs.GetInt("selectedPlayer", 0);
        // The saved player index must be inside _PBs. That player is the only one activated here.
        _PBs[selectedPlayer].gameObject.SetActive(true);
        _PB = _PBs[selectedPlayer];
    }



    /// <summary>
    /// Clears the pause flag and restores normal time; resumeInvoke does the same.
    /// </summary>
    public void resumeGame()
    {

        isPaused = false;
        Time.timeScale = 1;

    }

    void resumeInvoke()
    {
        isPaused = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Expects a following level, since StartGamePlay indexes the array at the current levelNumber;
    /// GameOver only shows the next button when one exists. Unlike RestartGame, it reactivates the
    /// pause menu and does not draw the bow.
    /// </summary>
    public void nextLevelLoad()
    {
        isGamePlay = true;
        timeToHunt = Time.time;

        _PB.gameObject.SetActive(false);
        _CC.resetPos();
        StartGamePlay(_lvl.levelNumber + 1, _lvl.seasonNumber );
        // Counters are reset after StartGamePlay, so the lines below read arrows and target score
        // from the newly chosen _lvl.
        score = missedArrows = bullseyecount = starsPlayerHas = extraArrowsGiven = 0;

        // Arrows left from the previous attempt are found by tag and destroyed, and so is the
        // object tagged TargetObject.
        GameObject[] arrows = GameObject.FindGameObjectsWithTag("Arrow");

        foreach (GameObject o in arrows)
        {
            Destroy(o);
        }
        arrowsCount = _lvl.NumberOfArrows;
        ArrowsCountText.text = arrowsCount.ToString();
        scoreText.text = score.ToString() + "/" + _lvl.TargetScore;
        Destroy(GameObject.FindWithTag("TargetObject"));
        isPaused = false;

        _PB.gameObject.SetActive(true);

        pauseMenu.SetActive(true);
        Time.timeScale = 1;

    }
    public void DrawBowFromPlayerBehavour()
    {
        _PB.DrawBow();
    }


    /// <summary>
    /// Replays the same level and season taken from _lvl, then draws the bow so play can continue
    /// at once.
    /// </summary>
    public void RestartGame()
    {
        isGamePlay = true;
        timeToHunt = Time.time;

        _PB.gameObject.SetActive(false);
        _CC.resetPos();
        StartGamePlay(  _lvl.levelNumber,  _lvl.seasonNumber  );
        score = missedArrows = bullseyecount = starsPlayerHas = extraArrowsGiven = 0;

        GameObject[] arrows = GameObject.FindGameObjectsWithTag("Arrow");

        foreach (GameObject o in arrows)
        {
            Destroy(o);
        }
        arrowsCount = _lvl.NumberOfArrows;
        ArrowsCountText.text = arrowsCount.ToString();
        scoreText.text = score.ToString() + "/" + _lvl.TargetScore;
        Destroy(GameObject.FindWithTag("TargetObject"));
        isPaused = false;

        _PB.gameObject.SetActive(true);
        _PB.DrawBow();
        Time.timeScale = 1;

    }

    /// <summary>
    /// Undoes StartGamePlay's object switch, restores music volume, removes arrows and the object
    /// tagged Animal, then reloads scene 0. isToMenu stores "menu" under "getbacktoscreen" for the
    /// reloaded scene to read.
    /// </summary>
    public void BackToMenu(bool isToMenu)
    {
        _SM.changeMusicVolume(0.7f);
       LoadingScreen.SetActive(true); 
        resetStars();


        isPaused = false;

        AssignValuesToLevelButtons();

        GameObject[] arrows = GameObject.FindGameObjectsWithTag("Arrow");

        foreach (GameObject o in arrows)
        {
            Destroy(o);
        }

        Destroy(GameObject.FindWithTag("Animal"));



        for (int i = 0; i < GamePlayStartObjects.Length; i++)
        {
            GamePlayStartObjects[i].SetActive(false);
        }

        for (int i = 0; i < MainMenuObjects.Length; i++)
        {
            MainMenuObjects[i].SetActive(true);
        }
        if (isToMenu)
        {
            PlayerPrefs.SetString("getbacktoscreen", "menu");
        }
        // Time.timeScale is global and survives the scene load, so it is reset here in case Pause
        // left it at 0.
        SceneManager.LoadScene(0);
        Time.timeScale = 1;

    }

    public void setBackToScreenToMenu()
    {
        PlayerPrefs.SetString("getbacktoscreen", "menu");
    }


    void resetStars()
    {
    }



    /// <summary>
    /// A time scale of 0 stops time-based movement until resumeGame, RestartGame, nextLevelLoad or
    /// BackToMenu sets it back to 1. If gameModeSelect was never called, the mode is null and the
    /// restart button shows.
    /// </summary>
    public void Pause()
    {

        Time.timeScale = 0;

        if (currentGameMode == "Contract")
        {

            pauseRestartButton.SetActive(false);
        }
        else
        {
            pauseRestartButton.SetActive(true);
        }



        isPaused = true;

    }

    void populateValues()
    {
        ArrowsCountText.text = arrowsCount.ToString();

    }

    /// <summary>
    /// Picks a speed between the negative and positive of _lvl.windSpeed: with 5 it may draw -2.34,
    /// shown as "-2.3" with the index 0 arrow. Without wind, only the animator is turned off, and
    /// windSpeed keeps its last value.
    /// </summary>
    public void newRandomWindSpeed()
    {

        print (_lvl.isWindActive);
        if (_lvl.isWindActive)
        {
            windSpeed = Random.Range(-_lvl.windSpeed, _lvl.windSpeed);
            WindSpeedText.text = windSpeed.ToString("0.0");
            WindSpeedText.transform.GetComponent<Animator>().enabled = true;

            if (windSpeed < 0f)
            {
                windDirectionImage.sprite = windDirectionSprites[0];
            }
            else
            {
                windDirectionImage.sprite = windDirectionSprites[1];
            }
        }
        else
        {
            WindSpeedText.transform.GetComponent<Animator>().enabled = false;
        }
    }

    /// <summary>
    /// Updates the score label and notifier on every hit; bullseyes also raise bullseyecount for
    /// GameOver's bullseye star.
    /// </summary>
    public void AddScore(int Addscore, bool isBullsEye)
    {
        score = score + Addscore;
        scoreText.text = score.ToString() + "/" + _lvl.TargetScore;
        scoreNotifier.text = Addscore.ToString();
        scoreNotifier.gameObject.SetActive(true);

        if (isBullsEye)
        {
            bullseyecount++;
            _SM.PlayAchievement();
            // Every bullseye counts, but only the first three per run add an arrow; a fourth
            // raises bullseyecount alone.
            if (extraArrowsGiven < 3)
            {
                extraArrowsGiven++;
                arrowsCount++;

                ArrowAddNotifier();


            }

        }

        ArrowsCountText.text = arrowsCount.ToString();
        checkTargets();
    }


    void checkTargets()
    {
    }


    public void ArrowAddNotifier()
    {
        AddOrMissText.text = "+1 Arrow";
        AddOrMissText.gameObject.SetActive(true);



    }


    /// <summary>
    /// Each miss is counted here, so this must be called once per missed arrow for GameOver's
    /// no-miss star to be judged correctly.
    /// </summary>
    public void MissNotifier()
    {
        AddOrMissText.text = "Missed!";
        AddOrMissText.gameObject.SetActive(true);
        missedArrows++;



    }



}
