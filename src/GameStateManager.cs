/*
 * Runs a level's on-screen flow: the objective panel, an optional countdown, pause, win and fail
 * screens, coin rewards, ads and scene changes. A level script passes its cash reward, time limit
 * and objective text in through SetLevelObjective or SetLevelObjectiveForCutScene. OkButton or
 * SkipCutScene then restores time and has LevelManager hide the cutscene and spawn the player.
 * Each frame, Update runs the countdown and polls AdsManager's reward flags. Progress, coins and
 * settings live in PlayerPrefs, while the static rate and ad counters carry over between calls.
 * Pause and level completion drop Time.timeScale almost to zero, so each button that loads a scene
 * first sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;

public class GameStateManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can reach it from their Start; the last GameStateManager to
    /// wake wins.
    /// </summary>
    public static GameStateManager instance;                //singleton

    [Header("Common Objects")]
    [Space(2)]
    public GameObject OBJECTIVESKIPBTN;
    public GameObject PauseSkipBtn;
    public GameObject FailedSkipBtn;
    public GameObject retrybtn;
    public GameObject congrates;
    public AudioSource buttonAudioSource;
    public AudioSource bellbutton;
    public AudioSource bgMusicAudioSource;

    /// <summary>
    /// Total countdown length in whole seconds, taken from minutes and seconds when Start runs.
    /// </summary>
    float startTimeForStars;                             //this is set on start

    [Header("Objective")]
    [Space(2)]
    public GameObject gameObjectiveScreen;

    public GameObject gameObjectivePanelWithoutCutScene;
    public GameObject gameObjectivePanelWithCutScene;
    public TextTyper objectiveTextTyper;
    public TextTyper objectiveTextTyperwithOutCutScene;
    public GameObject objectiveButtonSBG;

    [Header("General Game Play")]
    [Space(2)]
    public GameObject pauseButton;
    public GameObject rewardVideoBtn;

    private bool useTimeLimit;

    public GameObject timeBar;
    public Text timeText;
    /// <summary>
    /// TimeDown counts seconds down and borrows from minutes, so together they hold the time left.
    /// </summary>
    public float minutes;       //they are set in cascade , set/modified on level mission objective
    public float seconds = 59;

    private AudioSource source;

    public AudioClip winEffect;
    public AudioClip loseEffect;
    public AudioClip alarm;
    /// <summary>
    /// Keeps the low-time alarm to a single play while it stays true.
    /// </summary>
    private bool alarmCheck = false;
    public GameObject fadeImg;

    [Header("Pause Menu")]
    [Space(2)]
    public GameObject gamePauseScreen;
    public Toggle ambientSound;
    public Toggle ambientMusic;

    [Header("Level Completed")]
    [Space(2)]
    public GameObject levelCompletedScreen;
    public GameObject gameRateScreen;
    //how much cash you earned in this level
    public int levelCash;
    public Text currentEarnedCash;
    

    [Header("Level Failed")]
    [Space(2)]
    public GameObject levelFailScreen;
    public Text timesUpText;

    [Header("In App Menus")]
    [Space(2)]
    public GameObject inappScreen;
    public GameObject unlockAll;
    public GameObject yesUnlockedAll;
    public GameObject skipLevel;
    public GameObject yesSkipLevel;
    public GameObject removeAds;
    public GameObject yesRemoveAds;
    public GameObject doubleReward;
    public GameObject yesDoubleReward;
    public GameObject inappFailed;  //this menu will be displayed when the in app purchase is cancelled
    /// <summary>
    /// Starts at 1 and never reaches 0 at the modulo check in LevelCompleted, because it is
    /// incremented straight after being reset.
    /// </summary>
    public static int rateScreenCounter = 1;

    public GameObject yesGameplayAd;
    public GameObject noGameplayAd;

    /// <summary>
    /// Ad rotation step shared by all instances: 0, 1, 2, then back to 0 (see DisplayAds).
    /// </summary>
    public static int adsCounter = 0;

    public GameObject loadingAd;

    [Header("Local Gameplay")]
    [Space(2)]
    bool localGameVariables;

    [Header("Loading")]
    [Space(2)]
    AsyncOperation ao;
    public GameObject loading;
    public Image loadingRadial;
    public Text loadingText;
    public string mainMenuSceneName = "CanvasScene";
    public string levelSceneName = "Level Selection";

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
       
        source = GetComponent<AudioSource>();

        timeBar.SetActive(false);
        rewardVideoBtn.SetActive(false);
        pauseButton.SetActive(true);

        // Toggles must reflect the stored settings before the player can open the pause menu.
        CheckSoundToggles();

        // Reads minutes and seconds as they are when Start runs.
        CheckTimeInitially();

    }   //End Start

    /// <summary>
    /// Same setup as SetLevelObjective, but for the cutscene panel. When canSkipCutScene is true,
    /// the objective buttons appear after 3 seconds. Otherwise they wait for
    /// ShowPlayButtonDuringObj or CutSceneCompleted.
    /// </summary>
    public void SetLevelObjectiveForCutScene(int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj, bool canSkipCutScene)
    {
        if (PlayerPrefs.GetInt("CarLevelID") == 10)
        {
            OBJECTIVESKIPBTN.SetActive(false);
        }
            gameObjectiveScreen.SetActive(true);
        gameObjectivePanelWithCutScene.SetActive(true);
        useTimeLimit = getUseTime;
        levelCash = getLevelCash;
        seconds = getSeconds;
        minutes = getMinutes;

        //if you have to watch the who cut scene , dont show the play button in the beginning
        if (canSkipCutScene)
        {
            // Invoke runs on scaled time, so this delay relies on timeScale being 1, which is set
            // below in the same call.
            Invoke("ObjShowButtonsBG", 3);
        }
        objectiveTextTyper.StartTexting(getLevelObj);

        // Undoes any near-zero timeScale left over from a previous pause or win.
        Time.timeScale = 1;
    }

    public void ShowPlayButtonDuringObj()
    {
        Invoke("ObjShowButtonsBG", 3);
    }

    /// <summary>
    /// Takes the level's reward, time limit and objective text, then shows the plain objective
    /// panel with its buttons right away. The countdown does not start until useTimeLimit is read
    /// in Update, and the time bar only appears after OkButton.
    /// </summary>
    public void SetLevelObjective(int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj)
    {
        if (PlayerPrefs.GetInt("CarLevelID") == 10)
        {
            OBJECTIVESKIPBTN.SetActive(false);
        }
        useTimeLimit = getUseTime;
        levelCash = getLevelCash;
        seconds = getSeconds;
        minutes = getMinutes;

        gameObjectiveScreen.SetActive(true);
        gameObjectivePanelWithoutCutScene.SetActive(true);
        objectiveButtonSBG.SetActive(true);
        objectiveTextTyperwithOutCutScene.StartTexting(getLevelObj);

        Time.timeScale = 1;
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks both Invoke strings.
    /// </summary>
    private void ObjShowButtonsBG()
    {
        objectiveButtonSBG.SetActive(true);
    }

    /// <summary>
    /// Used when the cutscene ends or is skipped on its timer. It brings back the objective screen
    /// with its buttons, so the player still confirms with OkButton.
    /// </summary>
    public void CutSceneCompleted()
    {
        gameObjectiveScreen.SetActive(true);
        objectiveButtonSBG.SetActive(true);
    }



    /// <summary>
    /// Checks the countdown and the reward flags once per frame.
    /// </summary>
    void Update()
    {
        if (useTimeLimit)
        {
            TimeDown();
        }

        // AdsManager sets these flags when a rewarded video finishes. Each flag is cleared before
        // its handler runs, so one completed video grants one reward.
        if (AdsManager.instance != null)
        {
            if (AdsManager.instance.gameplayNativeReward)
            {
                AdsManager.instance.gameplayNativeReward = false;                       //reset it
                GoogleReawardPlayerNative();
            }

            if (AdsManager.instance.skipLevelReward)
            {
                AdsManager.instance.skipLevelReward = false;                        //reset it
                GoogleRewardSkipLevel();
            }

            if (AdsManager.instance.doubleReward)
            {
                AdsManager.instance.doubleReward = false;                       //reset it
                GoogleRewardDouble();
            }
        }

        // Keypad Enter completes the level on demand. The active check stops the coins from being
        // granted twice.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) && !levelCompletedScreen.activeSelf)
        {
            LevelCompleted();
        }

    }//End Update

    /// <summary>
    /// Stops the countdown and may show the rate prompt. Unlocks the next level when this was the
    /// newest one, disables enemy AI, adds levelCash to Coins and shows the win screen.
    /// </summary>
    public void LevelCompleted()
    {

        useTimeLimit = false;

        // Once the rate button stores 3, the prompt never shows again.
        if(PlayerPrefs.GetInt("RateGame") < 1)
        {
            // Trace with the counter starting at 1. On the first completion, 4 % 1 = 0, so no
            // prompt. On the second, 4 % 2 = 0, still none. On the third, 4 % 3 = 1, so the prompt
            // shows and the counter resets to 0, which the increment below makes 1 again. The
            // prompt therefore shows on every third completion.
            if(4 % rateScreenCounter == 1)
            {
                gameRateScreen.SetActive(true);
                rateScreenCounter = 0;
            }
        }

        rateScreenCounter++;

        //if the level you played was equal to the normal progress of the game
        if(PlayerPrefs.GetInt("CarLevelID")+1 == PlayerPrefs.GetInt("LevelNum1"))
        {
            // Example: playing level index 3 with LevelNum1 at 4 raises LevelNum1 to 5. Replaying
            // an earlier level leaves it unchanged.
            PlayerPrefs.SetInt("LevelNum1", PlayerPrefs.GetInt("LevelNum1") + 1);
        }

        Debug.Log(PlayerPrefs.GetInt("CarLevelID"));

        // Level index 9 gets the congratulations panel, and retry is hidden.
        if (PlayerPrefs.GetInt("CarLevelID") == 9)
        {
            congrates.SetActive(true);
            retrybtn.SetActive(false);
        }

        // Every object tagged Enemy needs an EnemyAI component, or this loop throws.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<EnemyAI>().enableAI = false;
        }

        // The reward is added here, at completion. The double-reward paths later add twice
        // levelCash on top of this.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + levelCash);           //add the earned cash
        currentEarnedCash.text = levelCash.ToString();      //Earned cash in this level

        levelCompletedScreen.SetActive(true);
        // Nearly zero rather than zero. Coroutines using WaitForSeconds and Invoke still need
        // timeScale set back to 1 before they can finish in normal time.
        Time.timeScale = 0.000001f;                              //Stop the gameplay
    }

    /// <summary>
    /// Button path for the double reward. GoogleRewardDouble does the same on an ad callback, but
    /// labels the text differently.
    /// </summary>
    public void DoubleTheReward()
    {
        inappScreen.SetActive(true);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(true);
        int newCash = levelCash * 2;
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + newCash);
        currentEarnedCash.text = newCash.ToString(); ;
    }

    /// <summary>
    /// Example: with levelCash 200, this adds 400 more to Coins and displays "Cash earned : 400".
    /// </summary>
    void GoogleRewardDouble()
    {
        inappScreen.SetActive(true);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(true);
        int newCash = levelCash * 2;
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + newCash);
        currentEarnedCash.text = "Cash earned : " + newCash.ToString();
    }

    /// <summary>
    /// Closes the other screens and runs the full completion path, so a skipped level unlocks the
    /// next one and pays levelCash like a win.
    /// </summary>
    public void SkipTheLevel()
    {
        gameObjectiveScreen.SetActive(false);
        levelFailScreen.SetActive(false);
        gamePauseScreen.SetActive(false);

        // Clears every in-app panel first, so no purchase panel remains over the win screen.
        InappFailedButton();
        LevelCompleted();
    }

    void GoogleRewardSkipLevel()
    {
        gameObjectiveScreen.SetActive(false);
        levelFailScreen.SetActive(false);
        gamePauseScreen.SetActive(false);

        InappFailedButton();
        LevelCompleted();
    }

    /// <summary>
    /// Keeps timeScale at 1, unlike the win and pause screens, and empties the reason text that
    /// TimeFailed fills.
    /// </summary>
    public void LevelFailed()
    {
        if (PlayerPrefs.GetInt("CarLevelID") == 10)
        {
            FailedSkipBtn.SetActive(false);
        }
        Time.timeScale = 1;
        useTimeLimit = false;
        levelFailScreen.SetActive(true);
        timesUpText.text = string.Empty;
    }

    /// <summary>
    /// Called from TimeDown once the countdown hits zero. Clearing useTimeLimit stops Update from
    /// calling TimeDown again.
    /// </summary>
    public void TimeFailed()
    {
        Time.timeScale = 1;
        useTimeLimit = false;
        levelFailScreen.SetActive(true);
        timesUpText.text = "Time Over.";
        timeText.text = "00:00";
    }

    /// <summary>
    /// An interstitial may show on each pause, following the DisplayAds rotation.
    /// </summary>
    public void PauseGame()
    {
        DisplayAds();

        if (PlayerPrefs.GetInt("CarLevelID") == 10)
        {
            PauseSkipBtn.SetActive(false);
        }

        gamePauseScreen.SetActive(true);
        // ResumeGame restores timeScale to 1.
        Time.timeScale = 0.00001f;

    }
    
    public void OnFadeImage()
    {
        fadeImg.SetActive(true);
    }

    /// <summary>
    /// Starts play from the objective screen. The time bar shows only for timed levels, and
    /// LevelManager spawns the player. This needs a LevelManager in the scene, or FindObjectOfType
    /// returns null and the call throws.
    /// </summary>
    public void OkButton()
    {
        Time.timeScale = 1;
        if (useTimeLimit == true)
        {
            timeBar.SetActive(true);
        }
        else
        {
            timeBar.SetActive(false);
        }

        pauseButton.SetActive(true);
        bellbutton.Play();
        rewardVideoBtn.SetActive(true);
        pauseButton.SetActive(true);
        FindObjectOfType<LevelManager>().CutSceneCompleted();
        gameObjectiveScreen.SetActive(false);
    }

    /// <summary>
    /// Same as OkButton, but without the bell sound.
    /// </summary>
    public void SkipCutScene()
    {
        Time.timeScale = 1;
        if (useTimeLimit == true)
        {
            timeBar.SetActive(true);
        }
        else
        {
            timeBar.SetActive(false);
        }

        rewardVideoBtn.SetActive(true);
        pauseButton.SetActive(true);
        FindObjectOfType<LevelManager>().CutSceneCompleted();
        gameObjectiveScreen.SetActive(false);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        gamePauseScreen.SetActive(false);

    }

    /// <summary>
    /// timeScale must be 1 before the coroutine starts, because WaitForSeconds uses scaled time. At
    /// 0.000001, the 2-second wait would never end in practice.
    /// </summary>
    public void RetryButton()
    {
        DisplayAds();
        loading.SetActive(true);
        Time.timeScale = 1;
        StartCoroutine(RetryMethod());
    }


    /// <summary>
    /// The 2-second wait gives the loading panel and any ad a moment before the scene reloads from
    /// scratch.
    /// </summary>
    IEnumerator RetryMethod()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MainMenuButton()
    {
        DisplayAds();
        loading.SetActive(true);
        Time.timeScale = 1;
        StartCoroutine(MainMenuMethod());
    }

    IEnumerator MainMenuMethod()
    {
        yield return new WaitForSeconds(2); 
        SceneManager.LoadScene(mainMenuSceneName);
    }

    public void LevelsButton()
    {
        DisplayAds();
        loading.SetActive(true);
        Time.timeScale = 1;
        StartCoroutine(LevelsMethod());
    }

    IEnumerator LevelsMethod()
    {
        yield return new WaitForSeconds(2);
        Debug.Log(levelSceneName);
        SceneManager.LoadScene(levelSceneName);
    }

    /// <summary>
    /// CarLevelID is advanced before the load, so the reloaded scene picks the next level from
    /// PlayerPrefs.
    /// </summary>
    public void NextButton()
    {
        DisplayAds();
        PlayerPrefs.SetInt("CarLevelID", PlayerPrefs.GetInt("CarLevelID") + 1);
        loading.SetActive(true);
        Time.timeScale = 1;
        StartCoroutine(NextMethod());
    }

    IEnumerator NextMethod()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Game 1");
    }

    public void YesRate()
    {
        // Storing 3 turns off the rate prompt for good, because LevelCompleted only shows it while
        // RateGame is below 1.
        PlayerPrefs.SetInt("RateGame", 3);
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);

    }

    public void SetTrue(GameObject target)
    {
        target.SetActive(true);
    }

    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
    }

    public void ToggleObject(GameObject target)
    {
        target.SetActive(!target.activeSelf);
    }

    /// <summary>
    /// The setting is stored as 3 for on and 0 for off. CheckSoundToggles only treats 3 as on.
    /// </summary>
    public void Set_AmbientSound()
    {
        if (ambientSound.isOn)
        {
            PlayerPrefs.SetInt("AmbientSound", 3);
        }
        else
        {
            PlayerPrefs.SetInt("AmbientSound", 0);
        }
        // Deactivating the object silences its AudioSource.
        buttonAudioSource.gameObject.SetActive(ambientSound.isOn);
    }

    public void Set_AmbientMusic()
    {
        if (ambientMusic.isOn)
        {
            PlayerPrefs.SetInt("AmbientMusic", 3);
        }
        else
        {
            PlayerPrefs.SetInt("AmbientMusic", 0);
        }
        bgMusicAudioSource.gameObject.SetActive(ambientMusic.isOn);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so both toggles start off until a 3 is
    /// stored.
    /// </summary>
    void CheckSoundToggles()
    {
        if (PlayerPrefs.GetInt("AmbientSound") == 3)
        {
            ambientSound.isOn = true;
        }
        else
        {
            ambientSound.isOn = false;
        }

        if (PlayerPrefs.GetInt("AmbientMusic") == 3)
        {
            ambientMusic.isOn = true;
        }
        else
        {
            ambientMusic.isOn = false;
        }
    }

    void DisplayAds()
    {
        // A stored ShowAds of 3 skips all interstitials.
        if (PlayerPrefs.GetInt("ShowAds") != 3)
        {
            // Three calls in a row show, in order: a Unity ad if one is ready (otherwise AdMob),
            // then AdMob, then Chartboost if one is cached (otherwise AdMob). The counter then
            // returns to 0.
            if (adsCounter == 0)
            {
                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    AdsManager.instance.ShowUnityAd();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                }
                adsCounter = 1;
            }
            else if (adsCounter == 1)
            {
                AdsManager.instance.ShowAdmobInterstitial();
                adsCounter = 2;
            }
            else if (adsCounter == 2)
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    AdsManager.instance.ShowChartboostInterstitial();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                }

                adsCounter = 0;
            }
        }
    }

    /// <summary>
    /// Tries Unity rewarded video first, then AdMob with code 1, which marks the gameplay-coins
    /// reward. If neither is ready, the failure panel shows. The coins arrive later through a
    /// callback, not here.
    /// </summary>
    public void PlayRewardVideos()
    {
        buttonAudioSource.Play();
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForGameplayCoins();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(1);
        }
        else
        {
            RewardedVideoFailed();
        }
    }

    /// <summary>
    /// Grants a flat 100 coins. GoogleReawardPlayerNative below does the same for the flag polled
    /// in Update.
    /// </summary>
    public void GetRewardedForGameplayCoins()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesGameplayAd.SetActive(true);
    }

    void GoogleReawardPlayerNative()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesGameplayAd.SetActive(true);
    }

    /// <summary>
    /// Same fallback order as PlayRewardVideos, with AdMob code 2 for skipping a level.
    /// </summary>
    public void SkipLevelWatchVideo()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForSkipLevel();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(2);
        }
        else
        {
            RewardedVideoFailed();
        }
    }

    /// <summary>
    /// Same fallback order, with AdMob code 3 for the double reward.
    /// </summary>
    public void DoubleRewardVideo()
    {
        if(UnityEngine.Advertisements.Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForDoubleReward();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(3);
        }
        else
        {
            RewardedVideoFailed();
        }
    }

    /// <summary>
    /// Hides every offer and confirmation panel except the failure notice, leaving inappScreen as
    /// it was.
    /// </summary>
    public void InappFailed()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);
        inappFailed.SetActive(true);
    }

    public void YesNoAdsPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(true);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);
        inappFailed.SetActive(false);
    }

    public void YesUnlockAllPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(true);
        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);
        inappFailed.SetActive(false);
    }

    /// <summary>
    /// Closes the whole in-app overlay and resets every sub-panel, so the next opening starts
    /// empty.
    /// </summary>
    public void InappFailedButton()
    {
        inappScreen.SetActive(false);
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);
        inappFailed.SetActive(false);
        noGameplayAd.SetActive(false);
        yesGameplayAd.SetActive(false);
    }

    /// <summary>
    /// Also sets timeScale back to 1, so closing after a failed ad resumes play.
    /// </summary>
    public void GameplayAdFailed()
    {
        inappScreen.SetActive(false);
        yesGameplayAd.SetActive(false);
        noGameplayAd.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Opens the overlay with only the "no video" panel active.
    /// </summary>
    public void RewardedVideoFailed()
    {
        inappScreen.SetActive(true);
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        skipLevel.SetActive(false);
        yesSkipLevel.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        doubleReward.SetActive(false);
        yesDoubleReward.SetActive(false);
        inappFailed.SetActive(false);
        noGameplayAd.SetActive(true);
    }

    /// <summary>
    /// Runs every frame while useTimeLimit is on. Example: with minutes 1 and seconds 59, seconds
    /// falls by Time.deltaTime to 0 and the display reads "01:00". On the next frame, seconds
    /// resets to 59 and minutes drops to 0. When seconds reaches 0 again with minutes at 0, the
    /// fail check below fires.
    /// </summary>
    public void TimeDown()
    {
        // Rollover frame: this branch changes the values without updating the text.
        if (seconds <= 0)
        {
            seconds = 59;
            if (minutes >= 1)
            {
                minutes--;
            }
            else
            {
                minutes = 0;
                seconds = 0;
                timeText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");

            }
        }
        else
        {
            // Clamped at 0, so a long frame cannot push seconds negative.
            seconds = Mathf.Max(seconds - Time.deltaTime, 0);
            string minutesText;
            // minutes is a float printed without rounding, so a whole value such as 5 shows as
            // "05".
            if (minutes < 10)
            {
                minutesText = "0" + minutes.ToString();
            }
            else
            {
                minutesText = minutes.ToString();
            }

            string secondsText;
            if (seconds < 10)
            {
                secondsText = "0" + Mathf.FloorToInt(seconds).ToString();
            }
            else
            {
                secondsText = Mathf.FloorToInt(seconds).ToString();
            }

            timeText.text = minutesText + ":" + secondsText;


        }
        // The alarm starts in the last 10 seconds, once minutes is 0.
        if (minutes <= 0 && seconds <= 10 && alarmCheck == false)
        {
            alarmCheck = true;
            source.PlayOneShot(alarm);
        }
        // TimeFailed clears useTimeLimit, so this runs on only one frame.
        if (minutes <= 0 && seconds <= 0)
        {
            source.PlayOneShot(loseEffect);
            TimeFailed();

        }
    }

    /// <summary>
    /// Example: minutes 2 and seconds 59 give 179. Zero or negative parts are skipped.
    /// </summary>
    void CheckTimeInitially()               //Used to store time , copy the initial mission values
    {
        startTimeForStars = 0;
        if (minutes > 0)
        {
            startTimeForStars = startTimeForStars + (minutes *60);
        }

        if (seconds > 0)
        {
            startTimeForStars = startTimeForStars + (seconds);
        }

        startTimeForStars = Mathf.Round(startTimeForStars);
    }

    /// <summary>
    /// Loads by build index while showing the load progress as a radial fill and a percentage.
    /// </summary>
    IEnumerator LoadTheLevel(int sceneBuildIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneBuildIndex);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";

            // Unity reports 0.9 once loading is done and only activation remains. The display
            // jumps to 100% and activation is allowed.
            if (ao.progress == .9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }


            yield return null;        //Wait Until Next Frame
        }
    }

    /// <summary>
    /// Same as the index version, but by scene name and with the text only, no radial.
    /// </summary>
    IEnumerator LoadTheLevel(string sceneName)
    {
        ao = SceneManager.LoadSceneAsync(sceneName);
        while (!ao.isDone)
        {
            loadingText.text = ((int)(ao.progress * 100)) + "%";

            if (ao.progress == .9f)
            {

                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }


            yield return null;        //Wait Until Next Frame
        }
    }
}
