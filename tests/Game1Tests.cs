/*
 * Opens "Game 1" fresh for each test, with GameTest's constructor resetting the host before this
 * one registers and opens the scene, then plays it with Host.Run and checks the intro, the spawned
 * camera and the win.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level scene "Game 1" as the example builds it: the car intro and spawn, and the win.
/// </summary>
public class Game1Tests : GameTest
{
    public Game1Tests()
    {
        Game1.Register();
        Host.Open("Game 1");
    }

    [Fact]
    public void CarIntroSpawnsThePlayerFollowedByTheCameraAndTheEnemies()
    {
        LevelManager levelManager = Find<LevelManager>();
        Host.Run(3.9f);
        Assert.True(levelManager.playerCutScene[0].activeSelf);
        Assert.Null(Find<PlayerMovement>());

        // The player appears between 3.9 and 4.1 seconds, when the cutscene closes and the enemy
        // wave turns on.
        Host.Run(0.2f);
        Transform player = Find<PlayerMovement>().transform;
        Assert.False(levelManager.cutscene.activeSelf);
        Assert.True(levelManager.enemyWaveSystem.activeSelf);
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), enemy => Assert.True(enemy.enableAI));

        Transform guard = Object.FindObjectsOfType<EnemyAI>()[0].transform;
        Transform camera = Find<CameraFollow>().transform;
        player.position = new Vector3(3, 0, 0);
        Host.Run(1);
        // With the player at (3,0,0), the scene's camera sits at (3,5,-10) after a second, an
        // offset of (0,5,-10).
        Assert.Equal(new Vector3(3, 5, -10), camera.position);
        Assert.True(Vector3.Distance(guard.position, player.position) < 6);
    }

    [Fact]
    public void WithNoCameraInTheSceneTheGameCameraResourceFollows()
    {
        Object.Destroy(Find<CameraFollow>().gameObject);
        Host.Run(4.1f);
        CameraFollow camera = Find<CameraFollow>();
        // With the scene's camera destroyed before the spawn, a copy of the GameCamera resource
        // appears and follows with no offset.
        Assert.Equal("GameCamera(Clone)", camera.name);
        Find<PlayerMovement>().transform.position = new Vector3(1, 2, 3);
        Host.Frame();
        Assert.Equal(new Vector3(1, 2, 3), camera.transform.position);
    }

    [Fact]
    public void KeypadEnterWinsTheLevel()
    {
        PlayerPrefs.SetInt("CarLevelID", 2);
        PlayerPrefs.SetInt("LevelNum1", 3);
        PlayerPrefs.SetInt("Coins", 50);
        GameStateManager gameState = GameStateManager.instance;
        Host.Run(4.1f);

        Host.PressKey(KeyCode.KeypadEnter);
        Host.Frame();
        // Coins 50 plus the 100 earned at CarLevelID 2 give 150, and LevelNum1 moves from 3 to 4.
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("100", gameState.currentEarnedCash.text);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelNum1"));
        Assert.True(gameState.levelCompletedScreen.activeSelf);
        Assert.False(gameState.gameRateScreen.activeSelf);
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), enemy => Assert.False(enemy.enableAI));
    }
}
