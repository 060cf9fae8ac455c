/*
 * Drives the hint and next-hint buttons for a bound LevelHint. Init binds the hint and resets the
 * buttons. Each Hint press restarts the hint and each HintNext press advances it; the returned
 * flag picks which button shows and whether the overlay animates. Close runs when a level is
 * passed.
 */
using System.Collections;
using System.Collections.Generic;
using RayTrace;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class HintPanel : MonoBehaviour
{
    public Button Hint;
    public Button HintNext;
    private IEnumerator _enumerator;
    private LevelHint _levelHint;
    private bool _last;
    private Animator _animator;

    void Awake()
    {
        GameCore.Instance.OnLevelPassed.AddListener(Close);
    }

    /// <summary>
    /// True shows the next button and hides the hint button; false does the opposite.
    /// </summary>
    private bool Next
    {
        set
        {
            HintNext.gameObject.SetActive(value);
            Hint.gameObject.SetActive(!value);
        }
    }

    private bool OverlayEnabled
    {
        set
        {
            // Ignored when no hint is bound.
            if (!_levelHint) return;
            _levelHint.EnableAnimated = value;
        }
    }

    /// <summary>
    /// Analytics and OnNewHintUsed fire only for the first hint used on a level; further uses on
    /// the same level do nothing.
    /// </summary>
    public void OnUsed()
    {
        if (GameCore.PlayerPrefsHelper.LastLevelId != GameCore.PlayerPrefsHelper.LastHintLevel)
        {
            GameCore.PlayerPrefsHelper.LastHintLevel = GameCore.PlayerPrefsHelper.LastLevelId;
            GameCore.Instance.OnNewHintUsed.Invoke();
            Analytics.CustomEvent(AnalyticsHelper.HintUsed,
                new Dictionary<string, object> { { "Level", GameCore.Instance.LevelLoader.CurrentLevel.SerializedName } });
        }
    }

    public void Close()
    {
        ResetButtons();
    }

    public void Init(LevelHint levelHint)
    {
        _levelHint = levelHint;
        // Uses Unity's object-to-bool check, so a missing hint hides the panel and stops here.
        gameObject.SetActive(levelHint);
        if (!levelHint) return;
        levelHint.Init();
        ResetButtons();
    }

    public void ResetButtons()
    {
        // Tutorial levels leave the buttons as they are.
        if (GameCore.Instance.CurrentLevel.IsTutorial) return;
        if (!_levelHint) return;
        Next = false;
        OverlayEnabled = false;
        // Listeners are cleared before new ones are added, so repeated resets do not stack
        // handlers.
        Hint.onClick.RemoveAllListeners();
        HintNext.onClick.RemoveAllListeners();
        _levelHint._enumerator.Reset();
        Debug.Log(Hint + "Hint" + HintNext);
        Hint.onClick.AddListener(() =>
        {
            // The hint object is activated before ResetState runs on it.
            _levelHint.gameObject.SetActive(true);
            var next = _levelHint.ResetState();
            Next = next;
            OverlayEnabled = next;
        });
        HintNext.onClick.AddListener(() =>
        {
            var next = _levelHint.EnableNext();
            Next = next;
            OverlayEnabled = next;
        });
    }
}
