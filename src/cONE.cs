/*
 * The first time a Player enters its trigger, swaps the object's material from the first entry to
 * the second and plays an alarm. The level then fails three seconds later.
 */
using UnityEngine;

public class cONE : MonoBehaviour
{
	bool check;
	public Material[] material;
    Renderer rend;
    public AudioSource emergency;
    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.enabled = true;

        // material needs at least two entries: index 0 is used here and index 1 on trigger.
        rend.sharedMaterial = material[0];
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
			// check keeps the alarm and the failure from repeating on later entries.
			if (!check)
			{
                check = true;
                emergency.Play();
				rend.sharedMaterial = material[1];
				check = true;
				Invoke("method", 3);

			}		
		}

	}
	void method()
	{
		Debug.Log("here");
		GameStateManager.instance.LevelFailed();

	}
}
