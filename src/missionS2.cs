/*
 * Completes the level by either of two paths: when no Enemy-tagged objects remain, checked every
 * frame, or when a Player enters its trigger. Each path shows the objective panel with mytext,
 * hides it later and calls LevelCompleted two seconds after the hide. The trigger path also turns
 * this object off and swaps the companion objects.
 */
using UnityEngine;

public class missionS2 : MonoBehaviour
{
    bool check;
    public string mytext;
    public GameObject panel;
    public TextTyper objectiveTextTyper;
    public GameObject compenion;
    public GameObject compenionoff;
    // Update is called once per frame
    void Update()
    {
        //for finding all object in same tag
        if (GameObject.FindGameObjectsWithTag("Enemy").Length < 1 && !check)
        {
            // Clears OnColliderEnter's static instance once the enemies are gone.
            OnColliderEnter.instance = null;
            panel.SetActive(true);
            objectiveTextTyper.StartTexting(mytext);
            check = true;
            Invoke("panelmethod", 10);
            Invoke("method", 12);
            gameObject.SetActive(true);
            Debug.Log("in enemy script 2");

        }
    }
    /// <summary>
    /// The trigger does not test check, so it still runs after the enemy path; it sets check so the
    /// enemy path cannot follow it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {

            check = true;
            panel.SetActive(true);
            objectiveTextTyper.StartTexting(mytext);
            // The trigger path waits thirteen and fifteen seconds, longer than the ten and twelve
            // of the enemy path.
            Invoke("panelmethod", 13);
            Invoke("method", 15);
            gameObject.SetActive(false);
            compenion.SetActive(true);
            compenionoff.SetActive(false);

        }
    }
    void method()
    {
        GameStateManager.instance.LevelCompleted();

    }
    void panelmethod()
    {
        panel.SetActive(false);

    }
}
