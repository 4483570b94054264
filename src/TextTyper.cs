using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a string letter by letter into the Text on this object, on scaled time. A new call
/// replaces a typing still under way.
/// </summary>
public class TextTyper : MonoBehaviour
{
    public float letterDelay = 0.05f;

    private Text textField;
    private string content = "";
    private int typed;
    private float timer;

    public void StartTexting(string text)
    {
        textField = GetComponent<Text>();
        content = text;
        typed = 0;
        timer = 0;
        textField.text = string.Empty;
    }

    void Update()
    {
        timer += Time.deltaTime;
        while (typed < content.Length && timer >= letterDelay)
        {
            timer -= letterDelay;
            typed++;
            textField.text = content.Substring(0, typed);
        }
    }
}
