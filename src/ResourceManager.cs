using UnityEngine;

/// <summary>
/// What the scripts reach from code: the Toolbox values, and the UI prefabs whose references are set
/// in the scene.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    public DraggingView DragView;
    public EffectorCountView MirrorCountView;

    public static Toolbox Toolbox { get { return Toolbox.Instance; } }
    public static ResourceManager UI { get; private set; }

    void Awake()
    {
        UI = this;
    }
}
