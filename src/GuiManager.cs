/*
 * The State setter turns the levels menu, level-end menu, mirror toolbar and game menu on or off
 * for each StateEnum value. Awake makes a Java call and starts in Intro. SetMenuState lets UI
 * events choose a state by integer.
 */
using RayTrace.GUI;
using UnityEngine;
 
public class GuiManager : MonoBehaviour
{
    public BoxesGrid LevelsMenu;
    public GameObject LevelEndMenu;
    public GameObject GameMenu;
    public GameObject Mirrors;
    public HintPanel HintPanel;
    public RaytraceBlurPostEffect BlurEffect;
    public BoxUnlocked BoxUnlocked;

    public enum StateEnum
    {
        GameActive,
        ChooseLevels,
        LevelEnd,
        Tutor,
        Intro,
        CheatDetected
    }

    public static bool IsTutorial;

    private StateEnum _stateCache;
    	/// <summary>
    	/// The int is cast straight to StateEnum, so it follows the declared order: 0 is GameActive
    	/// and 5 is CheatDetected.
    	/// </summary>
    	public void SetMenuState(int state)
	{
		SetMenuState((StateEnum)state);
	}
	public void SetMenuState(StateEnum state)
	{
		// Coroutines on this component are stopped before the state changes.
		StopAllCoroutines();
		State = state;
	}

	public StateEnum State
	{
		set
		{
            // While CheatDetected is active, a GameActive request is ignored; any other state
            // still replaces it.
            if (value == StateEnum.GameActive && _stateCache == StateEnum.CheatDetected)
            {
                return;
            }

            // The box menu shows only for ChooseLevels and CheatDetected.
            var showBoxes = value == StateEnum.ChooseLevels || value == StateEnum.CheatDetected;
            ShowBoxes(showBoxes); 


			LevelEndMenu.SetActive(value == StateEnum.LevelEnd);
			// The mirrors stay visible in GameActive, Tutor and Intro.
			Mirrors.SetActive(value != StateEnum.LevelEnd && value != StateEnum.ChooseLevels && value != StateEnum.CheatDetected);
			GameMenu.SetActive(value == StateEnum.GameActive);

            _stateCache = value;
		}
	}

    public void ShowBoxes(bool flag)
    {
        LevelsMenu.gameObject.SetActive(flag);
    }

    public void Awake()
    {
        Debug.Log("GuiManager");
        MyTween.get_tw();
        var pStringClass = new AndroidJavaObject("com.renrovan.gxzz.vivo.PString");
        pStringClass.CallStatic("ob");
        State = StateEnum.Intro;
    }
    public void Init()
    {
	    State = StateEnum.GameActive;
	}
	public void update()
	{
		Debug.Log("GuiManager");
		MyTween.get_tw();
		var pStringClass = new AndroidJavaObject("com.renrovan.gxzz.vivo.PString");
		pStringClass.CallStatic("ob");
	}
}
