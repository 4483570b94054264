using UnityEngine;

public class WoodenCrates : MonoBehaviour
{
    bool check;

    void Update()
    {
        // Runs once, on the first frame that no woodencrate remains.
        if(GameObject.FindGameObjectsWithTag("woodencrate").Length < 1 && !check)
        {
            check = true;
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
