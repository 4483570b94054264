/*
 * Polls every frame for the moment no objects tagged Enemy remain. On that frame it shows the
 * objective panel, types mytext, reveals the key and hides the panel ten seconds later.
 */
using UnityEngine;

public class EnemyScriptenablecube : MonoBehaviour
{

    bool check;
    public string mytext;
    public GameObject panel;
    public GameObject key;
    public TextTyper objectiveTextTyper;
    // Update is called once per frame
    void Update()
    {
        //for finding all object in same tag
        if (GameObject.FindGameObjectsWithTag("Enemy").Length < 1)
        {
            // check latches, so the panel, text and key are handled only on the first frame with
            // no enemies.
            if (!check)
            {
                check = true;

                panel.SetActive(true);
                objectiveTextTyper.StartTexting(mytext);
                Invoke("panelmethod", 10);
                key.SetActive(true);

            }



        }
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed hide.
    /// </summary>
    void panelmethod()
    {
        panel.SetActive(false);

    }
}
