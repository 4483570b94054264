using UnityEngine;

/// <summary>
/// Keeps the camera at the offset it had from the player when MyStart found it.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private Transform target;
    private Vector3 offset;

    public void MyStart()
    {
        target = GameObject.FindGameObjectsWithTag("Player")[0].transform;
        offset = transform.position - target.position;
    }

    void Update()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }
}
