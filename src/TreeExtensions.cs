/*
 * Lazy depth-first walks that start at an item. A linked list serves as a stack, and each popped
 * item's children are pushed before that item is yielded. The second overload follows a
 * single-child chain in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TreeExtensions
{
    public static IEnumerable<T> Traverse<T>(this T item, Func<T, IEnumerable<T>> childSelector)
    {
        var parents = new LinkedList<T>();
        parents.AddLast(item);
        while (parents.Any())
        {
            var next = parents.Last.Value;
            parents.RemoveLast();
            // Children come out in reverse order: root A with children B and C yields A, C, B.
            foreach (var child in childSelector(next))
                parents.AddLast(child);
            yield return next;
        }
    }

    public static IEnumerable<T> Traverse<T>(this T item, Func<T, T> childSelector)
    {
        var parents = new LinkedList<T>();
        parents.AddLast(item);
        while (parents.Any())
        {
            var next = parents.Last.Value;
            parents.RemoveLast();
            var child = childSelector(next);
            // The chain ends at the first null child.
            if (child != null)
                parents.AddLast(child);
            yield return next;
        }
    }
}
