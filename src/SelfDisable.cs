/*
 * Each time it is enabled, deactivates its GameObject after _time seconds of unscaled time.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour
{
    [SerializeField] private float _time = 1;

    private void OnEnable()
    {
        StartCoroutine(Extensions.DelayedAction(_time, () =>
        {
            gameObject.SetActive(false);
        }));
    }
}
