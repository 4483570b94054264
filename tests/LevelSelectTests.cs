/*
 * Drives the level-select menu. OpenMenu registers the Day, Night and Game scenes, each of which
 * builds a marker object, then opens a scene holding SelectionMood and an AdsManager. Tests call
 * the menu's button methods and check PlayerPrefs, the active scene name, vibrations and ad
 * rewards. The menu's own scene is named "Level", and that is where a test with an unowned car
 * ends up.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level-select menu, SelectionMood with AdsManager beside it.
/// </summary>
public class LevelSelectTests : GameTest
{
    SelectionMood menu;

    void OpenMenu()
    {
        Host.RegisterScene("Day", 4, () => new GameObject("DayLevel"));
        Host.RegisterScene("Night", 5, () => new GameObject("NightLevel"));
        Host.RegisterScene("Game", 3, () => new GameObject("BuildIndexThree"));
        Open(() =>
        {
            menu = Inspector.Fill(new GameObject("Menu").AddComponent<SelectionMood>());
            menu.LevelNameDay = "Day";
            menu.LevelNameNight = "Night";
            menu.temp = 2;
            new GameObject("AdsManager").AddComponent<AdsManager>();
        });
    }

    static string Scene()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void ChoosingTheUnlockedLevelStoresItAndGoesOnToSelectCar()
    {
        PlayerPrefs.SetInt("Coins", 250);
        OpenMenu();
        Assert.Equal("250", menu.scoreText.text);
        menu.LoadLevel(2);
        Assert.Equal(2, PlayerPrefs.GetInt("CarLevelID"));
        Assert.Equal(2, menu.buttonAudioSource.played.Count);
        Assert.Equal(1, Handheld.vibrations);

        // Choosing level 1 next leaves CarLevelID at 2, vibrates again and plays one more button
        // sound than the two from the first choice.
        menu.LoadLevel(1);
        Assert.Equal(2, PlayerPrefs.GetInt("CarLevelID"));
        Assert.Equal(2, Handheld.vibrations);
        Assert.Equal(3, menu.buttonAudioSource.played.Count);
    }

    [Fact]
    public void AnOwnedCarLoadsTheDayLevelShowingProgress()
    {
        // Car0 set to 3 marks the first car as owned. After one frame the loading text ends in a
        // percent sign, and by 0.2 s the Day scene is active.
        PlayerPrefs.SetInt("Car0", 3);
        OpenMenu();
        menu.SelectCar();
        Assert.True(menu.Loading.activeSelf);
        Host.Frame();
        Assert.EndsWith("%", menu.loadingText.text);
        Host.Run(0.2f);
        Assert.Equal("Day", Scene());
        Assert.Equal(0, Handheld.vibrations);
    }

    [Fact]
    public void NightModeLoadsTheNightLevel()
    {
        PlayerPrefs.SetInt("Car0", 3);
        // NightMode set to 3 sends the same load to the Night scene.
        PlayerPrefs.SetInt("NightMode", 3);
        OpenMenu();
        menu.SelectCar();
        Host.Run(0.2f);
        Assert.Equal("Night", Scene());
    }

    [Fact]
    public void ACarNotOwnedVibratesAndLoadsNothing()
    {
        OpenMenu();
        menu.SelectCar();
        Host.Run(0.2f);
        Assert.Equal(1, Handheld.vibrations);
        Assert.False(menu.Loading.activeSelf);
        // When the car is not owned, the scene stays "Level", the menu's own.
        Assert.Equal("Level", Scene());
    }

    [Fact]
    public void LoadTheLevelLoadsBuildIndexThreeAndModesAreStored()
    {
        OpenMenu();
        menu.ProfessionalMode();
        Assert.Equal(3, PlayerPrefs.GetInt("Professional"));
        menu.NormalMode();
        Assert.Equal(0, PlayerPrefs.GetInt("Professional"));
        // LoadTheLevel loads build index 3, registered above as "Game", and needs only one frame.
        menu.LoadTheLevel();
        Assert.True(menu.Loading.activeSelf);
        Host.Frame();
        Assert.Equal("Game", Scene());
    }

    [Fact]
    public void FreeCoinsWithNoVideoShowTheNoRewardPanel()
    {
        OpenMenu();
        menu.GetFreeCoins();
        Assert.True(menu.noRewardedVideo.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void FreeCoinsFromAUnityOrAdMobVideoPayAHundred()
    {
        PlayerPrefs.SetInt("Coins", 250);
        OpenMenu();
        UnityEngine.Advertisements.Advertisement.MarkReady();
        menu.GetFreeCoins();
        Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
        Assert.True(menu.yesRewardedVideo.activeSelf);
        Assert.Equal("350", menu.scoreText.text);

        // Unlike the in-level AdMob reward, this one is paid and shown at once, with no frame run
        // between the call and the check.
        AdsManager.instance.rewardBasedVideo.MarkReady();
        menu.GetFreeCoins();
        Assert.Equal(450, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("450", menu.scoreText.text);
    }
}
