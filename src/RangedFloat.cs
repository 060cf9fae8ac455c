/// <summary>
/// Serializable pair of floats holding a minimum and a maximum.
/// </summary>
[System.Serializable]
public struct RangedFloat
{
    public float minValue;
    public float maxValue;
}
