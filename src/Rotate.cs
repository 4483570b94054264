/*
 * Spins the object about its own axes at rotationSpeed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 rotationSpeed;
    void Update()
    {
        transform.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
    }
}
