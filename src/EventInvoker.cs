/*
 * Exposes a UnityEvent through a parameterless public method so other callbacks can trigger it.
 */
using UnityEngine;
using UnityEngine.Events;
public class EventInvoker : MonoBehaviour
{
    public UnityEvent Event = new UnityEvent();
    public void Invoke()
    {
        Event.Invoke();
    }
}
