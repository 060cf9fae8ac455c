/*
 * Fixes the results of the shared vector, hierarchy, event and hashing helpers with small
 * hand-worked cases. Most tests use plain values or bare GameObjects and need no loaded level. The
 * failure cases also pin the out value, which is left at zero when no hit is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : GameTest
{
    [Fact]
    public void LineLineIntersection2CrossingAndParallel()
    {
        Vector3 hit;
        // The lines through (0,5,0) toward (2,0,2) and through (0,0,2) toward (2,0,0) cross at
        // (1,0,1); the result has y 0 even though one point has y 5.
        Assert.True(VectorExtensions.LineLineIntersection2(out hit, new Vector3(0, 5, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2), new Vector3(2, 0, 0)));
        Assert.True(hit == new Vector3(1, 0, 1));
        // Parallel lines at z 0 and z 1 return false and leave hit at zero.
        Assert.False(VectorExtensions.LineLineIntersection2(out hit, Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 0, 1), new Vector3(2, 0, 1)));
        Assert.True(hit == Vector3.zero);
    }

    [Fact]
    public void FrontHitHeadOnAndNot()
    {
        Vector3 hit;
        Assert.True(VectorExtensions.FrontHit(out hit, new Vector3(2, 0, 0), Vector3.zero, Vector3.zero, new Vector3(1, 0, 0)));
        Assert.True(hit == new Vector3(0.5f, 0, 0));
        // With these arguments there is no hit: false, and hit stays zero.
        Assert.False(VectorExtensions.FrontHit(out hit, new Vector3(2, 0, 0), new Vector3(0, 0, 1), Vector3.zero, Vector3.zero));
        Assert.True(hit == Vector3.zero);
    }

    [Fact]
    public void BisectorDirPointsAwayFromTheAngle()
    {
        // With y ignored, the legs point along x and z, whose bisector is (1,0,1) normalized; the
        // result is its opposite.
        var dir = VectorExtensions.BisectorDir(new Vector3(1, 3, 0), Vector3.zero, new Vector3(0, 0, 1));
        Assert.True((dir - new Vector3(-1, 0, -1).normalized).magnitude < 1e-4f);
    }

    [Fact]
    public void TraverseVisitsTheLastChildFirst()
    {
        var tree = new Dictionary<int, int[]> { { 1, new[] { 2, 3 } }, { 2, new[] { 4 } }, { 3, new int[0] }, { 4, new int[0] } };
        // The expected order is 1, 3, 2, 4: node 1's last child comes before its first, and 2's
        // child follows 2.
        Assert.Equal(new[] { 1, 3, 2, 4 }, 1.Traverse(i => tree[i]).ToArray());
    }

    [Fact]
    public void InstantiateAsChildResetsTheCloneAndPointsItsReferencesIntoIt()
    {
        var prefab = new GameObject("Box").AddComponent<BoxView2>();
        prefab.transform.localPosition = new Vector3(5, 5, 5);
        prefab.LockIcon = new GameObject("Lock");
        prefab.LockIcon.transform.SetParent(prefab.transform);
        prefab.Button = prefab.gameObject.AddComponent<Button>();
        var parent = new GameObject("Parent");
        parent.transform.position = new Vector3(1, 2, 3);

        // The prefab sits at local position 5,5,5, but the clone sits under parent at local
        // position zero and scale one. Its LockIcon and Button point at the clone's own objects,
        // with a separate onClick.
        var clone = parent.transform.InstantiateAsChild(prefab);

        Assert.NotSame(prefab, clone);
        Assert.Same(parent.transform, clone.transform.parent);
        Assert.True(clone.transform.localPosition == Vector3.zero && clone.transform.localScale == Vector3.one);
        Assert.Same(clone.transform, clone.LockIcon.transform.parent);
        Assert.Same(clone.gameObject, clone.Button.gameObject);
        Assert.NotSame(prefab.Button.onClick, clone.Button.onClick);
    }

    [Fact]
    public void SetPersistentListenersStateLeavesRuntimeListeners()
    {
        var invoker = new GameObject().AddComponent<EventInvoker>();
        var target = new GameObject("Target");
        var calls = 0;
        invoker.Event.AddPersistentListener(target, "SetActive", false);
        invoker.Event.AddListener(() => calls++);
        // With persistent listeners Off, the SetActive(false) call is skipped and the target stays
        // active, while the runtime listener still runs once.
        invoker.Event.SetPersistentListenersState(UnityEventCallState.Off);
        invoker.Invoke();
        Assert.True(target.activeSelf);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void GenerateHashCodeFoldsFromSeventeen()
    {
        // With no values the result is the seed 17. For 1 and 2: 17*23+1 = 392, then 392*23+2 =
        // 9018.
        Assert.Equal(17, Extensions.GenerateHashCode());
        Assert.Equal(9018, Extensions.GenerateHashCode(1, 2));
    }

    [Fact]
    public void CreateChildTransformWithAndWithoutReset()
    {
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1, 2, 3);
        // By default the child takes the parent's world position; with false it sits at the world
        // origin.
        Assert.True(parent.CreateChildTransform().position == parent.position);
        Assert.True(parent.CreateChildTransform(false).position == Vector3.zero);
        Assert.Equal("Parent", parent.CreateChildTransform().gameObject.GetTopParentName());
    }

    [Fact]
    public void GetOrAddComponentAddsOnlyWhenMissing()
    {
        var go = new GameObject();
        var added = go.GetOrAddComponent<EventInvoker>();
        Assert.Same(added, go.GetOrAddComponent<EventInvoker>());
    }

    [Fact]
    public void LogMessageFormatsOnlyWhenRead()
    {
        var message = new LogMessage(LogType.Log, null, "{0} {1}", 1);
        // The format needs two arguments but gets one, and the exception is thrown only when Text
        // is read, not at construction.
        Assert.Throws<FormatException>(() => message.Text);
    }
}
