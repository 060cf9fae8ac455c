// Stand-in for Unity's camera, physics raycast and animator: perspective rays, box colliders hit
// by a ray, and animator states that call their StateMachineBehaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Player.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            var h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var dir = new Vector3((2 * position.x - 1) * h * Screen.width / Screen.height, (2 * position.y - 1) * h, 1);
            // The ray starts at the camera position and ignores position.z, unlike Unity, whose
            // ray starts on the near clip plane.
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider on the ray, taken axis-aligned.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            // Boxes are tested axis-aligned and on every layer here, unlike Unity, which applies
            // the collider's rotation and by default skips the Ignore Raycast layer.
            foreach (var box in Player.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled))
            {
                var half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                var c = box.transform.TransformPoint(box.center);
                // Starting near at 0 means a ray whose origin is inside a box hits it at distance
                // 0, unlike Unity, which does not detect colliders the ray starts inside.
                float near = 0, far = float.MaxValue;
                for (var i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(ray.direction[i]) < 1e-9f)
                    {
                        if (Math.Abs(ray.origin[i] - c[i]) > half[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (c[i] - half[i] - ray.origin[i]) / ray.direction[i], t2 = (c[i] + half[i] - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = box };
            }
            return hit.collider != null;
        }
    }

    /// <summary>The layers of the project's tag manager.</summary>
    public struct LayerMask
    {
        static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "FloorCollider" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;
        public bool IsName(string name) { return _name == name; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Play(state) leaves the current state and enters the new one; the current state's behaviours
    /// are updated each frame while the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>The controller's states with their behaviours, as the controller asset holds them.</summary>
        public Dictionary<string, StateMachineBehaviour[]> States = new Dictionary<string, StateMachineBehaviour[]>();
        AnimatorStateInfo _state;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return _state; }

        /// <summary>
        /// The state changes and its callbacks fire at once here, unlike Unity, which switches
        /// state on the animator's next update.
        /// </summary>
        public void Play(string stateName)
        {
            Each(b => b.OnStateExit(this, _state, 0));
            _state = new AnimatorStateInfo { _name = stateName };
            Each(b => b.OnStateEnter(this, _state, 0));
        }

        void Update() { Each(b => b.OnStateUpdate(this, _state, 0)); }

        void Each(Action<StateMachineBehaviour> call)
        {
            StateMachineBehaviour[] behaviours;
            if (_state._name != null && States.TryGetValue(_state._name, out behaviours))
                foreach (var b in behaviours) call(b);
        }
    }
}
