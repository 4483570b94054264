using UnityEngine;

/// <summary>
/// The player's combat: an action other than NONE, while defend is not held, strikes every enemy
/// within reach, which is destroyed.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float reach = 2;

    public void MyStart()
    {
        InputManager.onCombatInputEvent += CombatInputEvent;
    }

    void CombatInputEvent(INPUTACTION action)
    {
        if (action == INPUTACTION.NONE || InputManager.defendKeyDown)
        {
            return;
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            if (Vector3.Distance(enemies[i].transform.position, transform.position) <= reach)
            {
                Destroy(enemies[i]);
            }
        }
    }
}
