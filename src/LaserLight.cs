/*
 * Keeps this object's renderer hidden until the A key is first pressed, then leaves it visible.
 */
using UnityEngine;

public class LaserLight : MonoBehaviour

{
    void Start()
    {
        Debug.Log("htfjh");
        GetComponent<Renderer>().enabled = false;
    }
    
    void Update () {
		if(Input.GetKeyDown(KeyCode.A))
        {
            GetComponent<Renderer>().enabled = true;
            Debug.Log("htfjh");
        }
        else
        {
        }
		}

}
