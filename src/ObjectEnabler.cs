/*
 * Animates every GridElement under this object in or out, one element per frame. It then waits for
 * a root object to become inactive and raises OnOutCompleted after an OUT run. AnimateIn and the
 * InOut setter each cancel any running sequence before starting a new one. OnDisable covers the
 * case where deactivation stops the coroutine itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class ObjectEnabler : MonoBehaviour
{
    private int _thenByDivider = 1000;
    private bool _outSwept;
    public UnityEvent OnOutCompleted = new UnityEvent();

    public void AnimateIn(Transform root)
    {
        StopAllCoroutines();
        StartCoroutine(Run(root, true));
    }

    private IEnumerator Run(Transform root, bool isIn)
    {
        _outSwept = false;
        var animators = GetComponentsInChildren<Animator>(true);
        var elements = animators
            .Select(a => a.GetComponent<GridElement>())
            .Where(e => e != null)
            .OrderBy(g =>
            {
                // Sort key example: a FloorSlot with instance ID 12345 gets 0*1000+12=12 on an IN
                // run, and 1000+12=1012 on an OUT run.
                var res = g is FloorSlot && isIn ? 0 : 1;
                return res * _thenByDivider + g.GetInstanceID() / _thenByDivider;
            })
            .ToArray();


        foreach (var element in elements)
        {
            yield return null;
            // Elements destroyed during the frame waits test false and are skipped.
            if (!element)
                continue;
            var state = isIn ? "IN" : "OUT";

            element.GetComponentInParent<Animator>().Play(state);
        }
        // OnOutCompleted fires only for OUT runs, and only after root is inactive in the
        // hierarchy; when root is this object, that stops this run and OnDisable fires it.
        _outSwept = !isIn;
        while (root.gameObject.activeInHierarchy)
            yield return new WaitForSeconds(0.01f);

        if (!isIn)
            OnOutCompleted.Invoke();
    }

    private void OnDisable()
    {
        if (!_outSwept || gameObject.activeInHierarchy)
            return;
        _outSwept = false;
        OnOutCompleted.Invoke();
    }

    public bool InOut
    {
        set
        {
            StopAllCoroutines();
            StartCoroutine(Run(transform, value));
        }
    }
}
