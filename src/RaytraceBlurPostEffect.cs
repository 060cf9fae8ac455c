using UnityEngine;

/// <summary>
/// The blur behind the menus; its Animator plays the "IN" and "OUT" states.
/// </summary>
public class RaytraceBlurPostEffect : MonoBehaviour
{
    public Animator Animator { get { return GetComponent<Animator>(); } }
}
