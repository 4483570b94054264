/*
 * Drives GameStateManager through a built "Game 1" level. Play registers and builds the scene,
 * adds a configured LevelManager1, a player prefab and a follow camera, stores
 * GameStateManager.instance and runs one frame. Each test then calls the manager's public button
 * and event methods and checks screens, PlayerPrefs, Time.timeScale, played audio and ad counts.
 * Timed behaviour is checked by advancing Host's clock with Run or Frame, usually with one
 * assertion just before a threshold and one just after it. The gameState and levelManager1 fields
 * hold values only once Play has run.
 */
using UnityEngine;
using System.Linq;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// GameStateManager's level screens in the scene "Game 1", with a LevelManager1
/// beside it that sets the objective.
/// </summary>
public class LevelScreenTests : GameTest
{
    /// <summary>
    /// Read from GameStateManager.instance after the scene opens, so it is null until Play has run.
    /// </summary>
    GameStateManager gameState;
    LevelManager1 levelManager1;

    /// <summary>
    /// The defaults give a level with no cut scene and no time limit. Level cash 50 and the
    /// objective "Find the key" are fixed values the tests assert against, such as the 100 reported
    /// after doubling 50.
    /// </summary>
    void Play(bool haveCutScene = false, bool mustWatchCutScene = false, bool useTime = false, float seconds = 30, float minutes = 0)
    {
        Game1.Register();
        Open(() =>
        {
            Game1.Build();
            // The assignments below come after Inspector.Fill, so these settings replace whatever
            // Fill put in the same fields.
            levelManager1 = Inspector.Fill(new GameObject("LevelManager1").AddComponent<LevelManager1>());
            GameObject player = Host.Prefab("SciFiPlayer");
            player.tag = "Player";
            player.AddComponent<PlayerMovement>();
            // The player is tagged and given PlayerMovement before it is handed to LevelManager1
            // as its only player entry.
            levelManager1.player = new GameObject[] { player };
            levelManager1.haveCutScene = haveCutScene;
            levelManager1.mustWatchCutScene = mustWatchCutScene;
            levelManager1.useTime = useTime;
            levelManager1.seconds = seconds;
            levelManager1.minutes = minutes;
            levelManager1.levelCash = 50;
            levelManager1.objective = "Find the key";
            new GameObject("SciFiCamera").AddComponent<Schi_Fi_Cam_Follow>();
        });
        gameState = GameStateManager.instance;
        // Runs one frame so each test starts after the scene's first update.
        Host.Frame();
    }

