// The player's side of the engine: typed commands become pointer presses, moves and keys, and what a player
// would see on the screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives Host through fixed 30-per-second frames. Program calls Start once and then Do for each
/// typed line.
/// </summary>
public static class Player
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// An unknown scene name returns false before anything is loaded, which lets Program print the
    /// list of games. A known scene then runs for half a second so it is settled before the first
    /// command.
    /// </summary>
    public static bool Start(string scene)
    {
        Host.Reset();
        Store.AdNetwork.Start();
        SceneRegistry.RegisterAll();
        if (!SceneRegistry.Names().Contains(scene)) return false;
        Host.LoadScene(scene);
        Run(0.5f);
        return true;
    }

    public static void Run(float seconds)
    {
        // Steps by FrameTime while t stays below seconds - 0.001. The margin keeps float drift
        // from adding an extra frame, so 0.5 seconds gives 15 frames.
        for (float t = 0; t < seconds - 0.001f; t += FrameTime) Host.Frame(FrameTime);
    }

    /// <summary>Carries out one typed command; false once the player quits.</summary>
    public static bool Do(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A blank line does nothing
        // and keeps the loop going.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                case "show": Show(); break;
                // Tap presses at the object's screen point and releases at once. Release then lets
                // half a second pass.
                case "tap": Press(Touch(words[1])); Release(); break;
                case "drag":
                    GameObject go = Touch(words[1]);
                    // Given two numbers after the label, drag ends at that world point. Otherwise
                    // it ends at the position of the object named by the second word.
                    Vector3 to = words.Length > 3 ? new Vector3(Number(words[2]), Number(words[3]), 0) : Target(words[2]).transform.position;
                    Press(go);
                    Move(go.transform.position, to);
                    Release();
                    break;
                case "swipe":
                    GameObject swiped = Touch(words[1]);
                    Press(swiped);
                    // Swipe moves the pointer 150 world units from the object in the given
                    // direction.
                    Move(swiped.transform.position, swiped.transform.position + Direction(words[2]) * 150);
                    Release();
                    break;
                // Escape is the only key accepted; any other key throws ArgumentException, which
                // the handler below reports.
                case "key": Host.KeyDown(words[1] == "escape" ? KeyCode.Escape : throw new ArgumentException("key " + words[1])); Run(0.5f); break;
                case "wait": Run(Number(words[1])); break;
                case "quit": return false;
                default: Host.Print("commands: show, tap, drag, swipe, key escape, wait, quit"); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
        {
            // A missing word (IndexOutOfRangeException) or an unknown label, key or direction
            // (ArgumentException) is printed after "?" and the session goes on.
            Host.Print("? " + e.Message);
        }
        // Returns false when the host has a quit request, as well as on "quit".
        return !Host.QuitRequested;
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector3 Direction(string dir) => dir switch
    {
        "left" => Vector3.left, "right" => Vector3.right, "up" => Vector3.up, "down" => Vector3.down,
        _ => throw new ArgumentException("direction " + dir)
    };

    static Vector3 ToScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    static bool InView(GameObject go)
    {
        Vector3 p = ToScreen(go.transform.position);
        // An object counts as in view if it lies in front of the camera, no deeper than 1000, and
        // inside the screen rectangle.
        return p.z > 0 && p.z <= 1000 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
    }

    static bool IsTouchable(GameObject go)
    {
        Touchable t = go.GetComponent<Touchable>();
        // To be touchable, an object needs an enabled Touchable that is tapable or dragable, plus
        // an enabled 2D or 3D collider.
        if (t == null || !t.enabled || !(t.isTapable || t.isDragable)) return false;
        Collider2D c2 = go.GetComponent<Collider2D>();
        Collider c3 = go.GetComponent<Collider>();
        return (c2 != null && c2.enabled) || (c3 != null && c3.enabled);
    }

    /// <summary>
    /// Objects are ordered top to bottom, then left to right. Rounding y puts objects within half a
    /// unit of each other into the same row.
    /// </summary>
    static IEnumerable<GameObject> Ordered(IEnumerable<GameObject> gos) =>
        gos.Where(InView).OrderByDescending(g => Mathf.Round(g.transform.position.y)).ThenBy(g => g.transform.position.x);

    /// <summary>The touchable objects in view, each labelled by its name, and name#k where names repeat.</summary>
    public static List<KeyValuePair<string, GameObject>> Touchables() =>
        Labels(Ordered(UnityEngine.Object.FindObjectsOfType<Touchable>().Select(t => t.gameObject).Where(IsTouchable)));

    static List<KeyValuePair<string, GameObject>> Labels(IEnumerable<GameObject> gos)
    {
        var labels = new List<KeyValuePair<string, GameObject>>();
        // Grouped by name in order of first appearance. A unique name stays plain; repeats become
        // name#1, name#2 in the ordered sequence, so two visible "menu" buttons read menu#1 and
        // menu#2.
        foreach (var group in gos.GroupBy(g => g.name))
        {
            int k = 0;
            foreach (GameObject g in group)
                labels.Add(new KeyValuePair<string, GameObject>(group.Count() > 1 ? g.name + "#" + ++k : g.name, g));
        }
        return labels;
    }

    /// <summary>
    /// A missing label gives the default pair, whose Value is null, so callers can fall through
    /// with ??.
    /// </summary>
    static GameObject Labelled(List<KeyValuePair<string, GameObject>> labels, string label) => labels.FirstOrDefault(kv => kv.Key == label).Value;

    static GameObject Touch(string label) => Labelled(Touchables(), label) ?? throw new ArgumentException("nothing to touch named " + label);

    static GameObject Target(string label)
    {
        // The #k suffix is stripped to get the object name. The lookup tries the touchable labels
        // first, then labels among in-view objects of that name, then the first such object in
        // view, and finally any object with that name.
        var named = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == label.Split('#')[0]);
        return Labelled(Touchables(), label) ?? Labelled(Labels(Ordered(named)), label)
            ?? Ordered(named).FirstOrDefault() ?? named.FirstOrDefault() ?? throw new ArgumentException("no object named " + label);
    }

    static void Press(GameObject go)
    {
        // One frame after the press lets the pointer-down register before any move.
        Host.PointerDown(ToScreen(go.transform.position));
        Host.Frame(FrameTime);
    }

    static void Move(Vector3 from, Vector3 to)
    {
        // Six steps reach 1/6, 2/6 … and then the full distance, one frame each, so a move takes
        // 0.2 seconds.
        for (int i = 1; i <= 6; i++)
        {
            Host.PointerMove(ToScreen(from + (to - from) * (i / 6f)));
            Host.Frame(FrameTime);
        }
    }

    static void Release()
    {
        // The release gets its own frame, then half a second passes so the reaction to it plays
        // out.
        Host.PointerUp();
        Host.Frame(FrameTime);
        Run(0.5f);
    }

    // What a renderer draws: its sprite unless its colour is fully transparent, or for a plain quad (not text) its material.
    static string Picture(Renderer r) => r is SpriteRenderer s ? (s.color.a > 0 ? s.sprite?.name : null) : r.GetComponent<TextMesh>() == null ? r.material?.name : null;

    /// <summary>
    /// The front object is nearer the camera (smaller z) and within one unit of the back object on
    /// both x and y.
    /// </summary>
    static bool Hides(Vector3 front, Vector3 back) =>
        front.z < back.z && Mathf.Abs(front.x - back.x) < 1 && Mathf.Abs(front.y - back.y) < 1;

    /// <summary>The screen the camera is on, the app's state, the texts in view and what can be touched.</summary>
    public static void Show()
    {
        // If the camera is parented to an object, that object is reported. Otherwise the OneScreen
        // screen name is reported when an App exists.
        Transform followed = Camera.main.transform.parent;
        if (followed) Host.Print("camera on: " + followed.name);
        else if (App.app) Host.Print("screen: " + OneScreen.os.screenName);
        if (App.app) Host.Print("state: " + App.app.state);
        else Host.Print("scene: " + Application.loadedLevelName + ", game: " + Game.i().state + (Time.timeScale == 0 ? ", time stopped" : ""));
        var texts = new List<GameObject>();
        foreach (TextMesh tm in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (tm.renderer.enabled && !string.IsNullOrEmpty(tm.text)) texts.Add(tm.gameObject);
        foreach (TMPro.TextMeshPro tm in UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshPro>())
            if (!string.IsNullOrEmpty(tm.text)) texts.Add(tm.gameObject);
        foreach (GameObject g in Ordered(texts))
        {
            TextMesh tm = g.GetComponent<TextMesh>();
            // Newlines become " / " so that each text stays on one printed line.
            Host.Print("  " + g.name + ": " + (tm != null ? tm.text : g.GetComponent<TMPro.TextMeshPro>().text).Replace("\n", " / "));
        }
        var sprites = Ordered(UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && Picture(r) != null).Select(r => r.gameObject)).ToList();
        // A picture with another one nearly on top of it and nearer the camera is left out, so
        // only pictures that can be seen are listed.
        var seen = sprites.Where(g => !sprites.Any(o => Hides(o.transform.position, g.transform.position)));
        // Each picture prints as label=sprite or material name, with labels made the same way as
        // for touchables.
        Host.Print("pictures: " + string.Join(" ", Labels(seen).Select(kv => kv.Key + "=" + Picture(kv.Value.renderer))));
        Host.Print("touch: " + string.Join(" ", Touchables().Select(kv => kv.Key)));
    }
}
