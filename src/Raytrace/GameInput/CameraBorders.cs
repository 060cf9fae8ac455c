/*
 * Keeps the camera rig and zoom inside limits made of two nested ground rectangles and two nested
 * zoom ranges. InitBounds derives the strict and elastic limits. TryClamp, called each frame,
 * measures how far the view's ground point or frustum corners lie outside them. Overshoot past the
 * strict limit is removed at once and the drag and pinch anchors in GameCamera are reset;
 * overshoot past only the elastic limit is eased back with SmoothDamp after release. Init must run
 * first: it sets the far clip plane, caches the corner points and builds the rig that GameCamera
 * moves.
 */
using System;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;

namespace Raytrace.GameInput {
	public class CameraBorders : MonoBehaviour {
		/// <summary>
		/// Center checks only the ground point at the view centre; Frustum checks the ground hits
		/// of all four viewport corners.
		/// </summary>
		public enum BorderTypeEnum {
			Center,
			Frustum
		}
		public enum ClampTypeEnum {
			None,
			Elastic,
			Strict
		}

		/// <summary>
		/// Inner rectangle the size of Size; leaving it starts spring-back.
		/// </summary>
		private Bounds _boundsElastic;

		/// <summary>
		/// Outer rectangle, StrictBoundsDelta wider on every side; leaving it forces an immediate
		/// push back.
		/// </summary>
		private Bounds _boundsStrict;

		private Camera _camera;

		private GameCamera _camInput;

		[SerializeField] private BorderTypeEnum _borderType;

		public Transform RigGroundPoint;

		private Vector2 _zoomStrictMinMax;

		private Vector2 _zoomElasticMinMax;


		private static readonly Color[] DebugColors =
			new[] {Color.red, Color.green, Color.blue, Color.magenta};
		private Vector3[] _viewportPoints;

		public Vector2 Size = Vector2.one * 10;

		private Plane _groundPlane;

		/// <summary>
		/// SmoothDamp velocities carried between frames, for position and for zoom.
		/// </summary>
		private Vector3 _vel;

		private float _zVel;

		/// <summary>
		/// farClipPlane must be set before ViewportPoints, which copies it into the corner points.
		/// SetupRig creates RigGroundPoint.
		/// </summary>
		public CameraBorders Init() {
			_camInput = FindObjectOfType<GameCamera>();
			_camera = _camInput.GetComponent<Camera>();
			_camera.farClipPlane = 60;
			ViewportPoints();
			SetupRig();
			return this;
		}

		/// <summary>
		/// pressed holds off the elastic pull but never the strict push.
		/// </summary>
		public void TryClamp(bool pressed) {
			Vector3 elasticDelta, strictDelta;
			switch (_borderType) {
				default:
				case BorderTypeEnum.Center:
					switch (CenterBorderDeltas(out elasticDelta, out strictDelta)) {
						case ClampTypeEnum.Strict:
							// Shifts the rig back by the overshoot so the checked point lands on
							// the strict edge. It then cancels inertia on that axis and re-anchors
							// drag and pinch, so the next input frame does not restore the old
							// position.
							RigGroundPoint.position += -strictDelta;
							_camInput.ResetInertia(strictDelta);
							_camInput.ResetPositionTouch();
							_camInput.ResetZoomTouch();
							break;
						case ClampTypeEnum.Elastic:
							// Eases toward the elastic edge in roughly Elasticity seconds, at no
							// more than MaxSpeed units per second.
							if (!pressed)
								RigGroundPoint.position = Vector3.SmoothDamp(RigGroundPoint.position,
									RigGroundPoint.position - elasticDelta,
									ref _vel,
									_camInput.Elasticity,
									_camInput.MaxSpeed, Time.smoothDeltaTime);
							break;
					}

					break;
				case BorderTypeEnum.Frustum:
					switch (FrustumBorderDeltas(out elasticDelta, out strictDelta)) {
						case ClampTypeEnum.Strict:
							RigGroundPoint.position += -strictDelta;
							_camInput.ResetInertia(strictDelta);
							_camInput.ResetPositionTouch();
							_camInput.ResetZoomTouch();
							break;
						case ClampTypeEnum.Elastic:
							if (!pressed)
								RigGroundPoint.position = Vector3.SmoothDamp(RigGroundPoint.position,
									RigGroundPoint.position - elasticDelta,
									ref _vel,
									_camInput.Elasticity,
									_camInput.MaxSpeed, Time.smoothDeltaTime);
							break;
					}

					break;
			}

			float elasticDeltaZ, strictDeltaZ;
			// With ZoomMinMax (10, 30) and elastic delta (2, 3), zoom 9 is Strict and clamps to
			// 10, while zoom 11 is Elastic and eases toward 11 - (-1) = 12.
			switch (ZoomBorderDelta(out elasticDeltaZ, out strictDeltaZ)) {
				case ClampTypeEnum.Strict:
					_camInput.ResetZoomTouch();
					_camInput.SetCameraZoom(Mathf.Clamp(_camInput.CurrentZoom,
						_zoomStrictMinMax.x, _zoomStrictMinMax.y));
					break;
				case ClampTypeEnum.Elastic:
					// No elastic zoom easing while a pinch is in progress.
					if (_camInput.Zooming) return;
					var z = 	Mathf.SmoothDamp(_camInput.CurrentZoom,
						_camInput.CurrentZoom - elasticDeltaZ, 
						ref _zVel,
						_camInput.zElasticity, 
						_camInput.zMaxSpeed, Time.smoothDeltaTime);
					_camInput.SetCameraZoom(z);
					
					break;
			}
			

		}

