using System;

/// <summary>
/// A mirror type of the level and how many of it are left to place.
/// </summary>
[Serializable]
public class UiMirrorData
{
    public EffectorTypeEnum Type;
    public int Count;
}
