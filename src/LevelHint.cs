using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The markers of a level's hint steps, shown one more at a time.
/// </summary>
public class LevelHint : MonoBehaviour
{
    public List<GameObject> Steps = new List<GameObject>();
    public IEnumerator<GameObject> _enumerator;
    private int _shown;

    public void Init()
    {
        _enumerator = Steps.GetEnumerator();
        foreach (var step in Steps) step.SetActive(false);
    }

    /// <summary>
    /// All hidden, then the first shown; true while a further step follows.
    /// </summary>
    public bool ResetState()
    {
        foreach (var step in Steps) step.SetActive(false);
        _enumerator.Reset();
        _shown = 0;
        return EnableNext();
    }

    /// <summary>
    /// The next step shown; true while a further step follows.
    /// </summary>
    public bool EnableNext()
    {
        if (_enumerator.MoveNext())
        {
            _enumerator.Current.SetActive(true);
            _shown++;
        }
        return _shown < Steps.Count;
    }

    public bool EnableAnimated
    {
        set
        {
            foreach (var step in Steps) step.GetComponent<Animator>().enabled = value;
        }
    }
}