		private ClampTypeEnum CenterBorderDeltas(out Vector3 elasticDelta, out Vector3 strictDelta) {
			elasticDelta = Vector3.zero;
			strictDelta = Vector3.zero;
			float e;
			var ray = _camera.ViewportPointToRay(Vector2.one * 0.5f);
			_groundPlane.Raycast(ray, out e);
			var point = ray.GetPoint(e);
			// Inside the elastic rectangle both deltas are still zero, so the result is None.
			if (_boundsElastic.Contains(point))
				return strictDelta == Vector3.zero ? elasticDelta == Vector3.zero ? ClampTypeEnum.None :
					ClampTypeEnum.Elastic : ClampTypeEnum.Strict;
			var closestElasticPoint = _boundsElastic.ClosestPoint(point);
			var closestStrictPoint = _boundsStrict.ClosestPoint(point);
			// Each delta is the point's offset from the nearest point of that rectangle in X and
			// Z, with Y left at zero; merging with a zero delta just takes the new offset.
			elasticDelta = MaxAbsXZ(elasticDelta, point - closestElasticPoint);
			strictDelta = MaxAbsXZ(strictDelta, point - closestStrictPoint);
			return strictDelta == Vector3.zero ? elasticDelta == Vector3.zero ? ClampTypeEnum.None :
				ClampTypeEnum.Elastic : ClampTypeEnum.Strict;
		}

		/// <summary>
		/// Signed overshoot of t outside the range, or zero inside it: Delta(33, (10, 30)) is 3 and
		/// Delta(8, (10, 30)) is -2.
		/// </summary>
		private static float Delta(float t, Vector2 minMax) {
			if (t < minMax.x) return t - minMax.x;
			if (t > minMax.y) return t - minMax.y;
			return 0f;
		}

		public ClampTypeEnum ZoomBorderDelta(out float elasticDelta, out float strictDelta) {
			var t = _camInput.CurrentZoom;
			elasticDelta = Delta(t, _zoomElasticMinMax);
			strictDelta = Delta(t, _zoomStrictMinMax);
			// Strict wins, since the strict range contains the elastic one and any strict
			// overshoot is also an elastic one.
			if (strictDelta != 0)
				return ClampTypeEnum.Strict;
			if (elasticDelta != 0)
				return ClampTypeEnum.Elastic;
			return ClampTypeEnum.None;
		}

		public ClampTypeEnum FrustumBorderDeltas(out Vector3 elasticDelta, out Vector3 strictDelta) {
			elasticDelta = Vector3.zero;
			strictDelta = Vector3.zero;
			// Per axis, the largest overshoot among corners outside the elastic rectangle is kept,
			// so one push clears the worst corner.
			for (int i = 0; i < _viewportPoints.Length; i++) {
				float enter;
				var ray = _camera.ViewportPointToRay(_viewportPoints[i]);
				_groundPlane.Raycast(ray, out enter);
				var point = ray.GetPoint(enter);
				if (_boundsElastic.Contains(point))
					continue;
				var closestElasticPoint = _boundsElastic.ClosestPoint(point);
				var closestStrictPoint = _boundsStrict.ClosestPoint(point);
				elasticDelta = MaxAbsXZ(elasticDelta, point - closestElasticPoint);
				strictDelta = MaxAbsXZ(strictDelta, point - closestStrictPoint);
			}
			if (strictDelta != Vector3.zero)
				return ClampTypeEnum.Strict;
			return elasticDelta != Vector3.zero ? ClampTypeEnum.Elastic : ClampTypeEnum.None;
		}


		/// <summary>
		/// Keeps the signed value with the larger magnitude, taking rhs on ties: MaxAbs(-3, 2) is
		/// -3.
		/// </summary>
		private static float MaxAbs(float lhs, float rhs) {
			return Mathf.Abs(lhs) > Mathf.Abs(rhs) ? lhs : rhs;
		}

		/// <summary>
		/// Y is copied from lhs unchanged.
		/// </summary>
		private static Vector3 MaxAbsXZ(Vector3 lhs, Vector3 rhs) {
			var res = lhs;
			res.x = MaxAbs(lhs.x, rhs.x);
			res.z = MaxAbs(lhs.z, rhs.z);
			return res;
		}


