using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The rewarded video ad; OnFinished fires when one has been watched.
/// </summary>
public class AdManager : MonoBehaviour
{
    public UnityEvent OnFinished = new UnityEvent();

    /// <summary>
    /// Sent by the Java ad SDK when the video has been watched to the end.
    /// </summary>
    public void OnRewardVideoFinished()
    {
        OnFinished.Invoke();
    }
}
