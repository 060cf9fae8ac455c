/*
 * On each enable, optionally activates _target, then deactivates it after _time unscaled seconds;
 * _target must be assigned.
 */
using UnityEngine;

public class TimerDisable : MonoBehaviour
{
    [SerializeField] private GameObject _target;
    [SerializeField] private bool _enableOnStart;
    [SerializeField] private float _time = 1;

    private void OnEnable()
    {
        if (_enableOnStart)
            _target.SetActive(true);
        StartCoroutine(Extensions.DelayedAction(_time, () => { _target.SetActive(false); }));
    }
}
