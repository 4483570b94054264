using UnityEngine;

public class PauseScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			// A scale of zero freezes deltaTime-driven motion, physics and scaled Invoke timers
			// until U restores it.
			Time.timeScale = 0;
		}

		if (Input.GetKeyDown(KeyCode.U))
		{
			Time.timeScale = 1;
		}
		
	}
}
