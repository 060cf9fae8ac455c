/*
 * Turns the shared CameraDrag flag on while this component is enabled and off when it is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnableCameraDrag : MonoBehaviour {
	void OnEnable() {
		GameInputModifier.CameraDrag = true;
	}

	void OnDisable() {
		GameInputModifier.CameraDrag = false;
	}
}
