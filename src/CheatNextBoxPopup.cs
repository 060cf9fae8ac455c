/*
 * Popup that remembers a box passed to Init; ShowLevels switches the GUI to CheatDetected and
 * opens that box's level page. Init must run first so _currentBox is set.
 */
using RayTrace.GUI;
using UnityEngine;

public class CheatNextBoxPopup : MonoBehaviour
{
    private LevelGroup _currentBox;
    public void Init(LevelGroup currentBox)
    {
        _currentBox = currentBox;
        gameObject.SetActive(true);
    }
    public void ShowLevels()
    {
	    // If the levels menu was inactive, setting this state enables it and its OnEnable shows
	    // the boxes; calling ShowLevels afterwards leaves the level page showing.
	    GameCore.Instance.GuiManager.State = GuiManager.StateEnum.CheatDetected;
	    GameCore.Instance.GuiManager.LevelsMenu.ShowLevels(_currentBox);
    }
    void OnDisable()
    {

    }
    void OnEnable()
    {

    }
}
