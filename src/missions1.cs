/*
 * When a Player enters this trigger, shows the objective panel with mytext, hides this object and
 * swaps the companion objects. It then hides the panel after thirteen seconds and completes the
 * level after fifteen.
 */
using UnityEngine;

public class missions1 : MonoBehaviour
{
    bool check;
    public string mytext;
    public GameObject panel;
    public TextTyper objectiveTextTyper;

    public GameObject compenion, compenionoff;
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {

            check = true;
            panel.SetActive(true);
            objectiveTextTyper.StartTexting(mytext);
            Invoke("panelmethod", 13);
            // Completion runs two seconds after the panel hides.
            Invoke("method", 15);
            // An inactive object receives no further trigger calls, so this also limits the
            // handler to one run.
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
