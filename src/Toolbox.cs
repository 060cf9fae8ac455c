using UnityEngine;

/// <summary>
/// Tuning values of the camera and the hint timer.
/// </summary>
public class Toolbox
{
    public static readonly Toolbox Instance = new Toolbox();

    public Vector2 ZoomMinMax = new Vector2(5, 20);
    public Vector2 ZoomElasticDelta = new Vector2(1, 2);
    public float StrictBoundsDelta = 2;
    public int HintTimeoutSeconds = 300;
}
