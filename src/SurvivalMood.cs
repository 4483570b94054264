/*
 * Resets the Professional preference to normal. Then, starting after one second and repeating
 * every time seconds, it spawns one random prefab at each of two spawn points and restarts every
 * Enemy-tagged object's AI.
 */
using UnityEngine;

public class SurvivalMood : MonoBehaviour
{
    public GameObject[] ins;
    int randcube;
    public GameObject enemyspwanpoint1, enemyspwanpoint2;
    public float time = 2;
    public void Start()
    {
        PlayerPrefs.SetInt("Professional", 0);
        // The interval is read once here, so changing time later does not affect the repeating
        // call.
        InvokeRepeating("inscrates", 1, time);

    }
    void inscrates()
    {
        Debug.Log(name);
        // The range is 0 to 3 inclusive, so ins needs at least four prefabs; both spawn points get
        // the same choice.
        randcube = Random.Range(0, 4);
        GameObject inscrate = Instantiate(ins[randcube]);
        inscrate.transform.position = enemyspwanpoint1.transform.position;
        GameObject inscrate2 = Instantiate(ins[randcube]);
        inscrate2.transform.position = enemyspwanpoint2.transform.position;
        GameObject[] gameobjwithEnemytag = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < gameobjwithEnemytag.Length; i++)
        {
            // Every Enemy-tagged object must carry EnemyAI, and enemies already present get
            // OnStart again on each cycle.
            gameobjwithEnemytag[i].GetComponent<EnemyAI>().OnStart();
        }
    }
}
