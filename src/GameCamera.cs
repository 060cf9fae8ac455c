/*
 * Moves a camera rig across a horizontal plane by dragging, and sets zoom as the camera's distance
 * behind the rig. ProcessInput anchors a press with ResetPositionTouch. Each frame after that it
 * places the rig so the grabbed ground point follows the pointer, and with two touches it turns
 * finger spread into zoom. ApplyInertia blends per-frame pick movement into a velocity and, on
 * release after a drag, glides the rig until that velocity fades. All moves go through
 * SetCameraPosition and SetCameraZoom, which do nothing while GameInputModifier.CameraDrag is off.
 */
using System.Linq;
using RayTrace.GUI;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GameCamera : MonoBehaviour {
	private const string MouseScrollwheel = "Mouse ScrollWheel";

	[HideInInspector] public Transform CameraRig;
	
	public Camera Camera;

	/// <summary>
	/// Pointer ray shared between methods: ProcessInput and ResetPositionTouch refresh it, and
	/// ApplyInertia reuses whichever ray was set last.
	/// </summary>
	private Ray _ray;
	
    /// <summary>
    /// True from the first pressed frame until release or the end of a pinch; a press seen while
    /// this is false re-anchors the drag.
    /// </summary>
    private bool _bInTouch;
	
    /// <summary>
    /// Set once the pointer moves more than 0.01 pixels from its press position; cleared on each
    /// new press.
    /// </summary>
    private bool _dragged;

    private Vector3 _vPickStart ;

    private Vector3 _vPickOld;
	
    private Vector3 _vCameraPanDir;

    private bool _inertiaActive;

    /// <summary>
    /// World-space offset per frame; ApplyInertia subtracts it from the rig position while
    /// coasting.
    /// </summary>
    private Vector3 _inertiaSpeed;

    private float _inertiaAge;

	[HideInInspector] private bool _camPanningUse = true;

    /// <summary>
    /// Horizontal plane at the rig's height at Start; every pick point is a ray hit on it.
    /// </summary>
    public static Plane XzPlane { get; private set; }

    
    public float Elasticity = 0.05f;
    public float zElasticity = 0.2f;

    
    public float MaxSpeed = 20f;
    public float zMaxSpeed = 8f;

    
    private bool _inZoom;
    private float _clickAfter;

    public float CurrentZoom { get; private set; }

    public float LongTabPeriod = 0.5f;

    private float _fCamPanLimit;

    private bool _inPinch;
    private float _fPinchDistanceStart;
    private float _zoomStart;
    public float ZoomSpeed = 1f;
    public float StandaloneZoomSpeed = 20f;
    public bool Inertia = true;

    Vector3 _vCamRootPosOld = Vector3.zero;
    private Vector3 _mousePosStart = Vector3.zero;
    readonly Vector2[] _vTouchPosStart = new Vector2[2];

    bool _longTabCheck = true;
    public PinchType PinchType = PinchType.None;
    
    private void Start() {
	    Input.simulateMouseWithTouches = true;
	    Camera = GetComponent<Camera>();
	    XzPlane = new Plane(Vector3.up, CameraRig.position);
	    var  zoom = Toolbox.Instance.ZoomMinMax;
	    var zoomDelta = Toolbox.Instance.ZoomElasticDelta;
	    // Starts at the lower elastic zoom limit: with ZoomMinMax (10, 30) and ZoomElasticDelta
	    // (2, 3), Clamp(10, 12, 27) gives 12.
	    SetCameraZoom( Mathf.Clamp(zoom.x, zoom.x + zoomDelta.x, zoom.y - zoomDelta.y));
    }

    /// <summary>
    /// Zeroes inertia only on the axes the strict border pushed along, so coasting continues on the
    /// other axes.
    /// </summary>
    public void ResetInertia(Vector3 strictDelta) {
	    foreach (var index in Enumerable.Range(0, 3))
		    if (strictDelta[index] != 0)
			    _inertiaSpeed[index] = 0;
    }

    private void SetCameraPosition(Vector3 vPos) {
	    if (!GameInputModifier.CameraDrag) return;
	    CameraRig.position = vPos;
    }

    /// <summary>
    /// Otherwise the camera sits at local (0, 0, -value) under the rig, so a larger zoom means
    /// farther away.
    /// </summary>
    public void SetCameraZoom(float value) {
	    if (GameInputModifier.ZoomLocked || !GameInputModifier.CameraDrag) return;
	    CurrentZoom = value;
	    Camera.transform.localPosition = new Vector3(0, 0, -CurrentZoom);
    }

    public void ApplyInertia() {
	    if (!Inertia) return;
        var vCurTouchPos = Input.mousePosition;
        if (_inertiaActive && _inertiaSpeed.magnitude > 0.01f) {
            SetCameraPosition( CameraRig.position- _inertiaSpeed);
            // _inertiaAge grows each frame, so the Lerp removes a larger share every frame and the
            // speed reaches zero once the age passes 1.
            _inertiaSpeed = Vector3.Lerp(_inertiaSpeed, Vector3.zero, _inertiaAge);
            _inertiaAge += Time.smoothDeltaTime;
        }
        else _inertiaActive = false;
        if (Input.GetMouseButton(0)) {
            float f;
            XzPlane.Raycast(_ray, out f);
            if (!_bInTouch) {
                _inertiaActive = false;
                _inertiaAge = 0f;
                _inertiaSpeed = Vector3.zero;
            } else if(Input.touchCount < 2)  {
	            if (Vector3.Distance(vCurTouchPos, _mousePosStart) > 0.01f) {
		            if (!_dragged)
			            _dragged = true;
		            if (!_camPanningUse) return;
		            var vPickNew = _ray.GetPoint(f) - CameraRig.position;
		            // Smoothed velocity: 30% of the previous velocity plus 70% of how far the pick
		            // point moved since the last stored pick.
		            _inertiaSpeed = 0.3f * _inertiaSpeed + 0.7f * (vPickNew - _vPickOld);
	            } else if (_dragged) {
		            if (!_camPanningUse) return;
		            var vPickNew = _ray.GetPoint(f) - CameraRig.position;
		            _inertiaSpeed = 0.3f * _inertiaSpeed + 0.7f * (vPickNew - _vPickOld);
		            _vPickOld = vPickNew;
	            }
            }
        } else if (_bInTouch) {
	        _bInTouch = false;
	        if (_dragged) {
		        if (Inertia) {
			        if (_inertiaSpeed.magnitude > 0.01f)
				        _inertiaActive = true;
		        }
	        }
        }
    }
    /// <summary>
    /// Runs only on frames that GameInput flagged through a drag event.
    /// </summary>
    public void ProcessInput()
    {
        float f;
        if (_fCamPanLimit > 0f)
            _fCamPanLimit -= Time.deltaTime;
        // Leaving a pinch clears the touch, so the remaining finger re-anchors as a new press
        // instead of jumping the rig, and panning is allowed again.
        if (Input.touchCount < 2 && _inPinch) {
	        _inPinch = false;
	        _bInTouch = false;
	        _fCamPanLimit = 0.1f;
	        PinchType = PinchType.None;
	        _camPanningUse = true;
        }
        var vCurTouchPos = Input.mousePosition;
        _ray = UnityEngine.Camera.main.ScreenPointToRay(vCurTouchPos);

        XzPlane.Raycast(_ray, out f);
        if (Input.GetMouseButton(0)) {
	        if (_bInTouch) {
		        if (Input.touchCount < 2) {
			        if (Vector3.Distance(vCurTouchPos, _mousePosStart) > 0.01f) {
				        if (!_dragged)
					        _dragged = true;
				        if (_camPanningUse) {
					        var vPickNew = _ray.GetPoint(f) -  CameraRig.position;
					        _vCameraPanDir = vPickNew - _vPickStart;
					        // Moving the rig opposite to the pick shift, counted from its press
					        // position, keeps the grabbed ground under the pointer. Example: pick
					        // start (5, 0, 0) and pick now (7, 0, 0) move a rig that was at the
					        // origin on press to (-2, 0, 0).
					        SetCameraPosition(_vCamRootPosOld - _vCameraPanDir);
					        _vPickOld = vPickNew;
				        }

				      
			        }
			        else if (_dragged) {
				        if (_camPanningUse) {
					        var vPickNew = _ray.GetPoint(f)  - CameraRig.position;
					        _vPickOld = vPickNew;
				        }
			        }else {
				        // Pointer held still: time since the press accumulates, and _longTabCheck
				        // drops once that time exceeds LongTabPeriod.
				        _clickAfter += Time.deltaTime;
				        if (_longTabCheck && _clickAfter > LongTabPeriod)
					        _longTabCheck = false;
			        }
		        }
	        } else {
		        // First pressed frame: reset drag and long-press tracking, then anchor the pick,
		        // rig position and pointer start.
		        _bInTouch = true;
		        _longTabCheck = true;
		        _dragged = false;
		        _clickAfter = 0;
		        ResetPositionTouch();
	        }
        }

        // Pinch handling needs exactly two touches, and the ray is re-aimed at their midpoint.
        if (Input.touchCount != 2) return;
	        var touch0 = Input.GetTouch(0);
	        var touch1 = Input.GetTouch(1);
	        var dir = touch1.position - touch0.position;
	        var distance = dir.magnitude;
	        var vPinchCenter = dir * 0.5f + touch0.position;
	        _ray = UnityEngine.Camera.main.ScreenPointToRay(vPinchCenter);
	        if (_inPinch) {
		        var v1 = touch0.position - _vTouchPosStart[0];
		        var v2 = touch1.position - _vTouchPosStart[1];
		        // Zoom mode engages once the summed squared offsets of both fingers from their
		        // start exceed 1 pixel.
		        if (v1.sqrMagnitude + v2.sqrMagnitude > 1f)
			        PinchType = PinchType.Zoom;
		        if (PinchType == PinchType.Zoom) {
			        // Spreading the fingers lowers the distance: start zoom 20, spread grown by
			        // 100 pixels and ZoomSpeed 1 give 20 - 100 * 0.05 = 15.
			        var zoom = _zoomStart - (distance - _fPinchDistanceStart) * ZoomSpeed * 0.05f;
			        SetCameraZoom( zoom);
		        }
	        } else {
		        // The first two-finger frame records the baseline and suspends panning until the
		        // pinch ends.
		        ResetZoomTouch();
		        _inPinch = true;
		        _camPanningUse = false;
	        }
    }

    
    public bool Zooming {
	    get {
		    return _inPinch;
	    }
    }

    public void ProcessStandaloneZoom() {}


    /// <summary>
    /// Re-anchors a drag at the current pointer. TryClamp also calls this after a strict push, so
    /// the next drag frame starts from the pushed rig position instead of undoing the push.
    /// </summary>
    public void ResetPositionTouch() {
			_mousePosStart = Input.mousePosition;
			var vTouchPos = Input.mousePosition;
			_ray = UnityEngine.Camera.main.ScreenPointToRay(vTouchPos);
			float f;
			XzPlane.Raycast(_ray, out f);
			_vPickStart = _ray.GetPoint(f) - CameraRig.position;
			_vPickOld = _vPickStart;
			_vCamRootPosOld = CameraRig.position;
		

    }

    /// <summary>
    /// Re-bases pinch zoom on the current zoom and, with two touches, on the current finger
    /// positions and spread. PinchType returns to None, so zooming waits for new finger movement.
    /// </summary>
    public void ResetZoomTouch() {
	    PinchType = PinchType.None;
	    if (Input.touchCount >= 2) {
		    var touch0 = Input.GetTouch(0);
		    var touch1 = Input.GetTouch(1);
		    var dir = touch1.position - touch0.position;
		    var distance = dir.magnitude;
		    _vTouchPosStart[0] = touch0.position;
		    _vTouchPosStart[1] = touch1.position;
		    _fPinchDistanceStart = distance;
	    }
	    _zoomStart = CurrentZoom;
	    _vCamRootPosOld = CameraRig.position;
    }
}
