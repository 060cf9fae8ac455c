using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start of the game, one in the scene: creates its parts in Awake, joins them and loads the
/// last played level, else the first, in Start.
/// </summary>
public class GameCore : MonoBehaviour
{
    public static GameCore Instance { get; private set; }
    public static PlayerPrefsHelper PlayerPrefsHelper = new PlayerPrefsHelper();

    public LevelLoader LevelLoader;
    public PlayerState PlayerState;
    public SocialManager SocialManager;
    public AdManager AdManager;
    public GuiManager GuiManager;
    public UnityEvent OnLevelPassed = new UnityEvent();
    public UnityEvent OnNewHintUsed = new UnityEvent();

    public Level CurrentLevel { get { return Level.Instance; } }

    void Awake()
    {
        Instance = this;
        LevelLoader = gameObject.AddComponent<LevelLoader>();
        PlayerState = PlayerState.Load();
        SocialManager = new SocialManager();
        AdManager = gameObject.AddComponent<AdManager>();
    }

    void Start()
    {
        GuiManager = FindObjectOfType<GuiManager>();
        LevelLoader.OnLevelLoaded.AddListener(OnLevelLoaded);
        OnLevelPassed.AddListener(() => GuiManager.State = GuiManager.StateEnum.LevelEnd);
        foreach (var box in StaticLevelData.Instance.LevelGroups)
            box.OnOpen.AddListener(() => GuiManager.BoxUnlocked.gameObject.SetActive(true));
        var levels = StaticLevelData.Instance.LevelGroups.SelectMany(g => g.Levels).ToList();
        LevelLoader.Load(levels.FirstOrDefault(l => l.PathId == PlayerPrefsHelper.LastLevelId) ?? levels.First());
    }

    /// <summary>
    /// The order matters: the GUI state first, since it enables camera dragging that the input's
    /// borders need; then the hint panel and the mirror toolbar, whose first entry is selected.
    /// </summary>
    void OnLevelLoaded()
    {
        GuiManager.Init();
        CurrentLevel.GetComponentInChildren<GameInput>().Init();
        GuiManager.HintPanel.Init(CurrentLevel.Hint);
        foreach (var view in GuiManager.Mirrors.GetComponentsInChildren<EffectorCountView>(true))
            DestroyImmediate(view.gameObject);
        var group = GuiManager.Mirrors.GetComponent<ToggleGroup>();
        foreach (var data in CurrentLevel.Settings.Mirrors)
        {
            var view = GuiManager.Mirrors.transform.InstantiateAsChild(ResourceManager.UI.MirrorCountView);
            view.name = data.Type.ToString();
            view.Init(data, group, CurrentLevel.IsTutorial).InitDrag();
        }
    }
}
