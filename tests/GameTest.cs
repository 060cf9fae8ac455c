using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and empty PlayerPrefs; what the game prints is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Player.Reset();
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Player.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>The host's scene, run until the level has loaded and come in.</summary>
    protected void Start()
    {
        Host.BuildScene();
        Run("frames 20");
    }

    protected void Restart()
    {
        Player.Reset();
        Start();
    }

    protected string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Host.Run(line, output);
        return output.ToString();
    }

    protected static GameObject Find(string path) { return GameObject.Find(path); }
    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected void LoadLevel(int box, int slot)
    {
        Run("send Canvas SetMenuState 1", "click Canvas/LevelsMenu/Boxes/Box" + box, "click Canvas/LevelsMenu/Levels/Slot" + slot, "frames 20");
    }

    /// <summary>A toolbar drag as the event system sends it, ending over the given ground point.</summary>
    protected static void DragEntry(string entry, Vector3 ground)
    {
        var drag = Find<GestureDrag>("Canvas/Mirrors/" + entry);
        var e = new PointerEventData { pointerCurrentRaycast = new RaycastResult { worldPosition = ground } };
        drag.OnBeginDrag(e);
        drag.OnDrag(e);
        Player.Frame();
        drag.OnEndDrag(e);
        Player.Frame();
    }

    /// <summary>The ground point under a screen point.</summary>
    protected static Vector3 Ground(float x, float y)
    {
        float enter;
        var ray = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
        new Plane(Vector3.up, Vector3.zero).Raycast(ray, out enter);
        return ray.GetPoint(enter);
    }

    protected static string Count(string entry) { return Find("Canvas/Mirrors/" + entry).GetComponentInChildren<UnityEngine.UI.Text>().text; }
}
