using UnityEngine;

/// <summary>
/// With no intro it shows the objective at once. With an intro it shows the cutscene objective
/// panel. Unless the intro must be watched, the play buttons come after skipTime seconds.
/// </summary>
public class LevelManager1 : MonoBehaviour
{
    public bool useTime = true;             //use the time mission?
    public float seconds = 59;              //this stores at start the seconds amount
    public float minutes;                   //the same with seconds
    public string objective;                //what is the mission?
    public int levelCash;                   //will be used to store the cash

    public int skipTime = 4;                //If you can skip the intro , after how many sec. happens this?

    public GameObject[] player;         //Player prefabs
    public GameObject enemyWaveSystem;       //this is use to give all the enemies information of the player
    public bool haveCutScene;       //should you see the intro?
    public bool mustWatchCutScene;  //you can skip it



    public Transform spawnPoint;        //Player spawn point

    // Use this for initialization
    void Start()
    {
        //deactivate the spawnpoint
        spawnPoint.gameObject.SetActive(false);

        //if there is no intro , call methods , !(hasIntro)
        if (!haveCutScene)
        {
            // Has no effect; the method body is empty.
            CutSceneCompleted();
            GameStateManager.instance.SetLevelObjective(levelCash, useTime, seconds, minutes, objective);
        }
        //if you have to watch it (hasIntro)
        else
        {
            //you can skip it
            if (!mustWatchCutScene)
            {
                // Invoke uses scaled time; SetLevelObjectiveForCutScene sets timeScale to 1 right
                // after.
                Invoke("SkipCutScene", skipTime);
            }
            //after the cutscene , set up 
            GameStateManager.instance.SetLevelObjectiveForCutScene(levelCash, useTime, seconds, minutes, objective, mustWatchCutScene);
        }

    }

    private void SkipCutScene()
    {
        GameStateManager.instance.CutSceneCompleted();
    }

    public void CutSceneCompleted()
    {
    }

    public void SpawnPlayer()
    {
        //enable the spawnpoint
        spawnPoint.gameObject.SetActive(true);

        //instantiate the car...
        // CarID must be a valid index into player.
        GameObject playerGO = Instantiate(player[PlayerPrefs.GetInt("CarID")], spawnPoint.transform.position, spawnPoint.transform.rotation);

        // Runs on a later frame. Both a CameraFollow and a Schi_Fi_Cam_Follow must exist by then,
        // or that method throws.
        Invoke("method", 0);

        PlayerMovement playerMove = FindObjectOfType<PlayerMovement>();
        playerMove.MyStart();


        // Enabled after the car exists, so the wave system starts with a player in the scene.
        enemyWaveSystem.SetActive(true);
    }

    void method()
    {
        CameraFollow CameraFol = FindObjectOfType<CameraFollow>();
        CameraFol.MyStart();
        Schi_Fi_Cam_Follow CameraFolSciFi = FindObjectOfType<Schi_Fi_Cam_Follow>();
        CameraFolSciFi.MyStart();
    }
}
