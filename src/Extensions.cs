/*
 * Small general helpers: a coroutine that runs an action after an unscaled real-time delay,
 * pass-through helpers that act on an object and return it for chaining, and a hash combiner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static IEnumerator DelayedAction(float delay, Action a)
    {
        yield return new WaitForSecondsRealtime(delay);
        a();
    }

    public static T Override<T>(this T o, Action<UnityEngine.Object> a) where T : UnityEngine.Object
    {
        a(o);
        return o;
    }

    public static T Log<T>(this T o)
    {
        Debug.Log(o.ToString());
        return o;
    }

    public static int GenerateHashCode(params int[] fieldHashes)
    {
        var result = 17;
        for (var i = 0; i < fieldHashes.Length; i++)
        {
            // Example: fields 1 and 2 give 17*23+1=392, then 392*23+2=9018; with no fields the
            // result stays 17.
            result = result * 23 + fieldHashes[i];
        }

        return result;
    }
}
