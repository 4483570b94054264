/*
 * A trigger that fails the level when the Player enters it and destroys any Enemy that enters it.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class SurvivalMoodDestroyobjects : MonoBehaviour
{
    private void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag=="Player" )
        {
            
            Debug.Log(this.name);
            Debug.Log("here");
            GameStateManager.instance.LevelFailed();
        }

        if (Other.gameObject.tag == "Enemy")
        {
            // Unity removes the enemy at the end of the current frame, not at once.
            Destroy(Other.gameObject);
            Debug.Log("runing");
        }
    }
}
