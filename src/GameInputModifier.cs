/// <summary>
/// Switches for the camera input: CameraDrag is true until an EnableCameraDrag is disabled.
/// </summary>
public static class GameInputModifier
{
    public static bool CameraDrag = true;
    public static bool ZoomLocked;
}
