using UnityEngine;

/// <summary>
/// Once OnStart has found the player, moves toward it each frame while it is within
/// sightDistance. enableAI gates it.
/// </summary>
public class EnemyAI : EnemyActions
{
    public bool enableAI;
    public float speed = 2;

    private Transform player;

    public void OnStart()
    {
        player = GameObject.FindGameObjectsWithTag("Player")[0].transform;
        enableAI = true;
    }

    void Update()
    {
        if (enableAI && player != null && Vector3.Distance(transform.position, player.position) <= sightDistance)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }
}
