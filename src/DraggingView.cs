using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The preview of a mirror being dragged from the toolbar; it stands where the pointer meets the
/// board.
/// </summary>
public class DraggingView : MonoBehaviour
{
    public void OnDrag(PointerEventData e)
    {
        transform.position = e.pointerCurrentRaycast.worldPosition;
    }
}
