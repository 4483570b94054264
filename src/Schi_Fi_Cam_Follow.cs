/// <summary>
/// The sci-fi level's camera; it follows the player as CameraFollow does.
/// </summary>
public class Schi_Fi_Cam_Follow : CameraFollow
{
}
