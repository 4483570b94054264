/*
 * Shows a fixed objective message in a panel when a Player-tagged body collides with this object.
 * The message is typed out and the panel is hidden after t_P seconds. Start publishes the
 * component as a static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnColliderEnter : MonoBehaviour
{

    public Text myText;
    public float t_P;
    bool check;
    public GameObject panel;
    public TextTyper objectiveTextTyper;
    public static OnColliderEnter instance;
    // Start is called before the first frame update
    void Start()
    {
        // The static is set in Start, so it is null before this object's first frame; missionS2
        // sets it back to null.
        instance = this;
    }
    private void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Player")
        {
            check = true;
            panel.SetActive(true);
            myText.text = "Dont Try To CamOut First Kill The Security Guard";
            objectiveTextTyper.StartTexting(myText.text);
            // t_P is in seconds, and each new collision schedules another hide.
            Invoke("panelmethod", t_P);
            Debug.Log("name");

        }
    }
    void panelmethod()
    {
        panel.SetActive(false);

    }
}
