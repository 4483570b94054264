/*
 * Opens a "Level" scene holding Game1.BuildGameState's objects plus the test's own, keeps
 * GameStateManager.instance, then drives it with Host.Run, Touch and direct calls. The tests check
 * which mission level is switched on, crate spawning and counting, crate throwing, survival
 * spawns, and when the win or fail screen appears. Levels and ActiveLevels work as a pair: the
 * first makes two inactive candidates, the second lists the ones a loader has switched on.
 */
using UnityEngine;
using System.Linq;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The level loaders, the crates and the survival mode, in a level scene with its
/// GameStateManager.
/// </summary>
public class LevelAndCrateTests : GameTest
{
    GameStateManager gameState;

    void Play(System.Action build)
    {
        Open(() =>
        {
            Game1.BuildGameState();
            build();
        });
        gameState = GameStateManager.instance;
    }

    static GameObject[] Levels(string prefix)
    {
        GameObject[] levels = { new GameObject(prefix + "1"), new GameObject(prefix + "2") };
        // These are deactivated while the scene is still building, when IsLive is false, so no
        // OnDisable is sent; they simply start inactive for the loader to choose from.
        levels[0].SetActive(false);
        levels[1].SetActive(false);
        return levels;
    }

    static string ActiveLevels()
    {
        // FindObjectsOfType skips inactive objects and every object has a Transform, so this joins
        // the names of active objects starting with Mission, such as "MissionL2", or gives an
        // empty string when none is on.
        return string.Join(",", System.Array.ConvertAll(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Mission")), t => t.name));
    }

    /// <summary>
    /// The rows show MissionL winning over MissionS, no level turned on when neither is set, and
    /// testingGame picking the first level where the others pick the second.
    /// </summary>
    [Theory]
    [InlineData(1, 1, false, "MissionL2")]
    [InlineData(0, 1, false, "MissionS2")]
    [InlineData(0, 0, false, "")]
    [InlineData(1, 0, true, "MissionL1")]
    public void LevelLoaderTurnsOnTheStoredMissionLevel(int missionL, int missionS, bool testingGame, string expected)
    {
        PlayerPrefs.SetInt("MissionL", missionL);
        PlayerPrefs.SetInt("MissionS", missionS);
        PlayerPrefs.SetInt("CarLevelID", 1);
        Play(() =>
        {
            LevelLoader loader = new GameObject("Loader").AddComponent<LevelLoader>();
            loader.LevelsForMissionL = Levels("MissionL");
            loader.LevelsForMissionS = Levels("MissionS");
            loader.testingGame = testingGame;
            loader.levelNumber = 1;
        });
        Assert.Equal(expected, ActiveLevels());
    }

    [Theory]
    [InlineData(false, "Mission2")]
    [InlineData(true, "Mission1")]
    public void LevelLoader1TurnsOnTheStoredLevel(bool testingGame, string expected)
    {
        PlayerPrefs.SetInt("CarLevelID", 1);
        Play(() =>
        {
            LevelLoader1 loader = new GameObject("Loader").AddComponent<LevelLoader1>();
            loader.Levels = Levels("Mission");
            loader.testingGame = testingGame;
            loader.levelNumber = 1;
        });
        Assert.Equal(expected, ActiveLevels());
    }

    [Fact]
    public void SpawnerDropsCratesUntilTheCountIsReachedThenWins()
    {
        Spawner spawner = null;
        Play(() =>
        {
            spawner = Inspector.Fill(new GameObject("Spawner").AddComponent<Spawner>());
            spawner.transform.position = new Vector3(10, 0, 0);
            spawner.cubes = new GameObject[] { Host.Prefab("Crate A"), Host.Prefab("Crate B") };
            spawner.spawnvalues = new Vector3(3, 0, 3);
            spawner.startwait = 1;
            spawner.spawnleastwait = 0.5f;
            spawner.spawnmostwait = 0.5f;
            spawner.numbers = 2;
        });
        // With startwait 1 nothing has spawned at 0.9 s; by 2.9 s there are four crates, each
        // within the spawnvalues reach of 3 around the spawner at x 10, z 0, at height 1.
        Host.Run(0.9f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Crate"));
        Host.Run(2);
        Transform[] crates = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Crate")).ToArray();
        Assert.Equal(4, crates.Length);
        Assert.All(crates, crate => Assert.True(System.Math.Abs(crate.position.x - 10) <= 3 && System.Math.Abs(crate.position.z) <= 3 && crate.position.y == 1));
        Assert.Equal("Score: 0 / 2", spawner.counterCratetext.text);

        spawner.CrateDestroyed();
        spawner.CrateDestroyed();
        // After both crates count, the win screen is still hidden 4.8 s later and shown by 5.1 s.
        Host.Run(4.8f);
        Assert.False(gameState.levelCompletedScreen.activeSelf);
        Assert.Equal("Score: 2 / 2", spawner.counterCratetext.text);
        Host.Run(0.3f);
        Assert.True(gameState.levelCompletedScreen.activeSelf);
        int spawned = Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Crate"));
        // Once the level is won, no more crates appear over the next two seconds.
        Host.Run(2);
        Assert.Equal(spawned, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Crate")));
    }

    [Fact]
    public void CrateDestroyCountsMissesThenFailsTheLevel()
    {
        CrateDestroy counter = null;
        Play(() =>
        {
            counter = Inspector.Fill(Body("Floor").AddComponent<CrateDestroy>());
            counter.maxcrate = 1;
        });
        GameObject first = Body("Crate", "woodencrate");
        // The first miss reaches the limit of 1; the second leaves the text at 1 / 1, and after a
        // frame only the second crate is gone.
        Touch(counter, first);
        Assert.Equal("You Missed 1 / 1", counter.counterCratetext.text);
        GameObject second = Body("Crate", "woodencrate");
        Touch(counter, second);
        Assert.Equal("You Missed 1 / 1", counter.counterCratetext.text);
        Host.Frame();
        Assert.True(first != null);
        Assert.True(second == null);
        // The fail screen follows about two seconds later, checked at 1.9 and 2.1 s.
        BecomesTrueAt(2, () => gameState.levelFailScreen.activeSelf);
    }

    [Fact]
    public void WoodenCratesWinFiveSecondsAfterTheLastCrateGoes()
    {
        GameObject crate = null;
        Play(() =>
        {
            new GameObject("Crates").AddComponent<WoodenCrates>();
            crate = Body("Crate", "woodencrate");
        });
        // While the crate stands, even six seconds bring no win.
        Host.Run(6);
        Assert.False(gameState.levelCompletedScreen.activeSelf);
        Object.Destroy(crate);
        BecomesTrueAt(5, () => gameState.levelCompletedScreen.activeSelf);
        RetryPaysNothing(gameState);
    }

    [Fact]
    public void WoodenCrateMangerMovesTheCratesTwoSecondsIn()
    {
        WoodenCrateManger manager = null;
        Play(() =>
        {
            manager = Inspector.Fill(new GameObject("Manager").AddComponent<WoodenCrateManger>());
            manager.currentspanpoint.transform.position = new Vector3(5, 0, 2);
        });
        // The crates stay at the origin until between 1.9 and 2.1 s, then jump to the spawn point
        // (5,0,2).
        Host.Run(1.9f);
        Assert.Equal(Vector3.zero, manager.Crates.transform.position);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(5, 0, 2), manager.Crates.transform.position);
    }

    [Fact]
    public void PositionPushesACrateCopyAlongItsForwardEveryTwoSeconds()
    {
        Play(() =>
        {
            position thrower = new GameObject("Thrower").AddComponent<position>();
            // Turned 90 degrees about y, its forward is (1,0,0), so with speed 10 the copy's force
            // comes out as (10,0,0).
            thrower.transform.Rotate(new Vector3(0, 90, 0), Space.Self);
            thrower.speed = 10;
            thrower.crate1 = Host.Prefab("Crate");
            thrower.crate1.AddComponent<Rigidbody>();
        });
        // The first copy appears between 1.9 and 2.1 s and a second by 4.1 s.
        Host.Run(1.9f);
        Assert.Empty(Object.FindObjectsOfType<Rigidbody>());
        Host.Run(0.2f);
        Near(new Vector3(10, 0, 0), Assert.Single(Object.FindObjectsOfType<Rigidbody>()).force);
        Host.Run(2);
        Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Length);
    }

    [Fact]
    public void SurvivalSpawnsTheSameEnemyAtBothPointsAndStartsEveryAI()
    {
        PlayerPrefs.SetInt("Professional", 3);
        Play(() =>
        {
            new GameObject("Player").tag = "Player";
            SurvivalMood survival = Inspector.Fill(new GameObject("Survival").AddComponent<SurvivalMood>());
            survival.ins = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                survival.ins[i] = Host.Prefab("Enemy " + i);
                survival.ins[i].tag = "Enemy";
                survival.ins[i].AddComponent<EnemyAI>();
            }
            survival.enemyspwanpoint1.transform.position = new Vector3(-5, 0, 0);
            survival.enemyspwanpoint2.transform.position = new Vector3(5, 0, 0);
        });
        // The first frame resets Professional from 3 to 0; enemies appear between 0.8 and 1.1 s
        // after it.
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Professional"));
        Host.Run(0.8f);
        Assert.Empty(Object.FindObjectsOfType<EnemyAI>());
        Host.Run(0.3f);
        EnemyAI[] enemies = Object.FindObjectsOfType<EnemyAI>();
        Assert.Equal(2, enemies.Length);
        // Both spawn points get the same enemy, at (-5,0,0) and (5,0,0), and two more follow
        // within two seconds.
        Assert.Equal(enemies[0].name, enemies[1].name);
        Assert.Equal(new Vector3(-5, 0, 0), enemies[0].transform.position);
        Assert.Equal(new Vector3(5, 0, 0), enemies[1].transform.position);
        Assert.All(enemies, enemy => Assert.True(enemy.enableAI));
        Host.Run(2);
        Assert.Equal(4, Object.FindObjectsOfType<EnemyAI>().Length);
    }

    [Fact]
    public void SurvivalBoundaryFailsThePlayerAndRemovesEnemies()
    {
        SurvivalMoodDestroyobjects boundary = null;
        Play(() => boundary = Body("Boundary").AddComponent<SurvivalMoodDestroyobjects>());
        GameObject enemy = Body("Enemy", "Enemy");
        Touch(boundary, enemy);
        // An enemy touching the boundary is removed at the end of the frame without failing the
        // level; a player's touch fails it at once, with no frame run.
        Host.Frame();
        Assert.True(enemy == null);
        Assert.False(gameState.levelFailScreen.activeSelf);
        Touch(boundary, Body("Player", "Player"));
        Assert.True(gameState.levelFailScreen.activeSelf);
    }
}
