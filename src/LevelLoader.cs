using System.Collections;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads a level as Unity loads a scene: started at once, done on the next frame.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public UnityEvent OnLevelLoadStarted = new UnityEvent();
    public UnityEvent OnLevelLoaded = new UnityEvent();

    /// <summary>
    /// The loaded level's entry of StaticLevelData itself, so it can be compared by reference.
    /// </summary>
    public LevelScene CurrentLevel { get; private set; }

    public void Load(LevelScene scene)
    {
        OnLevelLoadStarted.Invoke();
        StartCoroutine(LoadNextFrame(scene));
    }

    private IEnumerator LoadNextFrame(LevelScene scene)
    {
        yield return null;
        if (Level.Instance) Destroy(Level.Instance.gameObject);
        CurrentLevel = scene;
        GameCore.PlayerPrefsHelper.LastLevelId = scene.PathId;
        Level.Create(scene);
        OnLevelLoaded.Invoke();
    }
}
