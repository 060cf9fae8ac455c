/*
 * Creates an empty child GameObject under a transform; by default it snaps to the parent's local
 * origin, otherwise it keeps the world origin pose a new object starts with.
 */
using UnityEngine;

static class HierarchyExtensions
{
    public static Transform CreateChildTransform(this Transform parent, bool resetTransform = true)
    {
        var go = new GameObject();
        go.transform.SetParent(parent, !resetTransform);
        if (!resetTransform)
            return go.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go.transform;
    }
}