    [Fact]
    public void ObjectiveWithoutIntroIsTypedWithItsButtons()
    {
        // Time scale is set near zero first, so the assertion below shows that opening the level
        // restores it to 1.
        Time.timeScale = 0.000001f;
        Play(useTime: true);
        Assert.Equal(1, Time.timeScale);
        Assert.True(gameState.gameObjectiveScreen.activeSelf);
        Assert.True(gameState.gameObjectivePanelWithoutCutScene.activeSelf);
        Assert.True(gameState.objectiveButtonSBG.activeSelf);
        Assert.True(gameState.OBJECTIVESKIPBTN.activeSelf);
        Assert.Equal(50, gameState.levelCash);
        Assert.Equal(30, gameState.seconds);
        // The objective text is typed out over time, so a second passes before the full text is
        // checked.
        Host.Run(1);
        Assert.Equal("Find the key", gameState.gameObjectivePanelWithoutCutScene.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AtLevelTenTheObjectiveSkipButtonHides()
    {
        // The level index is stored before Play so the level can read it while it is built. At
        // level 10 the objective skip button is expected to be hidden.
        PlayerPrefs.SetInt("CarLevelID", 10);
        Play();
        Assert.False(gameState.OBJECTIVESKIPBTN.activeSelf);
    }

    [Fact]
    public void IntroShowsTheButtonsAfterSkipTime()
    {
        Play(haveCutScene: true);
        Assert.True(gameState.gameObjectivePanelWithCutScene.activeSelf);
        // The buttons are still hidden at 3.9 s and shown by 4.1 s, which pins the threshold near
        // 4 s.
        Host.Run(3.9f);
        Assert.False(gameState.objectiveButtonSBG.activeSelf);
        Assert.Equal("Find the key", gameState.gameObjectivePanelWithCutScene.GetComponent<UnityEngine.UI.Text>().text);
        Host.Run(0.2f);
        Assert.True(gameState.objectiveButtonSBG.activeSelf);
    }

    [Fact]
    public void IntroThatMustBeWatchedShowsTheButtonsThreeSecondsIn()
    {
        Play(haveCutScene: true, mustWatchCutScene: true);
        // When the intro must be watched, the buttons appear at 3 s, earlier than the 4 s of a
        // skippable intro.
        BecomesTrueAt(3, () => gameState.objectiveButtonSBG.activeSelf);
    }

    [Fact]
    public void ShowPlayButtonDuringObjectiveShowsThemThreeSecondsLater()
    {
        Play(haveCutScene: true);
        // CancelInvoke drops LevelManager1's pending Invoke calls, so the buttons can only come
        // from ShowPlayButtonDuringObj's own 3 s delay.
        levelManager1.CancelInvoke();
        gameState.ShowPlayButtonDuringObj();
        BecomesTrueAt(3, () => gameState.objectiveButtonSBG.activeSelf);
    }

    [Fact]
    public void OkButtonStartsPlayAndSpawnsTheCar()
    {
        Play(useTime: true);
        // With a time limit, the OK button shows the time bar and rings the bell once. Compare
        // SkipCutScene below, where no time limit means neither happens.
        gameState.OkButton();
        Assert.True(gameState.timeBar.activeSelf);
        Assert.True(gameState.pauseButton.activeSelf);
        Assert.True(gameState.rewardVideoBtn.activeSelf);
        Assert.Single(gameState.bellbutton.played);
        Assert.False(gameState.gameObjectiveScreen.activeSelf);
        Assert.NotNull(Find<PlayerMovement>());
    }

    [Fact]
    public void SkipCutSceneWithoutTimeLimitHidesTheTimeBarAndRingsNoBell()
    {
        Play(haveCutScene: true);
        gameState.SkipCutScene();
        Assert.False(gameState.timeBar.activeSelf);
        Assert.True(gameState.rewardVideoBtn.activeSelf);
        Assert.Empty(gameState.bellbutton.played);
        Assert.False(gameState.gameObjectiveScreen.activeSelf);
        Assert.NotNull(Find<PlayerMovement>());
    }

    [Fact]
    public void SpawnPlayerPlacesTheCarAndBothCamerasFollowIt()
    {
        Play();
        // The spawn point is moved before SpawnPlayer, so the car's position shows it was placed
        // at that point.
        levelManager1.spawnPoint.position = new Vector3(2, 0, 0);
        levelManager1.SpawnPlayer();
        Transform player = Find<PlayerMovement>().transform;
        Assert.Equal(new Vector3(2, 0, 0), player.position);
        Assert.True(levelManager1.enemyWaveSystem.activeSelf);
        // The frames around the move let both follow cameras update. After the car moves to (2, 0,
        // 4) they are expected at (0, 5, -6) and (0, 0, 4).
        Host.Frame();
        player.position = new Vector3(2, 0, 4);
        Host.Frame();
        Assert.Equal(new Vector3(0, 5, -6), Find<CameraFollow>().transform.position);
        Assert.Equal(new Vector3(0, 0, 4), Find<Schi_Fi_Cam_Follow>().transform.position);
    }

    [Fact]
    public void CountdownAlarmsAtTenSecondsAndFailsAtZero()
    {
        // Twelve seconds show as 00:11 after the first frame. The alarm is silent through 1 s and
        // sounds once by 2.1 s. By 12.1 s the lose effect has played, the fail screen shows "Time
        // Over." and the text reads 00:00. One more second adds no sound.
        Play(useTime: true, seconds: 12);
        Assert.Equal("00:11", gameState.timeText.text);
        AudioSource source = gameState.GetComponent<AudioSource>();
        Host.Run(1);
        Assert.Empty(source.played);
        Host.Run(1.1f);
        Assert.Equal(new[] { gameState.alarm }, source.played);
        Host.Run(10);
        Assert.Equal(new[] { gameState.alarm, gameState.loseEffect }, source.played);
        Assert.True(gameState.levelFailScreen.activeSelf);
        Assert.Equal("Time Over.", gameState.timesUpText.text);
        Assert.Equal("00:00", gameState.timeText.text);
        Host.Run(1);
        Assert.Equal(2, source.played.Count);
    }

    [Fact]
    public void TwoMinutesRunOutAfterAbout118Seconds()
    {
        // Two minutes and zero seconds make 120 s. The fail screen is still hidden at 117 s and
        // shown by 119 s.
        Play(useTime: true, seconds: 0, minutes: 2);
        Host.Run(117);
        Assert.False(gameState.levelFailScreen.activeSelf);
        Host.Run(2);
        Assert.True(gameState.levelFailScreen.activeSelf);
    }

    [Fact]
    public void AtLevelNineTheWinShowsTheCongratulationsWithoutRetry()
    {
        // LevelNum1 is preset to 5 and checked to be unchanged after the win at level 9.
        PlayerPrefs.SetInt("CarLevelID", 9);
        PlayerPrefs.SetInt("LevelNum1", 5);
        Play();
        gameState.LevelCompleted();
        Assert.True(gameState.congrates.activeSelf);
        Assert.False(gameState.retrybtn.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelNum1"));
    }

    [Fact]
    public void RateScreenShowsOnEveryThirdWinUntilRated()
    {
        Play();
        // Each pass hides the rate screen first, so only that win can show it. Wins 3 and 6 show
        // it and the others do not.
        for (int win = 1; win <= 6; win++)
        {
            gameState.gameRateScreen.SetActive(false);
            gameState.LevelCompleted();
            Assert.Equal(win % 3 == 0, gameState.gameRateScreen.activeSelf);
        }

        gameState.gameRateScreen.SetActive(false);
        // YesRate stores 3 under RateGame and opens the store page for Application.identifier.
        // After that, wins 7 to 9 include a third-win turn, yet the screen stays hidden.
        gameState.YesRate();
        Assert.Equal(3, PlayerPrefs.GetInt("RateGame"));
        Assert.Equal("http://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
        for (int win = 1; win <= 3; win++)
        {
            gameState.LevelCompleted();
        }
        Assert.False(gameState.gameRateScreen.activeSelf);
    }

    [Fact]
    public void LevelFailedShowsTheFailScreenAndStopsTheCountdown()
    {
        // Level 10 hides the fail screen's skip button, just as it hides the objective skip
        // button.
        PlayerPrefs.SetInt("CarLevelID", 10);
        Play(useTime: true);
        // The text and the time scale are set to non-default values, so the assertions show that
        // LevelFailed clears the text and restores timeScale to 1.
        gameState.timesUpText.text = "Time Over.";
        Time.timeScale = 0.5f;
        gameState.LevelFailed();
        Assert.True(gameState.levelFailScreen.activeSelf);
        Assert.False(gameState.FailedSkipBtn.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(string.Empty, gameState.timesUpText.text);
        // The timer text is captured and compared again after 2 s to show the countdown has
        // stopped.
        string shown = gameState.timeText.text;
        Host.Run(2);
        Assert.Equal(shown, gameState.timeText.text);
    }

    [Fact]
    public void PauseAndResume()
    {
        Play();
        // Pausing sets timeScale to 0.00001 rather than 0 and moves the interstitial counter from
        // 0 to 1.
        gameState.PauseGame();
        Assert.True(gameState.gamePauseScreen.activeSelf);
        Assert.True(gameState.PauseSkipBtn.activeSelf);
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.Equal(1, GameStateManager.adsCounter);
        gameState.ResumeGame();
        Assert.False(gameState.gamePauseScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("RetryButton", "Level")]
    [InlineData("MainMenuButton", "CanvasScene")]
    [InlineData("LevelsButton", "Level Selection")]
    [InlineData("NextButton", "Game 1")]
    public void LeavingTheLevelLoadsItsSceneTwoSecondsLater(string button, string scene)
    {
        // The menu and level-select scenes are registered empty under build indices 0 and 3, so
        // each load can be checked by scene name.
        Host.RegisterScene("CanvasScene", 0, () => { });
        Host.RegisterScene("Level Selection", 3, () => { });
        Play();
        gameState.LevelCompleted();
        gameState.SendMessage(button);
        Assert.True(gameState.loading.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, GameStateManager.adsCounter);
        // Only NextButton advances CarLevelID, from the unset 0 to 1.
        Assert.Equal(button == "NextButton" ? 1 : 0, PlayerPrefs.GetInt("CarLevelID"));
        // The manager belongs to the old scene. It compares equal to null once that scene is
        // unloaded, which is expected at 2 s.
        BecomesTrueAt(2, () => gameState == null);
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InterstitialTurnsShowUnityAdMobThenChartboost()
    {
        Play();
        // Every network is marked ready on each turn, so the counts reflect only the rotation.
        // Four pauses give Unity two shows and AdMob and Chartboost one each, with the fourth turn
        // wrapping back to Unity.
        for (int turn = 0; turn < 4; turn++)
        {
            UnityEngine.Advertisements.Advertisement.MarkReady();
            ChartboostSDK.Chartboost.MarkReady();
            GoogleMobileAds.Api.InterstitialAd.MarkReady();
            gameState.PauseGame();
        }
        Assert.Equal(2, UnityEngine.Advertisements.Advertisement.shows);
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.shows);
        Assert.Equal(1, ChartboostSDK.Chartboost.shows);
    }

    [Fact]
    public void InterstitialTurnsFallBackToAdMobWhenTheOthersHaveNone()
    {
        Play();
        // Only AdMob is ready, so every turn falls back to it. After three pauses the counter has
        // wrapped back to 0.
        for (int turn = 0; turn < 3; turn++)
        {
            GoogleMobileAds.Api.InterstitialAd.MarkReady();
            gameState.PauseGame();
        }
        Assert.Equal(3, GoogleMobileAds.Api.InterstitialAd.shows);
        Assert.Equal(0, GameStateManager.adsCounter);
    }

    [Fact]
    public void ShowAdsThreeShowsNoInterstitial()
    {
        // With ShowAds set to 3, no interstitial is shown and the counter stays at 0 even though a
        // Unity ad is ready.
        PlayerPrefs.SetInt("ShowAds", 3);
        Play();
        UnityEngine.Advertisements.Advertisement.MarkReady();
        gameState.PauseGame();
        Assert.Equal(0, UnityEngine.Advertisements.Advertisement.shows);
        Assert.Equal(0, GameStateManager.adsCounter);
    }

    [Fact]
    public void WithNoVideoReadyTheNoVideoPanelShows()
    {
        Play();
        // With no video marked ready, skipping by video shows the no-ad panel and does not
        // complete the level.
        gameState.SkipLevelWatchVideo();
        Assert.True(gameState.inappScreen.activeSelf);
        Assert.True(gameState.noGameplayAd.activeSelf);
        Assert.False(gameState.levelCompletedScreen.activeSelf);
    }

    [Fact]
    public void AFinishedUnityVideoPaysCoinsSkipsTheLevelOrDoublesTheReward()
    {
        Play();
        UnityEngine.Advertisements.Advertisement.MarkReady();
        // Each Unity video is marked ready just before its request. The reward pays 100 coins.
        // Skipping pays 50 and completes the level. Doubling pays another 100, with earned cash
        // shown as 100, twice the level cash of 50. The coin totals run 100, 150 and 250.
        gameState.PlayRewardVideos();
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.True(gameState.yesGameplayAd.activeSelf);

        UnityEngine.Advertisements.Advertisement.MarkReady();
        gameState.SkipLevelWatchVideo();
        Assert.True(gameState.levelCompletedScreen.activeSelf);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));

        UnityEngine.Advertisements.Advertisement.MarkReady();
        gameState.DoubleRewardVideo();
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("100", gameState.currentEarnedCash.text);
        Assert.True(gameState.yesDoubleReward.activeSelf);
    }

    [Fact]
    public void AnAdMobRewardIsPaidOnceByTheNextUpdate()
    {
        Play();
        AdsManager.instance.rewardBasedVideo.MarkReady();
        // The AdMob reward is not paid inside the call: coins stay at 0 until a later update, here
        // within 0.1 s. The totals match the Unity test, but the earned cash text carries a label.
        gameState.PlayRewardVideos();
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Host.Run(0.1f);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));

        AdsManager.instance.rewardBasedVideo.MarkReady();
        gameState.SkipLevelWatchVideo();
        Host.Frame();
        Assert.True(gameState.levelCompletedScreen.activeSelf);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));

        AdsManager.instance.rewardBasedVideo.MarkReady();
        gameState.DoubleRewardVideo();
        Host.Run(0.1f);
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Cash earned : 100", gameState.currentEarnedCash.text);
    }

