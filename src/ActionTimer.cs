/*
 * Runs a delayed action on demand: Do fires OnStart at once, waits Delay seconds of scaled game
 * time, then fires OnEnd.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class ActionTimer : MonoBehaviour
{
    public string Name;
    public float Delay;
    public UnityEvent OnStart = new UnityEvent();
    public UnityEvent OnEnd = new UnityEvent();

    public void Do()
    {
        // Restarting cancels any pending wait, so OnEnd fires only for the most recent call.
        StopAllCoroutines();
        StartCoroutine(DelayedAction(Delay));
    }

    private IEnumerator DelayedAction(float delay)
    {
        OnStart.Invoke();
        yield return new WaitForSeconds(delay);
        OnEnd.Invoke();
    }
}
