/*
 * Toolbar entry for one mirror type. Init binds the data, shows its sprite and count, joins a
 * shared toggle group and keeps at most one glow effect. InitDrag adds drag handling that shows a
 * preview while the pointer hits something in the world, then places a mirror at the hit point
 * when the drag ends on a hit.
 */
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class EffectorCountView : MonoBehaviour
{
    public Sprite[] EffectorTypeSprites;
    
    public Image Image;
    [SerializeField]
    [FormerlySerializedAs("Text")]
    private Text _text;
    public Toggle Toggle;

    public UiMirrorData Data;

    public UnityEvent OnCountChanged = new UnityEvent();
    private GestureDrag _gestureDrag;
    [SerializeField]
    private GameObject[] GlowEffects;
    
    public EffectorCountView Init(UiMirrorData data, ToggleGroup root, bool glow)
    {
        Data = data;
        // Data.Type is cast to an index into both EffectorTypeSprites and GlowEffects, so both
        // arrays follow the enum's order.
        Image.sprite = EffectorTypeSprites[(int)Data.Type];
        _text.text = data.Count.ToString();
        Toggle.group = root;
        root.RegisterToggle(Toggle);

        // The first entry registered in an empty group becomes selected, so the group starts with
        // one toggle on.
        if (!root.AnyTogglesOn())
        {
            Toggle.isOn = true;
        }

        var currentTypeId = (int)Data.Type;
        // Destroys every glow except the one at the type's index, and destroys all of them when
        // glow is false.
        for (var i = 0; i < GlowEffects.Length; i++)
        {
            if (!glow || i != currentTypeId) Destroy(GlowEffects[i]);
        }
        return this;
    }
    
    DraggingView _fx;
    public void InitDrag()
    {
        _gestureDrag = gameObject.GetOrAddComponent<GestureDrag>();
        _gestureDrag.OnDragBegin.AddListener(e =>
        {
            Toggle.isOn = true;
            TryCreatePreview(e);
        });
        _gestureDrag.OnDragEvent.AddListener(e =>
        {
            // While the pointer hits nothing, the preview is hidden rather than destroyed.
            if (_fx) _fx.gameObject.SetActive(Valid(e));
            if (TryCreatePreview(e))
            {
                _fx.OnDrag(e);
            }
        });
        _gestureDrag.OnDragEnd.AddListener(e =>
        {
            if (_fx) Destroy(_fx.gameObject);
            if (TryCreatePreview(e) && Valid(e))
            {
                OnPlace(e.pointerCurrentRaycast.worldPosition);
            }
        });
    }

    /// <summary>
    /// A zero world position counts as no raycast hit.
    /// </summary>
    static bool Valid(PointerEventData e)
    {
        return e.pointerCurrentRaycast.worldPosition != default(Vector3);
    }

    /// <summary>
    /// Creates the preview on the first valid event and reports whether a preview now exists.
    /// </summary>
    bool TryCreatePreview(PointerEventData e)
    {
        if (_fx) return true;
        if (!Valid(e)) return false;
        _fx = Instantiate(ResourceManager.UI.DragView);
        return true;
    }

    /// <summary>
    /// Setting the text also fires OnCountChanged, so listeners see every count update.
    /// </summary>
    public string CountText { set{ _text.text = value; OnCountChanged.Invoke(); } }

	public void OnPlace(Vector3 point)
	{
		Level.Instance.PlaceMirror(point);
	}
}
