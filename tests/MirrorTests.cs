/*
 * Checks placing effectors from the toolbar onto level 1-2's grid. The tests call the GestureDrag
 * handlers with a pointer raycast at a chosen world point, so placement depends only on that
 * point. TileAt looks tiles up by grid coordinates at y 0. An entry's Count text is how many of
 * that effector remain.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MirrorTests : GameTest
{
    static Tile TileAt(float x, float z) { return Level.Instance.Grid.Tiles[new Vector3(x, 0, z)]; }

    [Fact]
    public void DraggingAnEntryShowsThePreviewAndPlacesAMirror()
    {
        Start();
        LoadLevel(1, 2);
        int counted = 0, changed = 0;
        Find<EffectorCountView>("Canvas/Mirrors/Mirror").OnCountChanged.AddListener(() => counted++);
        Level.Instance.Grid.OnGridChanged.AddListener(() => changed++);
        var drag = Find<GestureDrag>("Canvas/Mirrors/Mirror");
        // The preview follows the raw point (1.2, 0.05, -0.9), while the mirror lands on tile
        // (1,-1).
        var e = new PointerEventData { pointerCurrentRaycast = new RaycastResult { worldPosition = new Vector3(1.2f, 0.05f, -0.9f) } };

        drag.OnBeginDrag(e);
        drag.OnDrag(e);
        Player.Frame();
        Assert.True(Object.FindObjectOfType<DraggingView>().transform.position == new Vector3(1.2f, 0.05f, -0.9f));
        drag.OnEndDrag(e);
        Player.Frame();

        Assert.Null(Object.FindObjectOfType<DraggingView>());
        // After the drop the preview is gone and the tile holds a mirror. The count falls from 2
        // to 1, with one count event and one grid event.
        Assert.Equal(Tile.StateEnum.Mirror, TileAt(1, -1).State);
        Assert.Equal(EffectorTypeEnum.Mirror, Level.Instance.GetComponentInChildren<Effector>().Type);
        Assert.Equal("1", Count("Mirror"));
        Assert.Equal(1, counted);
        Assert.Equal(1, changed);
    }

    [Fact]
    public void NothingIsPlacedOnAHoleATakenTileOffTheBoardOrAtZero()
    {
        Start();
        LoadLevel(1, 2);
        // The drops at (2,-1), which stays a hole, and at (9,9) place nothing, and the repeat at
        // (1,-1) is refused, so one mirror is left.
        DragEntry("Mirror", new Vector3(2, 0, -1));
        DragEntry("Mirror", new Vector3(9, 0, 9));
        DragEntry("Mirror", new Vector3(1, 0, -1));
        DragEntry("Mirror", new Vector3(1, 0, -1));
        Assert.Equal("1", Count("Mirror"));
        // (3,-1) takes the last mirror; the drop at (4,-1) comes with none left, so that tile
        // stays floor and only two effectors exist.
        DragEntry("Mirror", new Vector3(3, 0, -1));
        DragEntry("Mirror", new Vector3(4, 0, -1));
        Assert.Equal("0", Count("Mirror"));
        Assert.Equal(Tile.StateEnum.None, TileAt(2, -1).State);
        Assert.Equal(Tile.StateEnum.Floor, TileAt(4, -1).State);
        Assert.Equal(2, Level.Instance.GetComponentsInChildren<Effector>().Length);
    }

    [Fact]
    public void DraggingTheSecondEntrySelectsItAndTheGlowStaysOnlyOnTheTutorial()
    {
        Start();
        Assert.True(Find("Canvas/Mirrors/Mirror/GlowMirror"));
        LoadLevel(1, 2);
        // On level 1-2 the Mirror entry starts selected, and the glow seen in the first level is
        // gone.
        Assert.True(Find<Toggle>("Canvas/Mirrors/Mirror").isOn);
        Assert.Null(Find("Canvas/Mirrors/Mirror/GlowMirror"));
        DragEntry("Deintersector", new Vector3(3, 0, -2));
        Assert.True(Find<Toggle>("Canvas/Mirrors/Deintersector").isOn);
        Assert.False(Find<Toggle>("Canvas/Mirrors/Mirror").isOn);
        Assert.Equal(EffectorTypeEnum.Deintersector, Level.Instance.GetComponentInChildren<Effector>().Type);
        Assert.Equal("0", Count("Deintersector"));
    }

    [Fact]
    public void AMirrorLeavingItsOutStateGoesBackToThePool()
    {
        Start();
        LoadLevel(1, 2);
        DragEntry("Mirror", new Vector3(1, 0, -1));
        var animator = Level.Instance.GetComponentInChildren<Effector>().GetComponentInChildren<Animator>();
        // Playing OUT and then IN means the animator leaves OUT on the next frame. The mirror is
        // then returned: the effector is gone, the tile is floor again, and the count is back to
        // 2.
        animator.Play("OUT");
        animator.Play("IN");
        Player.Frame();
        Assert.Null(Level.Instance.GetComponentInChildren<Effector>());
        Assert.Equal(Tile.StateEnum.Floor, TileAt(1, -1).State);
        Assert.Equal("2", Count("Mirror"));
    }
}
