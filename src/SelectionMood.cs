/*
 * Drives the level-select menu through PlayerPrefs keys for coins, chosen level, mode and night
 * setting, and loads scenes either directly by build index or asynchronously with a progress
 * readout. LoadLevel accepts only the level index equal to temp, stores it as CarLevelID and hands
 * off to SelectCar. SelectCar loads the day or night scene when the car flag for ID equals 3. The
 * reward methods add 100 coins and show the in-app screen. GetFreeCoins tries a Unity ad, then an
 * AdMob video, then shows the no-reward screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class SelectionMood : MonoBehaviour
{
    public static SelectionMood instance;
    /// <summary>
    /// Both coroutines share this field, so a second load replaces the tracked operation.
    /// </summary>
    AsyncOperation ao;
    public string LevelNameDay = "MainLevel";
    public string LevelNameNight = "MainLevel";
    public Text loadingText, scoreText;
    public GameObject inappScreen, yesRewardedVideo, noRewardedVideo;
    /// <summary>
    /// LoadLevel proceeds only when the requested id equals this value.
    /// </summary>
    [Tooltip("Used to Lock Levels.")]
    public int temp;
    public AudioSource buttonAudioSource;
    /// <summary>
    /// ID is private and not assigned in this class, so it keeps its default 0 and SelectCar reads
    /// the key "Car0".
    /// </summary>
    int ID;
    public GameObject Loading;
    public Image loadingRadial;
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Refreshes the coin display each time the menu object is enabled.
    /// </summary>
    void OnEnable()
    {
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void LoadTheLevel()
    {
        // Loads build index 3 directly, without the progress coroutine.
        Loading.SetActive(true);
        SceneManager.LoadScene(3);

        Debug.Log(PlayerPrefs.GetInt("CarLevelID"));
    }
    public void ProfessionalMode()
    {
        // 3 marks professional mode and 0 marks normal mode; SurvivalMood also resets this key to
        // 0.
        PlayerPrefs.SetInt("Professional", 3);
    }
    public void NormalMode()
    {
        PlayerPrefs.SetInt("Professional", 0);
    }

    public void LoadLevel(int id)
    {
        Debug.Log("dfsdf");

        // Example: with temp 2, LoadLevel(2) saves CarLevelID 2 and calls SelectCar, while
        // LoadLevel(1) only vibrates; the button sound plays in both cases.
        if (id == temp)
        {
            PlayerPrefs.SetInt("CarLevelID", id);
            PlayerPrefs.GetInt("CarID");
            Debug.Log(PlayerPrefs.GetInt("CarLevelID"));
            SelectCar();
        }
        else
        {
            Handheld.Vibrate();
        }
        buttonAudioSource.Play();

    }
    public void SelectCar()
    {
        buttonAudioSource.Play();

        if (PlayerPrefs.GetInt("Car" + ID) == 3)
        {
            Debug.Log(PlayerPrefs.GetInt("CarID"));
            Loading.SetActive(true);
            // A NightMode value of 3 picks LevelNameNight; any other value, including an unset key
            // read as 0, picks LevelNameDay.
            if (PlayerPrefs.GetInt("NightMode") == 3)
            {
                StartCoroutine(LoadTheLevel(LevelNameNight));
            }
            else
            {
                StartCoroutine(LoadTheLevel(LevelNameDay));
            }
        }
        else
        {
            Handheld.Vibrate();
        }
    }
    /// <summary>
    /// This coroutine overload takes a build index and also fills the radial; it is told apart from
    /// the public parameterless LoadTheLevel by its argument.
    /// </summary>
    IEnumerator LoadTheLevel(int sceneBuildIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneBuildIndex);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = (int)(ao.progress * 100) + "%";
            // Unity holds progress at 0.9 while activation is pending, so this branch jumps the
            // readout to 100% and allows activation.
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    /// <summary>
    /// SelectCar uses this string overload, which updates only the text and not the radial.
    /// </summary>
    IEnumerator LoadTheLevel(string sceneName)
    {
        ao = SceneManager.LoadSceneAsync(sceneName);
        while (!ao.isDone)
        {
            loadingText.text = (int)(ao.progress * 100) + "%";
            if (ao.progress == 0.9f)
            {
                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    public void YesLevelSelectReward()
    {

        // GetInt returns 0 for an absent key, so the first reward leaves 100 coins.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();

    }
    /// <summary>
    /// Has the same effect as YesLevelSelectReward but is private.
    /// </summary>
    void GoogleRewardPlayer()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    public void NoMainMenuReward()
    {
        inappScreen.SetActive(true);
        noRewardedVideo.SetActive(true);
    }
    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        // Unity Ads take priority, and AdMob is tried only when no Unity ad is ready; the argument
        // 5 is passed through to AdsManager.
        if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForMainMenu();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(5);
        }
        else
        {
            NoMainMenuReward();
        }

    }







}