		/// <summary>
		/// Places a new rig on the ground where the camera looks and turns it to face along the
		/// camera's line of sight. It then parents the camera while keeping its world pose, which
		/// puts the camera on the rig's local -Z axis as SetCameraZoom expects. GameCamera reads
		/// CameraRig in every input step.
		/// </summary>
		private void SetupRig() {
			RigGroundPoint = new GameObject("CameraRig").transform;
			RigGroundPoint.SetSiblingIndex(0);
			RigGroundPoint.position = transform.position;
			// Horizontal plane at this object's height, which is also the rig's height.
			_groundPlane = new Plane(Vector3.up, RigGroundPoint.position);
			float enter;
			var y = RigGroundPoint.position.y;
			var cameraTransform = _camera.transform;
			var ray = new Ray(cameraTransform.position, cameraTransform.forward);
			_groundPlane.Raycast(ray, out enter);
			RigGroundPoint.position = ray.GetPoint(enter);
			var position = RigGroundPoint.position;

			position.y = y;
			RigGroundPoint.position = position;
			RigGroundPoint.rotation = Quaternion.LookRotation(
				RigGroundPoint.InverseTransformDirection(RigGroundPoint.position - cameraTransform.position));
			_camera.transform.SetParent(RigGroundPoint, true);
			_camInput.CameraRig = RigGroundPoint;
		}

		/// <summary>
		/// Example: Size (10, 8) and StrictBoundsDelta 2 give a strict rectangle 14 by 12 and an
		/// elastic one 10 by 8, both 0.1 tall and centred on this transform. Zoom limits come from
		/// Toolbox, narrowed inward by ZoomElasticDelta for the elastic range.
		/// </summary>
		public Bounds InitBounds() {
			float delta = Toolbox.Instance.StrictBoundsDelta;
			_zoomStrictMinMax = Toolbox.Instance.ZoomMinMax;
			var zoomElasticDelta = Toolbox.Instance.ZoomElasticDelta;
			_zoomElasticMinMax =
				new Vector2(_zoomStrictMinMax.x + zoomElasticDelta.x, _zoomStrictMinMax.y - zoomElasticDelta.y);
			_boundsStrict = new Bounds(transform.position,
				new Vector3(Size.x + delta * 2f, 0.1f, Size.y + delta * 2f));
			_boundsElastic = _boundsStrict;
			var size = _boundsStrict.size;
			size.x -= delta * 2f;
			size.z -= delta * 2f;
			_boundsElastic.size = size;
			return _boundsStrict;
		}

		/// <summary>
		/// Corner order is (0,0), (0,1), (1,0), (1,1); OnDrawGizmos links 0-1-3-2 to outline the
		/// view.
		/// </summary>
		private void ViewportPoints() {
			_viewportPoints = new Vector3[4];
			var idx = 0;
			for (var i = 0; i < 2; i++)
			for (var j = 0; j < 2; j++)
				_viewportPoints[idx++] = new Vector3(i, j, _camera.farClipPlane);
		}

		/// <summary>
		/// Editor view: green elastic and red strict rectangles. In Frustum mode, each corner
		/// outside the elastic rectangle gets a sphere at its ground hit and a cube at its nearest
		/// elastic point; Center mode draws the same for the view centre.
		/// </summary>
		private void OnDrawGizmos() {
			Gizmos.color = Color.green;
			Gizmos.DrawWireCube(_boundsElastic.center, _boundsElastic.size);
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(_boundsStrict.center, _boundsStrict.size);
			switch (_borderType) {
				case BorderTypeEnum.Frustum:
					if (_viewportPoints == null) return;
					var res = new Vector3[4];
					for (var i = 0; i < _viewportPoints.Length; i++) {
						var ray = _camera.ViewportPointToRay(_viewportPoints[i]);
						float enter;
						_groundPlane.Raycast(ray, out enter);
						res[i] = ray.GetPoint(enter);
						if (_boundsElastic.Contains(res[i]))
							continue;
						Gizmos.color = DebugColors[i];
						var closestPoint = _boundsElastic.ClosestPoint(res[i]);
						Gizmos.DrawSphere(res[i], 0.3f);
						Gizmos.DrawCube(closestPoint, Vector3.one * 0.6f);
					}

					Gizmos.color = Color.white;
					Gizmos.DrawLine(res[0], res[1]);
					Gizmos.DrawLine(res[1], res[3]);
					Gizmos.DrawLine(res[3], res[2]);
					Gizmos.DrawLine(res[2], res[0]);
					break;
				case BorderTypeEnum.Center:
					if (_camera == null) return;
					Gizmos.color = Color.green;
					float centerEnter;
					var centerRay = _camera.ViewportPointToRay(Vector2.one * 0.5f);
					_groundPlane.Raycast(centerRay, out centerEnter);
					var point = centerRay.GetPoint(centerEnter);
					Gizmos.DrawSphere(point, 0.1f);
					var closestCenterPoint = _boundsElastic.ClosestPoint(point);
					Gizmos.DrawCube(closestCenterPoint, Vector3.one * 0.2f);
					break;
			}
		}
	}
}
