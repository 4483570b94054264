/*
 * Counts wooden crates that reach this trigger, and fails the level once the count has already
 * reached maxcrate. Each crate entry refreshes the missed tally on screen. The failure call
 * reaches GameStateManager two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CrateDestroy : MonoBehaviour
{
    int cratecount;
    public Text counterCratetext;
    public int maxcrate;
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "woodencrate")
        {
            // Example with maxcrate 3: the first three crates raise the count to 3, and the fourth
            // crate takes this branch.
            if (cratecount == maxcrate)
            {

                Invoke("method", 2);
                Destroy(Other.gameObject);
                Debug.Log("runing");

            }
            else
            {
                cratecount++;
            }
            counterCratetext.text = "You Missed " + cratecount.ToString() + " / " + maxcrate;
        }
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed failure.
    /// </summary>
    void method()
    {
        Debug.Log("here");
        GameStateManager.instance.LevelFailed();

    }

}
