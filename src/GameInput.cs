/*
 * Wires the camera input components together and drives them from LateUpdate. Drag gesture events
 * only set a flag, so GameCamera.ProcessInput runs at most once per frame and only on frames with
 * drag activity. Inertia and border clamping run every frame. Grid changes rebuild the camera
 * borders from the occupied tiles.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameInput : MonoBehaviour {
	public CameraStuff CameraStuff;

	public GameCamera GameCamera;

	public Raytrace.GameInput.CameraBorders CameraBorders;

	public GestureDrag Drag;

	public Raytrace.GameInput.GestureTap Tap;

	BoxCollider _boxCollider;
	int _lastFrameUpdated;
	bool _bordersStale;

	protected void OnDisable() {
		Drag.OnDragEvent.RemoveAllListeners();
		Drag.OnDragEnd.RemoveAllListeners();
		GameCore.Instance.CurrentLevel.Grid.OnGridChanged.RemoveListener(UpdateBorders);
	}

	/// <summary>
	/// Order matters: CameraBorders.Init creates RigGroundPoint, which the shadow projector is then
	/// parented to, and UpdateBorders needs CameraBorders.
	/// </summary>
	public GameInput Init() {
		GameCore.Instance.CurrentLevel.Grid.OnGridChanged.AddListener(UpdateBorders);
		Drag = gameObject.GetOrAddComponent<GestureDrag>();
		Tap = gameObject.GetOrAddComponent<Raytrace.GameInput.GestureTap>();
		CameraStuff = FindObjectOfType<CameraStuff>();
		GameCamera = CameraStuff.gameObject.GetOrAddComponent<GameCamera>();
		Drag.OnDragEvent.AddListener(PostponeInput);
		Drag.OnDragEnd.AddListener(PostponeInput);
		CameraBorders = gameObject.GetOrAddComponent<Raytrace.GameInput.CameraBorders>().Init();
		CameraStuff.ShadowProjector.transform.SetParent(CameraBorders.RigGroundPoint.transform);
		CameraStuff.ShadowProjector.transform.localPosition = Vector3.zero;
		UpdateBorders();
		gameObject.layer = LayerMask.NameToLayer("FloorCollider");
		_boxCollider = gameObject.GetOrAddComponent<BoxCollider>();
		_boxCollider.size = new Vector3(500f, 0.1f, 500f);
		return this;
	}

	private bool _input;

	private void PostponeInput(PointerEventData a) {
		_input = true;
	}

	public void UpdateBorders() {
		if (!GameInputModifier.CameraDrag) return;
		// Several grid changes in one frame rebuild the bounds at the first, then once in LateUpdate.
		_bordersStale = _lastFrameUpdated == Time.frameCount;
		if (_bordersStale) return;
		_lastFrameUpdated = Time.frameCount;
		var tiles = Level.Instance.Grid.Tiles.Where(t => t.Value.State != Tile.StateEnum.None).Select(t => t.Key).ToList();
		// Bounds span every tile whose state is not None, grown by BoundsExpandDelta in total per
		// axis: tiles at x 0 to 4 with a delta of 2 give width 6. With no such tiles, the box
		// starts at zero size at the origin before expanding.
		Bounds bounds = new Bounds(tiles.FirstOrDefault(), Vector3.zero);
		foreach (var tile in tiles)
			bounds.Encapsulate(tile);
		bounds.Expand(Level.Instance.Settings.BoundsExpandDelta);
		// Only the X and Z sizes pass on, and InitBounds centres both rectangles on this
		// transform.
		CameraBorders.transform.position = bounds.center;
		CameraBorders.Size = new Vector2(bounds.size.x, bounds.size.z);
		CameraBorders.InitBounds();
	}

	private void LateUpdate() {
		if (_bordersStale) {
			_bordersStale = false;
			// Clearing the frame stamp lets the deferred rebuild pass the same-frame guard.
			_lastFrameUpdated = 0;
			UpdateBorders();
		}
		if (_input) {
			GameCamera.ProcessInput();
			_input = false;
		}
		GameCamera.ProcessStandaloneZoom();
		PostprocessInput();
	}

	private void PostprocessInput() {
		GameCamera.ApplyInertia();
		// Elastic spring-back is held off while any touch or the left mouse button is down.
		if (GameInputModifier.CameraDrag) CameraBorders.TryClamp(Input.touchCount > 0 || Input.GetMouseButton(0));
	}
}
