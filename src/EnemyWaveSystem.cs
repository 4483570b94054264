using UnityEngine;

/// <summary>
/// Gives all the enemies information of the player.
/// </summary>
public class EnemyWaveSystem : MonoBehaviour
{
    public void MyStart()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<EnemyAI>().OnStart();
        }
    }
}
