/*
 * On the first Player entry, shows the objective panel with mytext and hides the key. It then
 * hides the panel after ten seconds and completes the level two seconds after that.
 */
using UnityEngine;

public class missionL5 : MonoBehaviour
{
    bool check;
    public string mytext;
    public GameObject panel;
    public GameObject key;

    public TextTyper objectiveTextTyper;

    private void OnTriggerEnter(Collider other)
    {

        // check makes the trigger act once; later entries do nothing.
        if (other.gameObject.tag == "Player" && !check)
        {

            check = true;
            panel.SetActive(true);
            objectiveTextTyper.StartTexting(mytext);
            Invoke("panelmethod", 10);
            // Scheduled at twelve seconds, so the panel closes before the level completes.
            Invoke("method", 12);
            key.SetActive(false);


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
