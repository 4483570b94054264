using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets a script's fields as the inspector and a scene file would.
/// </summary>
public static class Inspector
{
    /// <summary>
    /// Each public field still unset gets its own object named after it: an inactive GameObject,
    /// or an active object holding the component the field asks for (a TextTyper with its Text);
    /// a clip gets a clip, and a string is empty, as Unity serializes it.
    /// </summary>
    public static T Fill<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                GameObject go = new GameObject(field.Name);
                go.SetActive(false);
                field.SetValue(script, go);
            }
            else if (field.FieldType == typeof(Transform))
            {
                field.SetValue(script, new GameObject(field.Name).transform);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                GameObject go = new GameObject(field.Name);
                if (field.FieldType == typeof(TextTyper))
                {
                    go.AddComponent<Text>();
                }
                field.SetValue(script, go.AddComponent(field.FieldType));
            }
            else if (field.FieldType == typeof(string))
            {
                field.SetValue(script, "");
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip { name = field.Name });
            }
        }
        return script;
    }

    /// <summary>
    /// A screen: an inactive object whose Text shows only while it is active.
    /// </summary>
    public static Text Screen(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<Text>();
    }

    /// <summary>
    /// A panel whose TextTyper types into its own Text.
    /// </summary>
    public static TextTyper TypedPanel(string name)
    {
        Text text = Screen(name);
        return text.gameObject.AddComponent<TextTyper>();
    }
}
