/*
 * Opens the door when an object tagged Player enters this trigger and closes it when that object
 * leaves. It flips the paired open and close animator flags and plays the same sound each time.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    public Animator anim;
    public AudioSource clip;
    void Start()
    {
        FindObjectsOfType<Animator>();

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            // Setting both flags leaves exactly one of them true for the animator.
            anim.SetBool("open", true);
            anim.SetBool("close", false);
            clip.Play();
        }

    }
    private void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            anim.SetBool("close", true);
            anim.SetBool("open", false);
            clip.Play();
        }
    }
}
