/// <summary>
/// Effector kinds, each pinned to an explicit integer value.
/// </summary>
public enum EffectorTypeEnum
{
    Mirror = 0,
    Deintersector = 1,
}
