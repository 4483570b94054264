/*
 * Spawns random prefabs around this object, first after startwait seconds and then repeatedly. The
 * wait between spawns is rerolled every frame in Update, between spawnleastwait and spawnmostwait.
 * Other objects report destroyed crates through the static instance. When that count reaches
 * numbers, spawning stops and the level completes five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour
{
    public GameObject[] cubes;

    public Vector3 spawnvalues;
    public float spawntwait;
    public float spawnmostwait;
    public float spawnleastwait;
    public int startwait;
    public bool stop;
    int randcube;
    bool check;
    public Text counterCratetext;
    public int numbers;
    int counterCrate;
    public static Spawner instance;
    void Start()
    {

        StartCoroutine(waitSpawner());
    }
    private void Update()
    {
        counterCratetext.text = "Score: " + counterCrate.ToString() + " / " + numbers;
        // Because this is rerolled every frame, each spawn waits for whatever value was current
        // when the coroutine yielded.
        spawntwait = Random.Range(spawnleastwait, spawnmostwait);

    }
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// The check flag makes the stop and the completion happen once, even if more crates are
    /// reported after the target.
    /// </summary>
    public void CrateDestroyed()
    {
        counterCrate++;
        if (counterCrate == numbers)
        {
            if (!check)
            {
                check = true;
                stop = true;

                Invoke("method", 5);
            }
        }
    }
    IEnumerator waitSpawner()
    {
        yield return new WaitForSeconds(startwait);
        while (!stop)
        {
            // The int version of Random.Range excludes its max, so only cubes[0] and cubes[1] are
            // used; the array needs at least two entries.
            randcube = Random.Range(0, 2);
            Vector3 spawnposition =
     new Vector3(
     Random.Range(-spawnvalues.x, spawnvalues.x), 1.0f,
     Random.Range(-spawnvalues.z, spawnvalues.z));
            // TransformPoint(0,0,0) is this object's world position, so the random offsets are
            // centred on the spawner and y sits 1 above its height.
            Instantiate(cubes[randcube], spawnposition + transform.TransformPoint(0, 0, 0), gameObject.transform.rotation);
            yield return new WaitForSeconds(spawntwait);
        }




    }
    void method()
    {
        GameStateManager.instance.LevelCompleted();
    }
}
