/*
 * Plays the IN state on every active child Animator when enabled and OUT when disabled, through a
 * write-only InOut property that callers can also set directly.
 */
using UnityEngine;

public class ForceInOut : MonoBehaviour
{
    protected void OnEnable()
    {
        InOut = true;
    }

    protected void OnDisable()
    {
        InOut = false;
    }

    public bool InOut
    {
        set
        {
            var animators = GetComponentsInChildren<Animator>();
            foreach (var animator in animators)
                animator.Play(!value ? "OUT" : "IN");
        }
    }
}
