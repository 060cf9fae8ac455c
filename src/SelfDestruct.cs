/*
 * Destroys its GameObject _time seconds after Start, measured in unscaled real time.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    [SerializeField] private float _time = 1;

    private void Start()
    {
        StartCoroutine(Extensions.DelayedAction(_time, () => Destroy(gameObject)));
    }
}
