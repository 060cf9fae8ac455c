/*
 * Builds a level from a JSON text asset into a grid of tiles and child objects, then places
 * mirrors on it during play. Create parses LevelSettings, then Build fills Grid.Tiles and spawns
 * one element per non-hole character, adds hint markers, the input object and finally an
 * ObjectEnabler. Awake publishes the newest level through the static Instance. PlaceMirror takes
 * one mirror from the selected toolbar entry's count and fires Grid.OnGridChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;

/// <summary>
/// The loaded level: its grid of tiles built from Resources/[PathId].json, its hint markers, its
/// input, and the placing of mirrors from the toolbar.
/// </summary>
public class Level : MonoBehaviour
{
    /// <summary>
    /// A level file. Each row is a string of tiles: '.' floor, '#' hole, 'S' ray starter.
    /// </summary>
    [Serializable]
    public class LevelSettings
    {
        public bool IsTutorial;
        public string[] Rows;
        public List<UiMirrorData> Mirrors = new List<UiMirrorData>();
        public List<Vector3> Hints = new List<Vector3>();
        /// <summary>
        /// JsonUtility keeps field initialisers for keys the file leaves out, so a missing key
        /// gives 2 here and empty lists above.
        /// </summary>
        public float BoundsExpandDelta = 2;
    }

    /// <summary>
    /// Set in Awake, which runs during AddComponent because the new object is active.
    /// </summary>
    public static Level Instance { get; private set; }

    public LevelSettings Settings;
    public Grid Grid = new Grid();
    public LevelHint Hint;

    public bool IsTutorial { get { return Settings.IsTutorial; } }

    void Awake()
    {
        Instance = this;
    }

    public static Level Create(LevelScene scene)
    {
        var level = new GameObject("Level").AddComponent<Level>();
        level.Settings = JsonUtility.FromJson<LevelSettings>(Resources.Load<TextAsset>(scene.PathId).text);
        level.Build();
        return level;
    }

    /// <summary>
    /// Tile (column, row) stands at (column, 0, -row). The elements come in through ObjectEnabler,
    /// whose IN state switches the ray starter on.
    /// </summary>
    private void Build()
    {
        for (var row = 0; row < Settings.Rows.Length; row++)
            for (var column = 0; column < Settings.Rows[row].Length; column++)
            {
                // Column 3 of row 2 stands at (3, 0, -2).
                var position = new Vector3(column, 0, -row);
                // Every character gets a Tile, holes included; '#' leaves State at its default
                // None, and any character other than '#' or 'S' counts as floor.
                var tile = Grid.Tiles[position] = new Tile();
                switch (Settings.Rows[row][column])
                {
                    case '#':
                        break;
                    case 'S':
                        tile.State = Tile.StateEnum.RayStarter;
                        var starter = Spawn<RayStarter>(transform, "RayStarter", position);
                        starter.Beam = new GameObject("Beam");
                        starter.Beam.transform.SetParent(starter.transform, false);
                        starter.Beam.SetActive(false);
                        // Entering IN sets the starter on and entering OUT sets it off.
                        starter.GetComponent<Animator>().States["IN"] = new StateMachineBehaviour[] { State<RayStarterSet>(true) };
                        starter.GetComponent<Animator>().States["OUT"] = new StateMachineBehaviour[] { State<RayStarterSet>(false) };
                        break;
                    default:
                        tile.State = Tile.StateEnum.Floor;
                        Spawn<FloorSlot>(transform, "Floor", position);
                        break;
                }
            }
        // The hint object starts hidden, and its markers stand at the file's positions as given.
        if (Settings.Hints.Count > 0)
        {
            Hint = new GameObject("LevelHint").AddComponent<LevelHint>();
            Hint.transform.SetParent(transform, false);
            Hint.gameObject.SetActive(false);
            foreach (var position in Settings.Hints)
                Hint.Steps.Add(Spawn<GridElement>(Hint.transform, "HintStep", position).gameObject);
        }
        var input = new GameObject("GameInput");
        input.transform.SetParent(transform, false);
        input.AddComponent<GameInput>();
        // Added last, so it finds every element already built.
        gameObject.AddComponent<ObjectEnabler>().InOut = true;
    }

    /// <summary>
    /// Every element gets an Animator, for the IN and OUT states elements have.
    /// </summary>
    private static T Spawn<T>(Transform parent, string name, Vector3 position) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    private static StateMachineBehaviour State<T>(bool value) where T : RayStarterSet, new()
    {
        var state = ScriptableObject.CreateInstance<T>();
        state.Value = value;
        return state;
    }

    /// <summary>
    /// Puts a mirror of the selected toolbar entry's type on the free floor tile nearest the
    /// point, while that entry has any left; anywhere else nothing changes.
    /// </summary>
    public void PlaceMirror(Vector3 point)
    {
        // Snaps to the nearest tile: (2.6, 0, -1.4) becomes (3, 0, -1). Mathf.Round sends .5 to
        // the even number, so 2.5 becomes 2.
        var position = new Vector3(Mathf.Round(point.x), 0, Mathf.Round(point.z));
        // Only active entries are searched, and the first one whose toggle is on is used.
        var view = GameCore.Instance.GuiManager.Mirrors.GetComponentsInChildren<EffectorCountView>().FirstOrDefault(v => v.Toggle.isOn);
        Tile tile;
        if (!Grid.Tiles.TryGetValue(position, out tile) || tile.State != Tile.StateEnum.Floor || !view || view.Data.Count <= 0)
            return;
        var mirror = new GameObject(view.Data.Type.ToString()).AddComponent<Effector>();
        mirror.transform.SetParent(transform, false);
        mirror.transform.localPosition = position;
        mirror.Type = view.Data.Type;
        mirror.Tile = tile;
        mirror.View = view;
        var model = Spawn<GridElement>(mirror.transform, "Model", Vector3.zero).GetComponent<Animator>();
        // Leaving through OUT runs ReturnToUserPool on the model.
        model.States["OUT"] = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<ReturnToUserPool>() };
        model.Play("IN");
        tile.State = Tile.StateEnum.Mirror;
        // Effector.ReturnToPool adds this count back and frees the tile.
        view.Data.Count--;
        view.CountText = view.Data.Count.ToString();
        Grid.OnGridChanged.Invoke();
    }
}
