/*
 * Instantiates prefabs as children of a parent. Every overload routes to the GameObject version.
 * That version clones the prefab and parents it without keeping world position. It then resets
 * local position, rotation and scale, so the clone sits exactly at the parent's origin. The
 * generic overloads then fetch component T from the clone's root object.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static T InstantiateAsChild<T>(this Component parent, T prefab) where T : Component
    {
        var go = parent.gameObject.InstantiateAsChild(prefab.gameObject);
        return go.GetComponent<T>();
    }
    public static GameObject InstantiateAsChild(this Component parent, GameObject prefab)
    {
        return parent.gameObject.InstantiateAsChild(prefab);
    }
    
    public static T InstantiateAsChild<T>(this Component parent, GameObject prefab) where T : Component
    {
        var go = parent.gameObject.InstantiateAsChild(prefab);
        return go.GetComponent<T>();
    }

    public static GameObject InstantiateAsChild(this GameObject parent, GameObject prefab)
    {
        var newItem = Object.Instantiate(prefab);

        var t = newItem.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return newItem;
    }
}
