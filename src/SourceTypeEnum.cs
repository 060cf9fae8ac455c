/// <summary>
/// Bit values; MoreThan2 is 3, numerically equal to FrontHit | Intersection.
/// </summary>
public enum SourceTypeEnum
{
    None = 0,
    FrontHit = 1 << 0,
    Intersection = 1 << 1,
    MoreThan2 = 3,
}
