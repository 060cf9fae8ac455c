using UnityEngine;

namespace Raytrace.GameInput {
	/// <summary>
	/// The tap gesture on the board that GameInput keeps beside the drag; no tap is handled yet.
	/// </summary>
	public class GestureTap : MonoBehaviour {
	}
}
