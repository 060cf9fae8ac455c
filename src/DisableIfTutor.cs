/*
 * After each level load, shows the listed objects only when a level instance exists and is not a
 * tutorial, and hides them otherwise.
 */
using UnityEngine;

public class DisableIfTutor : MonoBehaviour
{
    public GameObject[] GameObjects = new GameObject[0];

    public void Awake()
    {
        GameCore.Instance.LevelLoader.OnLevelLoaded.AddListener(OnLevelLoaded);
    }

    public void OnLevelLoaded()
    {
        // A missing Level instance counts as inactive.
        var active = Level.Instance && !Level.Instance.IsTutorial;
        foreach (var go in GameObjects)
        {
            go.SetActive(active);
        }
    }
}
