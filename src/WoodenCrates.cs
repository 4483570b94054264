using UnityEngine;

public class WoodenCrates : MonoBehaviour
{

    void Update()
    {
        // Runs every frame once no woodencrate remains, so a new delayed call is queued each
        // frame.
        if(GameObject.FindGameObjectsWithTag("woodencrate").Length < 1)
        {
            // Completion fires five seconds later, delayed further while timeScale is zero.
            Invoke("method",5);
            Debug.Log("name");
        }
    }
    
    void method()
    {
        GameStateManager.instance.LevelCompleted();
    }
}
