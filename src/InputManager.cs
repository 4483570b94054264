using UnityEngine;

/// <summary>
/// Hands the buttons' combat actions to the spawned player and keeps the held defend state.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static event System.Action<INPUTACTION> onCombatInputEvent;
    public static bool defendKeyDown;

    /// <summary>
    /// Readies input for the new level: handlers left by an earlier scene's player are dropped.
    /// </summary>
    public void MyStart()
    {
        onCombatInputEvent = null;
        defendKeyDown = false;
    }

    public static void CombatInputEvent(INPUTACTION action)
    {
        if (onCombatInputEvent != null)
        {
            onCombatInputEvent(action);
        }
    }

    public static void OnDefendButtonPress(bool state)
    {
        defendKeyDown = state;
    }
}
