/*
 * Holds the scene's camera references and toggles the GUI blur animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[DisallowMultipleComponent, RequireComponent(typeof(Camera))]
public class CameraStuff : MonoBehaviour {
	public PhysicsRaycaster Raycaster;

	public Camera GameCamera;

	public Camera LightProjector, ShadowProjector;

	/// <summary>
	/// Write-only: true plays the "IN" state and false plays "OUT".
	/// </summary>
	public bool Blur {
		set {
			GameCore.Instance.GuiManager.BlurEffect.Animator.Play(value ? "IN" : "OUT");
		}
	}
}
