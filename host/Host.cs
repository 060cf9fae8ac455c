// The host: does Unity's part for the game's scripts and no more. It builds the scene and the two
// UI prefabs as their assets hold them, runs the frame loop, reads commands from standard input
// and prints the screen as text.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Reads commands until end of input, where ReadLine returns null, and answers each on standard
    /// output.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Must come first, since every command finds, clicks or dumps objects this builds.
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line, Console.Out);
    }

    /// <summary>
    /// worldPositionStays is false, so the node keeps its local transform under the parent; a null
    /// parent makes a root. Passing active false lets a root be filled before its scripts wake.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds a Button on a new child node whose onClick calls method by name on target, with at most
    /// one argument; the button is returned so further listeners can follow.
    /// </summary>
    static Button Button(string name, Transform parent, Object target, string method, object argument = null)
    {
        var button = Node(name, parent).AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    /// <summary>
    /// Reaches fields the scripts don't expose; the name must match a non-public instance field
    /// found on target's runtime type.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The scene and its prefabs. Roots that hold scripts are filled while inactive and then
    /// activated, as a loaded scene wakes up with its fields set.
    /// </summary>
    public static void BuildScene()
    {
        // The tag makes this Camera.main, which Pointer uses to turn screen positions into rays.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.localPosition = new Vector3(2, 8, -9);
        camera.transform.localRotation = Quaternion.Euler(50, 0, 0);
        var cameraStuff = camera.AddComponent<CameraStuff>();
        cameraStuff.GameCamera = camera.AddComponent<Camera>();
        cameraStuff.Raycaster = camera.AddComponent<PhysicsRaycaster>();
        cameraStuff.LightProjector = Node("LightProjector", camera.transform).AddComponent<Camera>();
        cameraStuff.ShadowProjector = Node("ShadowProjector", camera.transform).AddComponent<Camera>();

        // Assets stays inactive, so the templates under it never wake and Dump never prints them.
        var assets = Node("Assets", null, false).transform;
        var dragView = Node("DragView", assets).AddComponent<DraggingView>();
        var entry = Node("MirrorCountView", assets).AddComponent<EffectorCountView>();
        // One sprite per name of EffectorTypeEnum, in declaration order; the glow nodes below come
        // from the same array, so each type gets a node named "Glow" plus the type name.
        entry.EffectorTypeSprites = Enum.GetNames(typeof(EffectorTypeEnum)).Select(n => new Sprite { name = n }).ToArray();
        entry.Image = entry.gameObject.AddComponent<Image>();
        entry.Toggle = entry.gameObject.AddComponent<Toggle>();
        SetField(entry, "_text", Node("Count", entry.transform).AddComponent<Text>());
        SetField(entry, "GlowEffects", entry.EffectorTypeSprites.Select(s => Node("Glow" + s.name, entry.transform)).ToArray());

        // Activated only after ResourceManager has its templates. GameCore.Start looks up
        // GuiManager with FindObjectOfType, so the canvas built below must be active by the time
        // Start runs.
        var core = Node("GameCore", null, false);
        core.AddComponent<GameCore>();
        var resources = core.AddComponent<ResourceManager>();
        resources.DragView = dragView;
        resources.MirrorCountView = entry;
        core.SetActive(true);

        var canvas = Node("Canvas", null, false);
        var gui = canvas.AddComponent<GuiManager>();
        var disableIfTutor = canvas.AddComponent<DisableIfTutor>();

        // Show first calls ShowLevels and then hides the popup, in the order the listeners are
        // added.
        var cheatPopup = Node("CheatNextBoxPopup", canvas.transform, false).AddComponent<CheatNextBoxPopup>();
        Button("Show", cheatPopup.transform, cheatPopup, "ShowLevels").onClick.AddPersistentListener(cheatPopup.gameObject, "SetActive", false);

        gui.LevelsMenu = Node("LevelsMenu", canvas.transform, false).AddComponent<BoxesGrid>();
        gui.LevelsMenu.BoxRoot = Node("Boxes", gui.LevelsMenu.transform);
        gui.LevelsMenu.LevelRoot = Node("Levels", gui.LevelsMenu.transform);
        // Three boxes; each opens the cheat popup while it is locked.
        for (var i = 1; i <= 3; i++)
        {
            var box = Node("Box" + i, gui.LevelsMenu.BoxRoot.transform).AddComponent<BoxView2>();
            box.Button = box.gameObject.AddComponent<Button>();
            box.Text = box.gameObject.AddComponent<Text>();
            box.LockIcon = Node("Lock", box.transform);
            box.CheatNextBoxPopup = cheatPopup;
        }
        // Four level slots; a click calls Load on the slot, and its CurrentLevel and LevelComplete
        // events drive SetActive on the "Current" and "Passed" child nodes.
        for (var i = 1; i <= 4; i++)
        {
            var slot = Node("Slot" + i, gui.LevelsMenu.LevelRoot.transform).AddComponent<LevelSlotView>();
            slot.gameObject.AddComponent<Button>().onClick.AddPersistentListener(slot, "Load");
            slot.Texts = new[] { slot.gameObject.AddComponent<Text>() };
            slot.CurrentLevel.AddPersistentListener(Node("Current", slot.transform), "SetActive");
            slot.LevelComplete.AddPersistentListener(Node("Passed", slot.transform), "SetActive");
        }

        gui.GameMenu = Node("GameMenu", canvas.transform);
        gui.GameMenu.AddComponent<EnableCameraDrag>();
        var rateUs = gui.GameMenu.AddComponent<RateUs>();
        // SetMenuState with 1 is the value both "Levels" buttons pass.
        Button("Levels", gui.GameMenu.transform, gui, "SetMenuState", 1);
        var rate = Node("Rate", gui.GameMenu.transform).transform;
        // Each button is named after the RateUs method it calls.
        foreach (var handler in new[] { "RedirectRate", "RateLater", "DontAskToRate", "TrySaveToCloud", "LoadStateFromCloud", "ShowSaveUI", "Logout", "ClearLocalState" })
            Button(handler, rate, rateUs, handler);
        Button("PassLevel", gui.GameMenu.transform, rateUs, "PassLevel");
        gui.HintPanel = Node("HintPanel", gui.GameMenu.transform).AddComponent<HintPanel>();
        var timer = Node("HintTimer", gui.GameMenu.transform).AddComponent<HintTimer>();
        // Hint and HintNext call OnUsed on the panel first and then UseHint on the timer, because
        // the loop below adds the timer's listener after.
        gui.HintPanel.Hint = Button("Hint", gui.HintPanel.transform, gui.HintPanel, "OnUsed");
        gui.HintPanel.HintNext = Button("HintNext", gui.HintPanel.transform, gui.HintPanel, "OnUsed");
        foreach (var hint in new[] { gui.HintPanel.Hint, gui.HintPanel.HintNext })
            hint.onClick.AddPersistentListener(timer, "UseHint");
        timer.HintBtn0 = gui.HintPanel.Hint;
        timer.HintBtn1 = gui.HintPanel.HintNext;
        timer.ShowAdBtn = Button("ShowAd", timer.transform, timer, "WatchAd");
        timer.CountdownTimer = Node("Countdown", timer.transform).AddComponent<Image>();
        timer.Root = Node("Lock", timer.transform);
        timer.TimerRoot = Node("Timer", timer.transform);
        timer._timerText = Node("Text", timer.TimerRoot.transform).AddComponent<Text>();
        // The hint timer and the rate buttons are the objects DisableIfTutor gets.
        disableIfTutor.GameObjects = new[] { timer.gameObject, rate.gameObject };

        gui.Mirrors = Node("Mirrors", canvas.transform);
        gui.Mirrors.AddComponent<ToggleGroup>();
        gui.LevelEndMenu = Node("LevelEndMenu", canvas.transform);
        Button("Levels", gui.LevelEndMenu.transform, gui, "SetMenuState", 1);
        gui.BlurEffect = Node("Blur", canvas.transform).AddComponent<RaytraceBlurPostEffect>();
        gui.BlurEffect.gameObject.AddComponent<Animator>();
        gui.BoxUnlocked = Node("BoxUnlocked", canvas.transform, false).AddComponent<BoxUnlocked>();
        Button("Close", gui.BoxUnlocked.transform, gui.BoxUnlocked.gameObject, "SetActive", false);
        // Activated last, once GuiManager and all its views have their fields set.
        canvas.SetActive(true);
    }

    /// <summary>
    /// One command; a click, drag, pinch or send is handled as the input of a frame, which then
    /// runs.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        // Repeated spaces are ignored; a blank line does nothing and prints nothing.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Missing arguments, bad numbers and unknown objects print an "error:" line and leave the
        // game running; any other exception leaves Run.
        try
        {
            switch (a[0])
            {
                case "frames":
                    Frames(int.Parse(a[1]));
                    break;
                case "wait":
                    // Seconds become frames, rounded up: with captureDeltaTime 0.02, "wait 0.05"
                    // gives ceil(2.5), which is 3 frames.
                    Frames((int)Math.Ceiling(float.Parse(a[1]) / Time.captureDeltaTime));
                    break;
                case "click":
                    Click(Find(a[1]));
                    break;
                case "drag":
                    // drag name x0 y0 x1 y1 [frames]; the frame count defaults to 10.
                    Drag(Find(a[1]), Number(a, 2), Number(a, 3), Number(a, 4), Number(a, 5), a.Length > 6 ? int.Parse(a[6]) : 10);
                    break;
                case "pinch":
                    // pinch name centerX centerY startDistance endDistance [frames].
                    Pinch(Find(a[1]), new Vector2(Number(a, 2), Number(a, 3)), Number(a, 4), Number(a, 5), a.Length > 6 ? int.Parse(a[6]) : 10);
                    break;
                case "send":
                    // Passes one string argument or none, then runs one frame.
                    Find(a[1]).SendMessage(a[2], a.Length > 3 ? a[3] : null);
                    Player.Frame();
                    break;
                case "dump":
                    Dump(output);
                    break;
                default:
                    output.WriteLine("error: unknown command " + a[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine("error: " + e.Message);
        }
    }

    static float Number(string[] a, int index) { return float.Parse(a[index]); }

    static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Player.Frame();
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so inactive ones are reported as missing.
    /// </summary>
    static GameObject Find(string path)
    {
        var go = GameObject.Find(path);
        if (!go) throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>
    /// A button wins over a toggle on the same object. A toggle is only ever switched on; clicking
    /// one that is already on changes nothing. One frame follows.
    /// </summary>
    static void Click(GameObject go)
    {
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button && button.interactable) button.onClick.Invoke();
        else if (toggle && toggle.interactable) toggle.isOn = true;
        else throw new ArgumentException("nothing to click at " + go.name);
        Player.Frame();
    }

    /// <summary>
    /// worldPosition is set only when a physics ray from the main camera hits something; otherwise
    /// it keeps its default.
    /// </summary>
    static PointerEventData Pointer(Vector2 position)
    {
        RaycastHit hit;
        var e = new PointerEventData { position = position };
        if (Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit)) e.pointerCurrentRaycast.worldPosition = hit.point;
        return e;
    }

    /// <summary>
    /// Begin and the first drag on the first frame, a drag on each further frame, the end on the
    /// frame the pointer is released.
    /// </summary>
    static void Gesture(GameObject target, int frames, Func<float, Vector2> press, Action release)
    {
        // press is sampled at t = 0, 1/frames, up to 1, one frame each: with frames 10 that is 11
        // pressed frames plus the release frame.
        for (var i = 0; i <= frames; i++)
        {
            var e = Pointer(press((float)i / frames));
            if (i == 0)
                foreach (var h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
            foreach (var h in target.GetComponents<IDragHandler>()) h.OnDrag(e);
            Player.Frame();
        }
        // The end event is built before release, at the mouse's last position; a pinch never moves
        // the mouse.
        var end = Pointer(Input.mousePosition);
        release();
        foreach (var h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(end);
        Player.Frame();
    }

    static void Drag(GameObject target, float x0, float y0, float x1, float y1, int frames)
    {
        Gesture(target, frames, t =>
        {
            // Linear from (x0, y0) to (x1, y1), with the button held down.
            var p = new Vector2(x0 + (x1 - x0) * t, y0 + (y1 - y0) * t);
            Input.SetMouse(p, true);
            return p;
        }, () => Input.SetMouse(Input.mousePosition, false));
    }

    static void Pinch(GameObject target, Vector2 center, float d0, float d1, int frames)
    {
        Gesture(target, frames, t =>
        {
            // The two touches sit on a horizontal line around center: d0 100 and d1 200 at t 0.5
            // give half 75, so the fingers are at center ±75 in x.
            var half = new Vector2((d0 + (d1 - d0) * t) / 2, 0);
            Input.touches = new[] { new Touch { fingerId = 0, position = center - half }, new Touch { fingerId = 1, position = center + half } };
            return center;
        }, () => Input.touches = new Touch[0]);
    }

    static void Dump(TextWriter output)
    {
        output.WriteLine("frame " + Time.frameCount);
        // The level is left out of the tree and summarised below instead.
        foreach (var root in Player.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy && g.name != "Level"))
            DumpTree(root.transform, "", output);
        var level = Level.Instance;
        if (level)
        {
            output.WriteLine("level " + GameCore.Instance.LevelLoader.CurrentLevel.SerializedName + (level.IsTutorial ? " (tutorial)" : ""));
            // A placed mirror prints as the first letter of its type name, keyed by its local
            // position under the level. Two mirrors at one position would make ToDictionary throw
            // an ArgumentException, which Run prints as an error.
            var mirrors = level.GetComponentsInChildren<Effector>().ToDictionary(m => m.transform.localPosition, m => m.Type.ToString()[0]);
            var beam = level.GetComponentsInChildren<RayStarter>().Any(s => s.Beam.activeSelf);
            // Row r stands at z = -r, so descending z prints row 0 first. A tile with no mirror
            // prints by state modulo 3: None '#', Floor '.', RayStarter 'S', and a Mirror-state
            // tile without an Effector '#'.
            foreach (var row in level.Grid.Tiles.GroupBy(t => t.Key.z).OrderByDescending(g => g.Key))
                output.WriteLine("  " + string.Join(" ", row.OrderBy(t => t.Key.x).Select(t =>
                    mirrors.ContainsKey(t.Key) ? mirrors[t.Key] : "#.S"[(int)t.Value.State % 3])));
            output.WriteLine("  ray " + (beam ? "on" : "off"));
            if (level.Hint)
                output.WriteLine("  hint steps " + string.Join(" ", level.Hint.Steps.Select(s => s.activeInHierarchy ? "shown" : "hidden")));
        }
        var gameCamera = Object.FindObjectOfType<GameCamera>();
        if (gameCamera && gameCamera.CameraRig)
            output.WriteLine("camera rig " + gameCamera.CameraRig.position + " zoom " + gameCamera.CurrentZoom.ToString("F2"));
        foreach (var label in GUI.Labels)
            output.WriteLine("label " + label.Key + " " + label.Value);
    }

    static void DumpTree(Transform t, string indent, TextWriter output)
    {
        // Inactive objects are skipped with their whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        var line = new StringBuilder(indent + t.name);
        foreach (var c in t.GetComponents<Behaviour>())
        {
            if (c is Text text) line.Append(" \"" + text.text + "\"");
            if (c is Button button) line.Append(button.interactable ? " [button]" : " [button locked]");
            if (c is Toggle toggle) line.Append(toggle.isOn ? " [on]" : " [off]");
            // The fill is printed, to two decimals, only while it is below 1.
            if (c is Image image) line.Append(" [image " + (image.sprite ? image.sprite.name : "") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("F2") : "") + "]");
        }
        output.WriteLine(line);
        for (var i = 0; i < t.childCount; i++)
            DumpTree(t.GetChild(i), indent + "  ", output);
    }
}
