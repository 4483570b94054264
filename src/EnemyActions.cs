using UnityEngine;

/// <summary>
/// The enemies' base class.
/// </summary>
public class EnemyActions : MonoBehaviour
{
    public float sightDistance;
}
