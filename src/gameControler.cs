/*
 * Runs one level of a hoverboard scene and its win, loss, pause and reward flow. Awake reads the
 * 1-based current level from PlayerPrefs, turns on that level's object, places the player and
 * camera at the object named "hoverPos", and loads the level's time limit into Timer. Start resets
 * shared GameManager state and either plays an intro or starts play through hidegamestory. Update
 * then watches GameManager: enough killed targets starts a delayed win, a dead player starts a
 * delayed loss, and a low timer ends the level at once. The gameWin, gameOver, timeOver and
 * gamePause flags gate each other, and result and pause screens freeze the game with
 * Time.timeScale 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameControler : MonoBehaviour
{

    public List<GameObject> targetsList = new List<GameObject>();
    bool stopRepeat;
    bool startBoost;
    float boosttime;
    public GameObject levelsParent;
    public Slider zoomSlider;
    float totalBoostTime = 3;
    public GameObject crosshair;
    public GameObject gamePlayer;
    public GameObject enemyRandomPosParent;
    List<GameObject> gameLevels = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> randomPos = new List<GameObject>();
    public GameObject Story;
    public int levelNumber;
    public Text targetText;
    public Text storyText;
    public GameObject gunMsg;
    public Image boostImage;
    public GameObject playerCam;
    public GameObject windEffect;
    public Text gameCountText;
    [HideInInspector]
    public bool starttime;
    public List<GameObject> killerList = new List<GameObject>();
    public GameObject swipeUpTutorial;
    public GameObject[] LevelCompStars;
    public GameObject[] wellDoneStars;
    public Text[] rewardText;
    public GameObject[] healthBars;
    public GameObject[] levelFinalPoints;
    public GameObject[] hoverPlayers;
    /// <summary>
    /// Indices used here: 0 win popup for levels before the last, 1 time over, 2 game over, 3
    /// pause, 4 win on the last level, 5 rate prompt, 6 shown while returning to the menu.
    /// </summary>
    public GameObject[] popUps;
    /// <summary>
    /// Only gameCanvas[0] is toggled, by hideControls and showControls, as the on-screen control
    /// layer.
    /// </summary>
    public Canvas[] gameCanvas;
    [HideInInspector]
    public List<GameObject> targets = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> cams = new List<GameObject>();
    [HideInInspector]
    public int assignedTargets = 1;
    /// <summary>
    /// Seconds allowed per level, indexed by level minus one; the seconds left at a win also set
    /// the stars and the reward in activeStars.
    /// </summary>
    public float[] levelTime;
    public GameObject[] people;
    /// <summary>
    /// Kills needed per level, indexed by level minus one and compared in Update with
    /// GameManager.runTargetDead.
    /// </summary>
    public int[] levelTargets;
    public int[] levelPublic;
    public GameObject[] levelAnimations;
    public AudioClip bgMainSound;
    public Text timetxt;
    [HideInInspector]
    public int selectedTarget;
    [HideInInspector]
    public int selectedKiller;
    public int[] runLevelTargets;
    [HideInInspector]
    public bool gameOver;
    [HideInInspector]
    public bool timeOver;
    [HideInInspector]
    public bool gameWin;
    [HideInInspector]
    public bool gamePause;
    bool IsNextLevelLoaded;
    [HideInInspector]
    public int selectedGroup;
    int counter;
    int selectedCam;
    bool firstTime;
    int countRates;
    bool playAnim;
    /// <summary>
    /// Latches that let Update start the win or death sequence only once, although its conditions
    /// stay true on later frames.
    /// </summary>
    bool winOnce;
    bool deathOnce;
    [HideInInspector]
    public bool playGame;
    /// <summary>
    /// Seconds left in the level; it counts down only while starttime is true.
    /// </summary>
    float Timer;
    public fadingProcess fadingScript;
    [HideInInspector]
    public Animator playerAnim;
    IKControl ikControlScript;
    [HideInInspector]
    public bool playerGirGya;
    public Animator[] popupAnim;


    private void Awake()
    {

        playGame = false;
        playAnim = false;

        // Pause and result screens leave timeScale at 0, so it is set back to 1 when a scene
        // loads.
        Time.timeScale = 1;
        counter = 0;
        // Init must fill gameLevels before the index on the level line below uses it.
        Init();
        GameManager.Instance.mobileControls = true;
        getParentChilds();
        playAnim = false;
        // PlayerPrefs.GetInt returns 0 for a missing key, which would give index -1 here; level 3
        // turns on child 2.
        gameLevels[PlayerPrefs.GetInt(gameConstants.currentLevel) - 1].SetActive(true);

        // GameObject.Find matches only active objects, so "hoverPos" must be active at this point
        // and is looked up by name on each of these lines.
        gamePlayer.transform.position = GameObject.Find("hoverPos").transform.position;
        gamePlayer.transform.eulerAngles = GameObject.Find("hoverPos").transform.eulerAngles;
        playerCam.transform.position = GameObject.Find("hoverPos").transform.position;
        playerCam.transform.eulerAngles = GameObject.Find("hoverPos").transform.eulerAngles;

        // Stored on GameManager so that RespawnBtnFunc can later put the player back here.
        GameManager.Instance.hoverBoardRespawnPos = GameObject.Find("hoverPos").transform.position;
        GameManager.Instance.hoverBoardRespawnRot = GameObject.Find("hoverPos").transform.eulerAngles;


        activeHoverPlayer();

        Timer = levelTime[PlayerPrefs.GetInt(gameConstants.currentLevel) - 1];

    }
    /// <summary>
    /// gunNum is 1-based: gunNum 2 turns on hoverPlayers[1], whose child Animator RespawnBtnFunc
    /// turns back on.
    /// </summary>
    void activeHoverPlayer()
    {
        hoverPlayers[GameManager.Instance.gunNum - 1].SetActive(true);
        playerAnim = hoverPlayers[GameManager.Instance.gunNum - 1].GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// The order of levelsParent's children fixes the level numbers: child i is level i+1, and the
    /// child count is the highest level in IncreaseLevel and showWinPopup.
    /// </summary>
    void Init()
    {

        for (int i = 0; i < levelsParent.transform.childCount; i++)
        {
            gameLevels.Add(levelsParent.transform.GetChild(i).gameObject);
        }
    }

    void getParentChilds()
    {

        for (int i = 0; i < enemyRandomPosParent.transform.childCount; i++)
        {
            randomPos.Add(enemyRandomPosParent.transform.GetChild(i).gameObject);
        }
    }


    void Start()
    {
        GameManager.Instance.addForceOnPlayer = true;
        starttime = false;
        playerGirGya = false;

        hideControls();
        GameStory();

        // A missing key reads as 0 and becomes 1, which lets gameWinFunc show the rate prompt;
        // rateUs sets it to 2, which stops that prompt.
        if (PlayerPrefs.GetInt(gameConstants.rateText) == 0)
        {
            PlayerPrefs.SetInt(gameConstants.rateText, 1);
        }

        if (gameConstants.playBgSound)
        {
            GameObject.Find("bgSound").GetComponent<AudioSource>().volume = 0.6f;
            GameObject.Find("bgSound").GetComponent<AudioSource>().clip = bgMainSound;
        }
        GameManager.Instance.GameChances = 0;
        // Taken from the same hover player that activeHoverPlayer turned on, so the ragdoll and
        // the animator belong to one character.
        ikControlScript = hoverPlayers[GameManager.Instance.gunNum - 1].GetComponentInChildren<IKControl>();
        GameManager.Instance.checkPointCounter = 0;
        GameManager.Instance.allCheckPoints = false;
        GameManager.Instance.isPlayerDead = false;
        AudioListener.pause = false;
        GameManager.Instance.runTargetDead = 0;
        GameManager.Instance.targetDead = false;
        GameManager.Instance.remainingTarget = 0;
        IsNextLevelLoaded = false;

        startBoost = false;
        // This chained assignment sets both to 6 and replaces the field's starting value of 3.
        boosttime = totalBoostTime = 6;
        if (gameConstants.showAds)
        {
            TsAdsManager.HideBanner();
        }
    }

    /// <summary>
    /// Lifts the player one unit above the stored respawn point and keeps only its yaw. A player
    /// tipped to (40, 90, 15) stands up as (0, 90, 0). Ragdoll is then turned off and the animator
    /// on, and the yaw is copied to myBallScript.
    /// </summary>
    public void RespawnBtnFunc()
    {

        if (!playerGirGya)
        {

            gamePlayer.transform.position = new Vector3(GameManager.Instance.hoverBoardRespawnPos.x, GameManager.Instance.hoverBoardRespawnPos.y + 1, GameManager.Instance.hoverBoardRespawnPos.z);
            gamePlayer.transform.eulerAngles = new Vector3(0, gamePlayer.transform.eulerAngles.y, 0);
            ikControlScript.DisableRagdoll(false);
            playerAnim.enabled = true;
            gamePlayer.GetComponent<myBallScript>().playerYValue = gamePlayer.transform.eulerAngles.y;
        }
    }


    /// <summary>
    /// Awake leaves playAnim false, so from Start this goes straight to hidegamestory;
    /// playAnimation clears playAnim and calls this again, so both paths end in hidegamestory.
    /// </summary>
    void GameStory()
    {
        if (playAnim)
        {
            StartCoroutine(playAnimation());
        }
        else
        {
            hidegamestory();
        }
    }

    IEnumerator counting()
    {
        yield return new WaitForSeconds(1);
        gameCountText.text = "Please Wait ... 2";
        yield return new WaitForSeconds(1);
        gameCountText.text = "Please Wait ... 1";
    }

    /// <summary>
    /// Intro lasts 12 s, the fade runs for 2 s, the intro object is destroyed and the camera
    /// returned, play starts after 1 s more, and the fade is turned off 1 s later. WaitForSeconds
    /// uses scaled time, so a timeScale of 0 holds the sequence.
    /// </summary>
    IEnumerator playAnimation()
    {
        levelAnimations[0].SetActive(true);
        playerCam.SetActive(false);
        yield return new WaitForSeconds(12);
        fadingScript.enabled = true;
        yield return new WaitForSeconds(2);
        levelAnimations[0].SetActive(false);
        Destroy(levelAnimations[0].gameObject);
        playerCam.SetActive(true);
        yield return new WaitForSeconds(1);
        playAnim = false;
        GameStory();
        yield return new WaitForSeconds(1);
        fadingScript.enabled = false;
    }

    public void hidegamestory()
    {
        // stopRepeat makes this a one-time start. Later calls cannot restart the timer or re-show
        // the controls.
        if (!stopRepeat)
        {
            starttime = true;
            playGame = true;
            stopRepeat = true;
            Story.SetActive(false);
            showControls();
            // Awake has already turned this object on; setting it again has no further effect.
            gameLevels[PlayerPrefs.GetInt(gameConstants.currentLevel) - 1].SetActive(true);
            if (PlayerPrefs.GetInt(gameConstants.currentLevel) == 1)
            {
                // Level 1 shows tags; both result paths hide tag1 to tag8 by name.
                GameManager.Instance.showtag = true;
            }
            if (gameConstants.playBgSound)
            {
                gameConstants.playBtnSound();
            }
        }

    }

    void activePublic(int num)
    {
        for (int i = 0; i < num; i++)
        {
            people[i].SetActive(true);
        }
    }

    #region game Result

    /// <summary>
    /// Reached 4 s after a death, or directly from the timer. When both flags are set the game-over
    /// popup wins over the time-over popup, and a pause or a win blocks the method entirely.
    /// </summary>
    public void gameOverFunc()
    {
        if (!gamePause && !gameWin)
        {
            starttime = false;
            if (gameOver)
            {
                popUps[2].SetActive(true);
            }
            else if (timeOver)
            {
                popUps[1].SetActive(true);
            }

            hideControls();

            if (PlayerPrefs.GetInt(gameConstants.currentLevel) == 1)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // Each of tag1 to tag8 must exist and be active when this runs, or Find
                    // returns null and the localScale line throws.
                    GameObject.Find("tag" + i).transform.localScale = Vector3.zero;
                }
            }

            AudioListener.pause = true;
            // Invoke runs on scaled time, so the half-second delay passes before showUnityAd
            // freezes the game.
            Invoke(nameof(showUnityAd), 0.5f);



        }
    }

    void showUnityAd()
    {
        if (gameConstants.showAds)
        {
            TsAdsManager.ShowUnityAd();

        }
        Time.timeScale = 0;
    }



    /// <summary>
    /// Reached 8 s after Update sees the win, and it acts only if gameWin is still set without a
    /// loss. The first two wins raise countRates to 2, and the third shows the rate prompt if
    /// rateText is 1; rateUs and notRate reset the count.
    /// </summary>
    public void gameWinFunc()
    {
        if (!gamePause && !gameOver && !timeOver && gameWin)
        {
            starttime = false;
            if (GameManager.Instance.countRates < 2)
            {
                GameManager.Instance.countRates++;
            }
            else if (PlayerPrefs.GetInt(gameConstants.rateText) == 1)
            {
                popUps[5].SetActive(true);
            }


            if (PlayerPrefs.GetInt(gameConstants.currentLevel) == 1)
            {
                for (int i = 1; i <= 8; i++)
                {
                    GameObject.Find("tag" + i).transform.localScale = Vector3.zero;
                }
            }

            hideControls();
            // IncreaseLevel changes only the saved Level, while showWinPopup reads currentLevel,
            // so the popup still matches the level just played.
            IncreaseLevel();
            showWinPopup();

            AudioListener.pause = true;
            if (gameConstants.showAds)
            {
                TsAdsManager.LevelCompleteAdCheck();

            }
            activeStars();
            // After one second the game freezes behind the win popup.
            Invoke(nameof(timezero), 1);

        }
    }

    /// <summary>
    /// Stars by seconds left: none at 10 or less, one above 10, two from 30, three from 50. The
    /// reward is twice the time, cut to an integer. With Timer 42.7 the player gets two stars and
    /// int(85.4) = 85 currency.
    /// </summary>
    void activeStars()
    {
        float time = 2 * Timer;

        if (Timer > 10 && Timer < 30)
        {
            LevelCompStars[0].SetActive(true);
            wellDoneStars[0].SetActive(true);
        }
        else if (Timer >= 30 && Timer < 50)
        {
            LevelCompStars[0].SetActive(true);
            wellDoneStars[0].SetActive(true);
            LevelCompStars[1].SetActive(true);
            wellDoneStars[1].SetActive(true);
        }
        else if (Timer >= 50)
        {
            LevelCompStars[0].SetActive(true);
            wellDoneStars[0].SetActive(true);
            LevelCompStars[1].SetActive(true);
            wellDoneStars[1].SetActive(true);
            LevelCompStars[2].SetActive(true);
            wellDoneStars[2].SetActive(true);
        }

        int currency = (int)time;

        rewardText[0].text = "" + currency;
        rewardText[1].text = "" + currency;

        gameConstants.updateCurrency(currency);
    }

    void playNewHeliAnim()
    {
        levelAnimations[1].SetActive(true);
    }

    void timezero()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Only a win on the highest unlocked level unlocks the next, and the unlock stops at the level
    /// count. With 10 levels and both prefs at 4, Level becomes 5; replaying level 2 changes
    /// nothing.
    /// </summary>
    void IncreaseLevel()
    {
        //if have highest level in Game
        if (PlayerPrefs.GetInt(gameConstants.currentLevel) == PlayerPrefs.GetInt(gameConstants.Level))
        {
            if (PlayerPrefs.GetInt(gameConstants.Level) < gameLevels.Count)
            {
                PlayerPrefs.SetInt(gameConstants.Level, PlayerPrefs.GetInt(gameConstants.Level) + 1);
            }
            UnlockGuns();

        }
    }


    void UnlockGuns()
    {
        // Level reaches 4 right after level 3 is first cleared, when the preceding IncreaseLevel
        // raised it from 3.
        if (PlayerPrefs.GetInt(gameConstants.Level) == 4)
        {
            PlayerPrefs.SetInt("SwipeUp", 2);
        }
    }

    void showWinPopup()
    {
        // Only the last level, where currentLevel equals the level count, and values outside the
        // range get popUps[4].
        if (PlayerPrefs.GetInt(gameConstants.currentLevel) >= 1 && PlayerPrefs.GetInt(gameConstants.currentLevel) < gameLevels.Count)
        {
            popUps[0].SetActive(true);
        }
        else
        {
            popUps[4].SetActive(true);
        }
    }

    /// <summary>
    /// IsNextLevelLoaded blocks repeated taps so the level is raised only once before the active
    /// scene is loaded again.
    /// </summary>
    public void nextLevel()
    {
        gameConstants.playBtnSound();
        Time.timeScale = 1;

        if (!IsNextLevelLoaded)
        {
            IsNextLevelLoaded = true;

            PlayerPrefs.SetInt(gameConstants.currentLevel, PlayerPrefs.GetInt(gameConstants.currentLevel) + 1);
            gameConstants.loadPreviousScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    #endregion



    /// <summary>
    /// Only live play can pause. Freezing time also stalls every pending Invoke and timed coroutine
    /// until resumeGame.
    /// </summary>
    public void pauseGame1()
    {
        if (!gameWin && !gamePause && !gameOver && !timeOver)
        {
            if (gameConstants.playBgSound)
            {
                gameConstants.playBtnSound();
            }

            gamePause = true;
            hideControls();
            starttime = false;
            popUps[3].SetActive(true);
            AudioListener.pause = true;
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// After timeOver or gameOver is set this does nothing, so the pause popup stays up.
    /// </summary>
    public void resumeGame()
    {
        if (gamePause && !timeOver && !gameOver)
        {
            popUps[3].SetActive(false);
            gamePause = false;
            AudioListener.pause = false;
            showControls();
            starttime = true;
            Time.timeScale = 1;

            if (gameConstants.playBgSound)
            {
                gameConstants.playBtnSound();
            }
        }
    }

    public void restart()
    {

        Time.timeScale = 1.0f;
        if (gameConstants.playBgSound)
        {
            gameConstants.playBtnSound();
        }
        // Reloads the current scene by build index; Awake then reads the same currentLevel.
        gameConstants.loadSpecificScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void menuBtn()
    {
        if (gameConstants.playBgSound)
        {
            gameConstants.playBtnSound();
        }
        popUps[6].SetActive(true);
        if (gameConstants.showAds)
        {
            TsAdsManager.ShowEasyMobileInterstitial();
            TsAdsManager.ShowBanner();

        }
        // Scene 0 is loaded after the ad and banner calls and popUps[6].
        gameConstants.loadSpecificScene(0);
    }

    public void startGame()
    {
        AudioListener.pause = false;
    }


    public void hideControls()
    {
        gameCanvas[0].enabled = false;
    }

    public void showControls()
    {
        gameCanvas[0].enabled = true;
    }


    public void rateUs()
    {
        if (gameConstants.playBgSound)
        {
            gameConstants.playBtnSound();
        }
        // Value 2 stops gameWinFunc from ever showing the prompt again.
        PlayerPrefs.SetInt(gameConstants.rateText, 2);
        GameManager.Instance.countRates = 0;
        TsAdsManager.RateUs();
        popUps[5].SetActive(false);
    }

    public void notRate()
    {
        if (gameConstants.playBgSound)
        {
            gameConstants.playBtnSound();
        }
        // rateText stays 1, so after two more wins the third one shows the prompt again.
        GameManager.Instance.countRates = 0;
        popUps[5].SetActive(false);
    }

    void Update()
    {


        // A win fires once, when the global count of killed targets equals this level's target
        // count, and only before the time is over or a death has begun the loss. The winOnce latch
        // stops Update from starting the win sequence again on every later frame.
        if (GameManager.Instance.runTargetDead == levelTargets[PlayerPrefs.GetInt(gameConstants.currentLevel) - 1] && !winOnce && !timeOver && !gameOver)
        {
            winOnce = true;
            gameWin = true;
            // The clock stops as the win begins; the win popup pays for the seconds left now.
            starttime = false;
            hideControls();
            playerCam.SetActive(false);

            if (gameConstants.playBgSound)
            {
                if (!GameObject.Find("bgSound").GetComponent<AudioSource>().isPlaying)
                {
                    GameObject.Find("bgSound").GetComponent<AudioSource>().Play();
                }

                GameObject.Find("bgSound").GetComponent<AudioSource>().volume = 0.7f;
            }
            Invoke("playNewHeliAnim", 2);
            Invoke(nameof(gameWinFunc), 8);
        }


        if (GameManager.Instance.isPlayerDead && !gameOver && !deathOnce && !gameWin)
        {
            // gameOver is set now, which blocks a win, while its popup waits 4 s.
            deathOnce = true;
            gameOver = true;
            hideControls();
            Invoke(nameof(gameOverFunc), 4);
        }

        if (starttime)
        {
            Timer -= Time.deltaTime;

            // For Timer 75.4, min is 1 and sec is 15, so the text reads "01:15".
            int min = Mathf.FloorToInt(Timer / 60);
            int sec = Mathf.FloorToInt(Timer % 60);
            timetxt.text = string.Format("{0:00}:{1:00}", min, sec);

            // Once the timer reaches 3 seconds, timeOver is set even before the loss is triggered.
            // From then on no win begins and resumeGame no longer passes; a win begun earlier has
            // already stopped the timer.
            if (Timer <= 3)
            {
                timeOver = true;
            }

            // At Timer 0.98 the text already reads "00:00" when the loss starts; gameOverFunc then
            // stops the countdown.
            if (Timer <= 1 && !gameOver && !gameWin)
            {
                timeOver = true;
                gameOverFunc();
            }
        }

    }
}
