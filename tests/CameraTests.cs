/*
 * Drives the camera with drag and pinch gestures on the level's input object and checks where the
 * rig and the zoom end up. Hold and Release call the GestureDrag handlers directly, running a
 * frame and moving the simulated mouse between calls, so a test can stop in the middle of a
 * gesture and inspect the held state before letting go. The other tests use the host's drag and
 * pinch commands. Positions are compared as ground points under a screen point, so results are in
 * world units rather than pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CameraTests : GameTest
{
    static GameCamera GameCamera { get { return Object.FindObjectOfType<GameCamera>(); } }

    /// <summary>The board held at one screen point and moved to another, then kept there.</summary>
    static void Hold(float x0, float x1, int frames)
    {
        var board = Find<GestureDrag>("Level/GameInput");
        var e = new PointerEventData();
        Input.SetMouse(new Vector3(x0, 360, 0), true);
        board.OnBeginDrag(e);
        for (var i = 1; i <= frames; i++)
        {
            board.OnDrag(e);
            Player.Frame();
            Input.SetMouse(new Vector3(x0 + (x1 - x0) * i / frames, 360, 0), true);
        }
    }

    /// <summary>
    /// Lifts the button where the pointer was left and ends the drag, then runs one frame so the
    /// release behaviour starts.
    /// </summary>
    static void Release()
    {
        Input.SetMouse(Input.mousePosition, false);
        Find<GestureDrag>("Level/GameInput").OnEndDrag(new PointerEventData());
        Player.Frame();
    }

    [Fact]
    public void DraggingKeepsTheGroundUnderThePointerThenCoastsToAStop()
    {
        Start();
        var start = Ground(640, 360);
        Run("drag Level/GameInput 640 360 600 380 10");
        Assert.True(Vector3.Distance(start, Ground(600, 380)) < 0.01f);
        var released = GameCamera.CameraRig.position;
        Run("frames 1");
        var coasting = GameCamera.CameraRig.position;
        // start minus the current centre ground point is opposite to the rig's movement during the
        // drag. A negative dot product therefore means the first coasting frame keeps moving the
        // same way.
        Assert.True(Vector3.Dot(coasting - released, start - Ground(640, 360)) < 0);
        Run("wait 3");
        var stopped = GameCamera.CameraRig.position;
        Run("frames 10");
        // After the wait, ten more frames must not move the rig at all, not merely slow it.
        Assert.True(stopped == GameCamera.CameraRig.position);
    }

    [Fact]
    public void PinchingZoomsAndTheZoomIsClampedAtOnceOrSpringsBack()
    {
        Start();
        Assert.Equal(6f, GameCamera.CurrentZoom);
        Run("pinch Level/GameInput 640 360 300 200 5");
        // The outward pinch ends at exactly 11. The inward one stops just under 6 and then settles
        // back to 6.
        Assert.Equal(11f, GameCamera.CurrentZoom, 3);
        Run("pinch Level/GameInput 640 360 200 420 5");
        Assert.InRange(GameCamera.CurrentZoom, 5f, 5.2f);
        Run("wait 3");
        Assert.Equal(6f, GameCamera.CurrentZoom, 2);
    }

    [Fact]
    public void PastTheHardBorderTheRigSnapsWhileHeldAndPastTheSoftItSpringsBackAfter()
    {
        Start();
        // A 600-pixel drag to the right is held. The centre ground stays at x -3 while held and
        // for ten more frames, then drifts to about -1 after release.
        Hold(640, 1240, 20);
        var held = Ground(640, 360).x;
        Assert.Equal(-3f, held, 2);
        Run("frames 10");
        Assert.Equal(held, Ground(640, 360).x, 3);
        Release();
        Run("wait 3");
        Assert.Equal(-1f, Ground(640, 360).x, 1);
    }

    [Fact]
    public void TheBordersFollowTheLevelAndAnOpenMenuStopsTheCamera()
    {
        Start();
        LoadLevel(1, 2);
        // On level 1-2, dragging from x 1000 to 100 and waiting leaves the centre near x 5.
        Run("drag Level/GameInput 1000 360 100 360 10", "wait 3");
        Assert.Equal(5f, Ground(640, 360).x, 1);
        // With the levels menu open, neither the drag nor the pinch may change the rig or the
        // zoom.
        Run("click Canvas/GameMenu/Levels");
        var rig = GameCamera.CameraRig.position;
        Run("drag Level/GameInput 640 360 300 300 10", "pinch Level/GameInput 640 360 200 300 5");
        Assert.True(rig == GameCamera.CameraRig.position);
        Assert.Equal(6f, GameCamera.CurrentZoom);
    }
}
