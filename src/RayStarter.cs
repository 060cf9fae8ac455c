using UnityEngine;

/// <summary>
/// The source of the level's ray; switched on, its beam shows.
/// </summary>
public class RayStarter : GridElement
{
    public GameObject Beam;

    public bool On
    {
        set { Beam.SetActive(value); }
    }
}
