using UnityEngine;

/// <summary>
/// An element of the level's grid; each has an Animator with "IN" and "OUT" states.
/// </summary>
public class GridElement : MonoBehaviour
{
}