    [Fact]
    public void PurchaseResultScreensShowJustTheirPanels()
    {
        Play();
        GameObject[] panels = { gameState.inappScreen, gameState.unlockAll, gameState.yesUnlockedAll, gameState.skipLevel, gameState.yesSkipLevel, gameState.removeAds, gameState.yesRemoveAds, gameState.doubleReward, gameState.yesDoubleReward, gameState.inappFailed, gameState.yesGameplayAd, gameState.noGameplayAd };
        // Activates every panel, sends the named message, then lists the names of the panels still
        // active, in array order. The string therefore shows exactly which panels the method hid.
        string Shown(string method)
        {
            foreach (GameObject panel in panels)
            {
                panel.SetActive(true);
            }
            gameState.SendMessage(method);
            return string.Join(",", System.Array.FindAll(panels, panel => panel.activeSelf).Select(panel => panel.name));
        }

        Assert.Equal("inappScreen,inappFailed,yesGameplayAd,noGameplayAd", Shown("InappFailed"));
        Assert.Equal("inappScreen,yesRemoveAds,yesGameplayAd,noGameplayAd", Shown("YesNoAdsPurchased"));
        Assert.Equal("inappScreen,yesUnlockedAll,yesGameplayAd,noGameplayAd", Shown("YesUnlockAllPurchased"));
        // An empty result means InappFailedButton hid all twelve panels.
        Assert.Equal("", Shown("InappFailedButton"));
        // Time is slowed first to show that GameplayAdFailed restores timeScale to 1. It hides
        // only the in-app screen and the two gameplay-ad panels.
        Time.timeScale = 0.5f;
        Assert.Equal("unlockAll,yesUnlockedAll,skipLevel,yesSkipLevel,removeAds,yesRemoveAds,doubleReward,yesDoubleReward,inappFailed", Shown("GameplayAdFailed"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void UnsetSoundKeysStartBothTogglesOff()
    {
        // With neither key stored, both toggles start off. In the next test a stored 3 turns them
        // on.
        Play();
        Assert.False(gameState.ambientSound.isOn);
        Assert.False(gameState.ambientMusic.isOn);
    }

    [Fact]
    public void SoundTogglesStoreThreeOrZeroAndSwitchTheSources()
    {
        // A stored 3 turns each toggle on at start. The setters write 3 or 0 and activate or
        // deactivate the game object of the matching audio source.
        PlayerPrefs.SetInt("AmbientSound", 3);
        PlayerPrefs.SetInt("AmbientMusic", 3);
        Play();
        Assert.True(gameState.ambientSound.isOn);
        Assert.True(gameState.ambientMusic.isOn);

        gameState.ambientSound.isOn = false;
        gameState.Set_AmbientSound();
        gameState.ambientMusic.isOn = false;
        gameState.Set_AmbientMusic();
        Assert.Equal(0, PlayerPrefs.GetInt("AmbientSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("AmbientMusic"));
        Assert.False(gameState.buttonAudioSource.gameObject.activeSelf);
        Assert.False(gameState.bgMusicAudioSource.gameObject.activeSelf);

        gameState.ambientMusic.isOn = true;
        gameState.Set_AmbientMusic();
        Assert.Equal(3, PlayerPrefs.GetInt("AmbientMusic"));
        Assert.True(gameState.bgMusicAudioSource.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenHelpersShowHideAndToggle()
    {
        Play();
        // A new object starts active, so SetFalse must change it. ToggleObject then flips it from
        // active back to inactive.
        GameObject target = new GameObject("target");
        gameState.SetFalse(target);
        Assert.False(target.activeSelf);
        gameState.SetTrue(target);
        Assert.True(target.activeSelf);
        gameState.ToggleObject(target);
        Assert.False(target.activeSelf);
        gameState.OnFadeImage();
        Assert.True(gameState.fadeImg.activeSelf);
    }
}
