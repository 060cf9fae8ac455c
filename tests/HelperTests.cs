/*
 * Exercises small helper components, mostly on bare GameObjects built in the test, plus a GUI
 * label and the camera blur, which need the built scene. Time advances only through the host's
 * frames and wait commands, so each assertion sits between steps of simulated time. SetField
 * writes a private instance field by reflection. The TimerDisable test uses it while the object is
 * inactive, so the target is in place before activation.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
    /// <summary>
    /// GetField searches only non-public instance fields of the runtime type; if none matches it
    /// returns null and SetValue throws.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void TheCustomerServiceLabelNeedsTheLoadedTextureAndTheCall()
    {
        Host.BuildScene();
        // The call alone draws nothing; the label appears after one frame, at x 100 with height
        // 66.67.
        Run("send MyTT sse");
        Assert.Empty(GUI.Labels);
        Run("frames 1");
        var label = Assert.Single(GUI.Labels);
        Assert.Equal(100f, label.Key.x, 2);
        Assert.Equal(66.67f, label.Key.height, 2);
        // A further addC call still leaves a single label.
        Run("send MyTT addC 12");
        Assert.Single(GUI.Labels);

        // A restart resets Player and rebuilds the scene, so the label is gone.
        Restart();
        Assert.Empty(GUI.Labels);
    }

    [Fact]
    public void ActionTimerRestartDropsThePendingEnd()
    {
        var timer = new GameObject().AddComponent<ActionTimer>();
        timer.Delay = 1;
        int started = 0, ended = 0;
        timer.OnStart.AddListener(() => started++);
        timer.OnEnd.AddListener(() => ended++);
        // The second Do at 0.5 s restarts the timer. OnStart fires twice, the end due at 1.0 s
        // never comes, and a single end arrives between 1.1 and 1.6 s.
        timer.Do();
        Run("wait 0.5");
        timer.Do();
        Run("wait 0.6");
        Assert.Equal(2, started);
        Assert.Equal(0, ended);
        Run("wait 0.5");
        Assert.Equal(1, ended);
    }

    [Fact]
    public void ObjectEnablerBringsFloorSlotsInFirstAndReportsTheOutOnceHidden()
    {
        var enabler = new GameObject("Root").AddComponent<ObjectEnabler>();
        var order = new List<string>();
        foreach (var element in new[] { typeof(GridElement), typeof(FloorSlot) })
        {
            var go = new GameObject(element.Name);
            go.transform.SetParent(enabler.transform);
            go.AddComponent(element);
            var events = ScriptableObject.CreateInstance<AnimEvents>();
            events.StateEnter = new GameObjectEvent();
            events.StateUpdate = events.StateExit = new GameObjectEvent();
            events.StateEnter.AddListener(g => order.Add(g.name));
            // Each child's Animator reports entering IN through its AnimEvents, so the order list
            // records that FloorSlot came in before GridElement even though it was added second.
            go.AddComponent<Animator>().States["IN"] = new StateMachineBehaviour[] { events };
        }
        enabler.InOut = true;
        Run("frames 3");
        Assert.Equal(new[] { "FloorSlot", "GridElement" }, order);
        var outs = 0;
        enabler.OnOutCompleted.AddListener(() => outs++);
        enabler.InOut = false;
        Run("frames 3");
        // Out is not reported after the out frames; it is reported once the root is deactivated.
        Assert.Equal(0, outs);
        enabler.gameObject.SetActive(false);
        Assert.Equal(1, outs);
    }

    [Fact]
    public void TimedHelpersRunOnUnscaledTime()
    {
        // With timeScale at 0, scaled time stands still, yet all three helpers fire between 0.9
        // and 1.1 s.
        Time.timeScale = 0;
        var target = new GameObject("Target");
        var timer = new GameObject("TimerDisable");
        timer.SetActive(false);
        SetField(timer.AddComponent<TimerDisable>(), "_target", target);
        timer.SetActive(true);
        var selfDisable = new GameObject("SelfDisable").AddComponent<SelfDisable>();
        var selfDestruct = new GameObject("SelfDestruct").AddComponent<SelfDestruct>();
        Run("wait 0.9");
        Assert.True(target.activeSelf && selfDisable.gameObject.activeSelf && selfDestruct);
        Run("wait 0.2");
        Assert.False(target.activeSelf || selfDisable.gameObject.activeSelf);
        Assert.False(selfDestruct);
        // Reactivating SelfDisable starts a fresh count, and it is hidden again after 1.1 s.
        selfDisable.gameObject.SetActive(true);
        Run("wait 1.1");
        Assert.False(selfDisable.gameObject.activeSelf);
    }

    [Fact]
    public void DisablerHidesOnceAndZeroPositionAtStartMovesToTheOrigin()
    {
        var go = new GameObject();
        go.transform.position = Vector3.one;
        go.AddComponent<ZeroPositionAtStart>();
        go.AddComponent<Disabler>();
        // Disabler hides the object as soon as it is added. Once reactivated, it stays shown, and
        // the position is at the origin.
        Assert.False(go.activeSelf);
        go.SetActive(true);
        Assert.True(go.activeSelf);
        Assert.True(go.transform.position == Vector3.zero);
    }

    [Fact]
    public void ForceInOutAndCameraBlurPlayTheirAnimatorStates()
    {
        Start();
        Find<CameraStuff>("CameraRig/Main Camera").Blur = true;
        var blur = GameCore.Instance.GuiManager.BlurEffect.Animator;
        Assert.True(blur.GetCurrentAnimatorStateInfo(0).IsName("IN"));
        Find<CameraStuff>("CameraRig/Main Camera").Blur = false;
        Assert.True(blur.GetCurrentAnimatorStateInfo(0).IsName("OUT"));

        var parent = new GameObject();
        var child = new GameObject().AddComponent<Animator>();
        child.transform.SetParent(parent.transform);
        // Adding ForceInOut puts the child's Animator into IN at once, without a frame.
        parent.AddComponent<ForceInOut>();
        Assert.True(child.GetCurrentAnimatorStateInfo(0).IsName("IN"));
    }
}
