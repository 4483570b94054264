using UnityEngine;

public class cubemove : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Moves one unit per second along the object's local x axis, independent of frame rate.
		transform.Translate(1 * Time.deltaTime,0,0);
	}
}
