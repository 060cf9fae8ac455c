/// <summary>
/// Ray colours; Any (-2) and None (-1) sit below the real colours.
/// </summary>
public enum RayColor
{
    Any = -2,
    None = -1,
    Red = 0,
    Green = 1,
    Blue = 2,
    Orange = 3,
    Violet = 4,
    Yellow = 5,
    White = 6,
}
