/*
 * Transform and GameObject helpers: reset a transform's local pose, find the name of the root
 * object of a hierarchy, and get a component, adding one only when none is found.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static Transform ResetLocal(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return t;
    }

    public static string GetTopParentName(this GameObject gameObject)
    {
        var t = gameObject.transform;
        while (t.parent != null)
            t = t.parent;
        return t.gameObject.name;
    }

    public static T GetOrAddComponent<T>(this GameObject g) where T : Component
    {
        var s = g.GetComponent<T>();
        // Unity's bool conversion treats a destroyed component as missing, so a new one is added
        // in that case too.
        return s ? s : g.AddComponent<T>();
    }
}
