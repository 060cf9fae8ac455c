using RayTrace.GUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A box of levels in the menu: passed/total, its lock, and a button that opens its levels, or the
/// cheat popup while it is locked.
/// </summary>
public class BoxView2 : MonoBehaviour
{
    public Button Button;
    public Text Text;
    public GameObject LockIcon;
    public CheatNextBoxPopup CheatNextBoxPopup;
    private LevelGroup _group;
    private bool _locked;

    public void PreInit(LevelGroup group)
    {
        _group = group;
        Button.onClick.AddListener(Open);
    }

    public void Init(StaticLevelData.SearchData searchData)
    {
        _locked = searchData.Locked(_group);
        LockIcon.SetActive(_locked);
        Text.text = searchData.PassedCount(_group) + "/" + _group.Levels.Count;
    }

    private void Open()
    {
        if (_locked) CheatNextBoxPopup.Init(_group);
        else GameCore.Instance.GuiManager.LevelsMenu.ShowLevels(_group);
    }
}
