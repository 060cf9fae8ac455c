using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The level's tiles by their position on the XZ grid; OnGridChanged fires when one changes.
/// </summary>
public class Grid
{
    public Dictionary<Vector3, Tile> Tiles = new Dictionary<Vector3, Tile>();
    public UnityEvent OnGridChanged = new UnityEvent();
}

public class Tile
{
    /// <summary>
    /// None is no tile at all, a hole in the board.
    /// </summary>
    public enum StateEnum
    {
        None,
        Floor,
        RayStarter,
        Mirror
    }

    public StateEnum State;
}
