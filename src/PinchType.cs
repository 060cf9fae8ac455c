/// <summary>
/// Pinch gesture kinds, with None set to -1, below Zoom.
/// </summary>
public enum PinchType
{
    None = -1,
    Zoom = 0,
}
