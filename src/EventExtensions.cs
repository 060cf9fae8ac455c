/*
 * Sets the call state of every inspector-assigned (persistent) listener on a UnityEvent at once;
 * listeners added at runtime are left as they are.
 */
using UnityEngine.Events;

public static class EventExtensions
{
    public static void SetPersistentListenersState(this UnityEventBase eb, UnityEventCallState state)
    {
        var count = eb.GetPersistentEventCount();

        for (var i =0; i < count; i++)
            eb.SetPersistentListenerState(i, state);
    }
}
