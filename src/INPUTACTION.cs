/// <summary>
/// The combat actions an on-screen button sends to InputManager.
/// </summary>
public enum INPUTACTION
{
    NONE,
    PUNCH
}
