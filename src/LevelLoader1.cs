/*
 * Turns on the level object at index CarLevelID when the scene wakes. In testing mode, it uses the
 * one-based levelNumber instead.
 */
using UnityEngine;

public class LevelLoader1 : MonoBehaviour
{
    public GameObject[] Levels;


    public bool testingGame = false;
    public int levelNumber = 0;


    // Use this for initialization
    void Awake()
    {
        if (!testingGame)
        {
            Levels[PlayerPrefs.GetInt("CarLevelID")].SetActive(true);
        }
        else
        {
            // levelNumber 1 selects element 0, so it must be at least 1 here.
            Levels[levelNumber - 1].SetActive(true);
        }
    }

}
