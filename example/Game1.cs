/*
 * Builds the "Game 1" scene for the host: Register files Build under build index 1, and Build
 * makes the game state and ads, a player prefab, eleven inactive car levels, a level loader
 * holding them, input, a camera, two enemies and a punch button. The levels share one set of
 * player, cut-scene, spawn and wave objects. Each panel component is assigned before
 * Inspector.Fill, and Fill only sets fields that are still null, so those fields keep the objects
 * made here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene "Game 1", built from the project's classes with their fields set as the
/// inspector would: the level screens, the ads, the level loader with one car level, the input,
/// the camera, two enemies and the punch button.
/// </summary>
public static class Game1
{
    public const int LevelCash = 100;

    public static void Register()
    {
        // Host.Load matches by name first; this index is used only when a load asks by index with
        // a null name.
        Host.RegisterScene("Game 1", 1, Build);
    }

    /// <summary>
    /// GameStateManager with its screens, texts, toggles and sounds; the skip, retry and pause
    /// buttons start shown.
    /// </summary>
    public static GameStateManager BuildGameState()
    {
        GameObject go = new GameObject("GameStateManager");
        go.AddComponent<AudioSource>();
        GameStateManager gameState = go.AddComponent<GameStateManager>();
        gameState.gameObjectiveScreen = new GameObject("gameObjectiveScreen");
        gameState.gameObjectiveScreen.SetActive(false);
        // Each component is set first and its GameObject field is taken from it, so both fields
        // point at one inactive object.
        gameState.objectiveTextTyper = Inspector.TypedPanel("gameObjectivePanelWithCutScene");
        gameState.gameObjectivePanelWithCutScene = gameState.objectiveTextTyper.gameObject;
        gameState.objectiveTextTyperwithOutCutScene = Inspector.TypedPanel("gameObjectivePanelWithoutCutScene");
        gameState.gameObjectivePanelWithoutCutScene = gameState.objectiveTextTyperwithOutCutScene.gameObject;
        gameState.timeText = Inspector.Screen("timeBar");
        gameState.timeBar = gameState.timeText.gameObject;
        gameState.currentEarnedCash = Inspector.Screen("levelCompletedScreen");
        gameState.levelCompletedScreen = gameState.currentEarnedCash.gameObject;
        gameState.timesUpText = Inspector.Screen("levelFailScreen");
        gameState.levelFailScreen = gameState.timesUpText.gameObject;
        gameState.loadingText = Inspector.Screen("loading");
        gameState.loading = gameState.loadingText.gameObject;
        // Every other public field still null gets a fresh object named after it. GameObject
        // fields come back inactive, which is why these four buttons are switched on afterwards.
        Inspector.Fill(gameState);
        gameState.OBJECTIVESKIPBTN.SetActive(true);
        gameState.PauseSkipBtn.SetActive(true);
        gameState.FailedSkipBtn.SetActive(true);
        gameState.retrybtn.SetActive(true);
        gameState.levelCash = LevelCash;
        // Nothing keeps this reference; other scripts reach it through AdsManager.instance, which
        // its Awake sets.
        new GameObject("AdsManager").AddComponent<AdsManager>();
        return gameState;
    }

    public static void Build()
    {
        BuildGameState();

        GameObject playerPrefab = Host.Prefab("Player");
        // The host's Clone copies the tag, so spawned copies of this asset are found by the
        // "Player" lookups in the camera and enemies.
        playerPrefab.tag = "Player";
        playerPrefab.AddComponent<PlayerMovement>();
        GameObject intro = new GameObject("CarIntro");
        intro.SetActive(false);
        GameObject panorama = new GameObject("Panorama");
        Transform spawnPoint = new GameObject("SpawnPoint").transform;
        GameObject enemyWaveSystem = new GameObject("EnemyWaveSystem");
        enemyWaveSystem.AddComponent<EnemyWaveSystem>();
        // It stays inactive until something turns it on; its MyStart hands the player to every
        // tagged enemy.
        enemyWaveSystem.SetActive(false);

        // One car level for each CarLevelID, 0 to 10; the loader turns on the stored one.
        GameObject[] levels = new GameObject[11];
        // Index i is named "Level i+1", so CarLevelID 0 is "Level 1" and 10 is "Level 11".
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = new GameObject("Level " + (i + 1));
            levels[i].SetActive(false);
            LevelManager levelManager = levels[i].AddComponent<LevelManager>();
            levelManager.player = new GameObject[] { playerPrefab };
            levelManager.playerCutScene = new GameObject[] { intro };
            levelManager.cutscene = panorama;
            levelManager.spawnPoint = spawnPoint;
            levelManager.enemyWaveSystem = enemyWaveSystem;
        }
        new GameObject("LevelLoader1").AddComponent<LevelLoader1>().Levels = levels;

        new GameObject("InputManager").AddComponent<InputManager>();
        GameObject camera = new GameObject("Main Camera");
        // CameraFollow keeps its offset from the player when MyStart runs; for a player at the
        // origin, that offset is (0, 5, -10).
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<CameraFollow>();

        // With sightDistance 10 and a player at the origin, only Guard (6 away) is in sight;
        // Sentry (30 away) holds still until the player comes within 10.
        AddEnemy("Guard", new Vector3(0, 0, 6));
        AddEnemy("Sentry", new Vector3(0, 0, 30));

        GameObject punch = new GameObject("PunchButton");
        punch.AddComponent<Image>();
        punch1interatable button = punch.AddComponent<punch1interatable>();
        // Pressing sends PUNCH and releasing sends NONE, which PlayerMovement ignores, so one
        // press strikes once.
        button.actionDown = INPUTACTION.PUNCH;
        button.actionUp = INPUTACTION.NONE;
        button.t = 1;
        button.mypunch = punch.AddComponent<AudioSource>();
    }

    static void AddEnemy(string name, Vector3 position)
    {
        GameObject enemy = new GameObject(name);
        enemy.tag = "Enemy";
        enemy.transform.position = position;
        enemy.AddComponent<EnemyAI>().sightDistance = 10;
    }
}
