using UnityEngine;

/// <summary>
/// The popup shown when a pass opens the next box.
/// </summary>
public class BoxUnlocked : MonoBehaviour
{
}
