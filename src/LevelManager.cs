using UnityEngine;

/// <summary>
/// Plays the chosen car's intro, then after a fixed 4 s hides the intro and spawns that car.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public bool useTime = true;             //use the time mission?
    public float seconds = 59;              //this stores at start the seconds amount
    public float minutes;                   //the same with seconds
    public string objective;                //what is the mission?
    public int levelCash;                   //will be used to store the cash

    public int skipTime = 4;                //If you can skip the intro , after how many sec. happens this?

    public GameObject[] player;     
    public GameObject[] playerCutScene;
    public GameObject enemyWaveSystem;       //this is use to give all the enemies information of the player
    public bool haveCutScene;       //should you see the intro?
    public bool mustWatchCutScene;  //you can skip it



    public Transform spawnPoint;        //Player spawn point
    public GameObject cutscene;         //Panorama , will be deactivated 
    public bool createGameCamera = false;
    
    public bool createInputManager = false;
    public bool createUI = false;

    private int carID;


    // Use this for initialization
    void Start()
    {

        carID = PlayerPrefs.GetInt("CarID");
        // CarID indexes both playerCutScene and player, so both arrays need an entry for every
        // CarID.
        playerCutScene[carID].SetActive(true);

        // Invoke uses scaled time, so a near-zero timeScale stalls the spawn.
        Invoke("CutSceneCompleted", 4);

    }

    private void SkipCutScene()
    {
        GameStateManager.instance.CutSceneCompleted();
    }

    public void CutSceneCompleted()
    {
        cutscene.SetActive(false);
        SpawnPlayer();
    }

    public void SpawnPlayer()
    {
        // Forced true, so the inspector values do not change what happens.
        createGameCamera = true;
        createUI = true;

        spawnPoint.gameObject.SetActive(true);
        // A zero-delay Invoke still runs on a later frame, after enemyWaveSystem is activated
        // below. FindObjectOfType skips inactive objects.
        Invoke("method", 0);

        //setting input manager

        InputManager objInput = FindObjectOfType<InputManager>();
        // The scene must contain an InputManager, or this throws.
        objInput.MyStart();

        if (!FindObjectOfType<CameraFollow>() && createGameCamera)
        {
            // Created only when no CameraFollow exists, so a camera already in the scene is
            // reused.
            Instantiate(Resources.Load("GameCamera"), Vector3.zero, Quaternion.identity);
        }


        GameObject playerGO = Instantiate(player[PlayerPrefs.GetInt("CarID")], spawnPoint.transform.position, spawnPoint.transform.rotation);

        // Takes the first PlayerMovement found; this works only if the car just spawned is the
        // only one.
        PlayerMovement playerMove = FindObjectOfType<PlayerMovement>();
        playerMove.MyStart();
        CameraFollow CameraFol = FindObjectOfType<CameraFollow>();
        CameraFol.MyStart();



        spawnPoint.gameObject.SetActive(false);
        enemyWaveSystem.SetActive(true);
    }

    void method()
    {

        EnemyWaveSystem obj = FindObjectOfType<EnemyWaveSystem>();
        obj.MyStart();
    }

    void method2()
    {

        FindObjectOfType<EnemyActions>().sightDistance = 10;
    }
}
