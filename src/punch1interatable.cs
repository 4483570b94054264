using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Acts as a UI button for combat input. Pressing sends actionDown to InputManager, plays the punch
/// sound and hides the button image; releasing sends actionUp. With updateEveryFrame set, the
/// pressed state is forwarded to the defend handler every frame.
/// </summary>
public class punch1interatable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public INPUTACTION actionDown;
    public INPUTACTION actionUp;
    public bool updateEveryFrame;
    bool pressed;
    public Image mypunch1;
    public float t;

    public AudioSource mypunch;

    void Start()
    {
        // Replaces any image assigned in the inspector with this object's own Image.
        mypunch1 = GetComponent<Image>();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        InputManager.CombatInputEvent(actionDown);
        pressed = true;
        mypunch.Play();
        mypunch1.enabled = false;

    }


    public void OnPointerUp(PointerEventData eventData)
    {
        // The image comes back t seconds after release only when CarLevelID is 10; at other levels
        // it stays hidden after the first press.
        if (PlayerPrefs.GetInt("CarLevelID") == 10)
        {
            Invoke("method", t);
        }
        InputManager.CombatInputEvent(actionUp);
        pressed = false;

    }
    private void Update()
    {
        if (updateEveryFrame)
        {
            InputManager.OnDefendButtonPress(pressed);
        }
    }
    void method()
    {

        mypunch1.enabled = true;
    }
}
