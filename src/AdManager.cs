using UnityEngine.Events;

/// <summary>
/// The rewarded video ad; OnFinished fires when one has been watched.
/// </summary>
public class AdManager
{
    public UnityEvent OnFinished = new UnityEvent();
}
