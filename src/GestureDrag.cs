/*
 * Forwards each drag callback to one of three UnityEvents, so other components can subscribe
 * without implementing the handler interfaces. The same PointerEventData is passed on unchanged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Raises the pointer's begin-drag, drag and end-drag on this object as events.
/// </summary>
public class GestureDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Created at once, so Invoke never runs on a null event even before anything subscribes.
    /// </summary>
    public UnityEvent<PointerEventData> OnDragBegin = new UnityEvent<PointerEventData>();
    public UnityEvent<PointerEventData> OnDragEvent = new UnityEvent<PointerEventData>();
    public UnityEvent<PointerEventData> OnDragEnd = new UnityEvent<PointerEventData>();

    public void OnBeginDrag(PointerEventData eventData)
    {
        OnDragBegin.Invoke(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        OnDragEvent.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnDragEnd.Invoke(eventData);
    }
}
