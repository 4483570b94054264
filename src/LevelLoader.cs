/*
 * Turns on one level object when the scene wakes, chosen from the MissionL list or the MissionS
 * list by flags stored in PlayerPrefs. MissionL wins when both are set, and nothing activates if
 * neither is above 0.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public GameObject[] LevelsForMissionL;
    public GameObject[] LevelsForMissionS;

    public bool testingGame = false;
    public int levelNumber = 0;

	// Use this for initialization
	void Awake ()
    {
		// CarLevelID is a zero-based index into the chosen array.
		if(PlayerPrefs.GetInt("MissionL") > 0)
        {
            if(!testingGame)
            {
                LevelsForMissionL[PlayerPrefs.GetInt("CarLevelID")].SetActive(true);
            }
            else
            {
                // levelNumber counts from 1, so levelNumber 1 selects element 0. It must be at
                // least 1 in testing mode.
                LevelsForMissionL[levelNumber-1].SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("MissionS") > 0)
        {
            if(!testingGame)
            {
                LevelsForMissionS[PlayerPrefs.GetInt("CarLevelID")].SetActive(true);
            }
            else
            {
                LevelsForMissionS[levelNumber-1].SetActive(true);
            }
        }
	}
	
}
