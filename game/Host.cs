// The host: names the build's scenes, registers the project's layers, and carries out the
// commands a user types (the same calls the tests make).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Setup(string dataPath)
    {
        // The engine is reset before the statics, so no object from a previous run survives into
        // the new one.
        Engine.Reset();
        ResetStatics();
        // The data folder is created before it becomes persistentDataPath, so saves under it have
        // a folder to write to.
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        // Layer numbers the scene builders rely on: ground uses 8, market people 10.
        LayerMask.Register(8, "Environment");
        LayerMask.Register(9, "Target");
        LayerMask.Register(10, "Dialogue");
        LayerMask.Register(11, "Grabbable");
        // Build index follows this list order; the menu scene appears at both index 0 and index 4.
        Engine.SetScenes(("Menu", MenuScene.Build), ("CharacterSelect", CharacterSelectScene.Build),
            ("Village", VillageScene.Build), ("Marketplace", MarketplaceScene.Build), ("Menu", MenuScene.Build));
    }

    // A new player process starts the game's static fields afresh (SingletonTraveler.created, the
    // adinkra tutorial flags, ...): the first setup notes their starting values, later ones put them back.
    static Dictionary<FieldInfo, object> initialStatics;
    /// <summary>
    /// The first call only records a fresh copy of each value and returns. Each later call writes a
    /// new copy back, so the recorded snapshot itself is never handed to game code.
    /// </summary>
    static void ResetStatics()
    {
        if (initialStatics == null)
        {
            // Open generic types are skipped, since their static fields cannot be read.
            // DeclaredOnly keeps inherited statics from being listed twice. Consts and readonly
            // fields are left alone.
            initialStatics = typeof(Manager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Fresh(f.GetValue(null)));
            return;
        }
        // Every recorded field gets its starting value back before the next scene loads.
        foreach (var pair in initialStatics) pair.Key.SetValue(null, Fresh(pair.Value));
    }
    /// <summary>
    /// Arrays are cloned and collections rebuilt through the constructor that takes a collection,
    /// e.g. a List&lt;T&gt; from its old contents. Any other value, including a reference to some
    /// other object, is reused as it is.
    /// </summary>
    static object Fresh(object v) => v is Array a ? a.Clone() : v is ICollection ? Activator.CreateInstance(v.GetType(), v) : v;

    /// <summary>Loads the first scene, or the named one; false when there is no such scene.</summary>
    public static bool Start(string scene)
    {
        // A null name means the first scene, index 0. An unknown name yields a negative index and
        // no load.
        int index = scene == null ? 0 : Engine.SceneIndex(scene);
        if (index < 0) return false;
        Engine.LoadScene(index);
        return true;
    }

    /// <summary>
    /// Splits a typed line into a verb and its arguments. Missing arguments, numbers that do not
    /// parse and paths that match no object are reported instead of thrown; other exceptions still
    /// propagate.
    /// </summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one separator.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Empty lines and lines starting with # are ignored, so a script of commands can hold
        // comments.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // rest keeps the inner spacing of the arguments, so "click Canvas/Play Button" gives the
        // path "Canvas/Play Button" with its space.
        string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : "";
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Num(w[1])); break;
                case "frames": Engine.Frames(int.Parse(w[1])); break;
                case "press": Press(rest); break;
                case "hold": Input.Hold(rest); break;
                case "release": Input.Release(rest); break;
                // The axis name is every word between the verb and the last one: "axis Mouse X
                // 0.5" sets "Mouse X" to 0.5.
                case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Num(w[w.Length - 1])); break;
                case "controller": Input.PlugController(w[1] == "on"); break;
                // Prints the click result, or a notice when the click hit nothing.
                case "click": Report(Engine.Click(Find(rest)), "clicked " + rest); break;
                // The value is only the last word. "type Menu/Field hello world" looks for
                // "Menu/Field hello" and types "world".
                case "type": Find(Before(rest)).GetComponent<InputField>().text = After(rest); break;
                case "pick": Find(Before(rest)).GetComponent<Dropdown>().value = int.Parse(After(rest)); break;
                case "slide": Find(Before(rest)).GetComponent<Slider>().value = Num(After(rest)); break;
                case "move": Move(w); break;
                case "look": Look(); break;
                case "show": Show(Find(rest)); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("Unknown command: " + w[0]); break;
            }
        }
        catch (Exception ex) when (ex is NullReferenceException || ex is IndexOutOfRangeException || ex is FormatException)
        {
            // A NullReferenceException usually comes from Find returning null, hence the extra
            // hint.
            Console.WriteLine("Cannot do that: " + line.Trim() + (ex is NullReferenceException ? " (no such object here)" : ""));
        }
    }

    /// <summary>A button or key goes down for one frame, then up.</summary>
    public static void Press(string name)
    {
        // Holding for exactly one frame lets scripts see the button go down in one frame and up in
        // the next.
        Input.Hold(name);
        Engine.Frame();
        Input.Release(name);
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under every system locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    // "path words... value": the value is the last word, the path all before it.
    static string Before(string s) => s.Substring(0, s.LastIndexOf(' ')).Trim();
    static string After(string s) => s.Substring(s.LastIndexOf(' ') + 1);
    /// <summary>
    /// Prints the given message when the click landed, otherwise a fixed notice.
    /// </summary>
    static void Report(bool ok, string what) => Console.WriteLine(ok ? what : "nothing to click there");

    static void Move(string[] w)
    {
        int n = w.Length;
        // The last three words are x, y and z, and the path is everything between: "move Player 1
        // 2 3" moves "Player" to (1, 2, 3).
        GameObject go = Find(string.Join(" ", w.Skip(1).Take(n - 4)));
        go.transform.position = new Vector3(Num(w[n - 3]), Num(w[n - 2]), Num(w[n - 1]));
    }

    /// <summary>An object by path: an active one as GameObject.Find gives it, else an inactive one.</summary>
    public static GameObject Find(string path)
    {
        // GameObject.Find sees only active objects, so it is tried first.
        GameObject go = GameObject.Find(path);
        if (go != null) return go;
        // Slashes are trimmed for the fallback so "/Canvas/Panel" and "Canvas/Panel" match alike.
        path = path.Trim('/');
        // Inactive objects are matched by full path or by a suffix beginning at a '/', so "Dono
        // button" finds "Canvas/Menu/Dono button"; the first match in AllObjects order wins.
        return Engine.AllObjects().FirstOrDefault(g => PathOf(g) == path || PathOf(g).EndsWith("/" + path));
    }

    /// <summary>
    /// Builds the hierarchy path recursively, e.g. "Canvas/Panel/Text".
    /// </summary>
    public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    public static void Look()
    {
        // Only texts a player could read are listed: active in hierarchy, enabled, alpha above 0
        // and not empty. Newlines are printed as \n so each text fits one line.
        foreach (Text t in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()))
            if (t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text))
                Console.WriteLine(PathOf(t.gameObject) + ": \"" + t.text.Replace("\n", "\\n") + "\"" + (t.color.a < 1 ? " (alpha " + t.color.a.ToString("0.00") + ")" : ""));
        // Panels are recognised by name, excluding controls, and count only while some enabled
        // graphic on them has alpha above 0.
        var panels = Engine.AllObjects().Where(g => g.activeInHierarchy && (g.name.Contains("Panel") || g.name.Contains("Menu")) &&
            g.GetComponent<Selectable>() == null && g.GetComponents<Graphic>().Any(i => i.enabled && i.color.a > 0)).Select(PathOf);
        Console.WriteLine("panels: " + string.Join(", ", panels));
    }

    public static void Show(GameObject g)
    {
        Console.WriteLine(PathOf(g) + (g.activeInHierarchy ? " (active)" : " (inactive)") + " tag " + g.tag + " layer " + g.layer +
            " at " + g.transform.position);
        // Each component is listed with its public instance fields and its own readable,
        // non-indexed public properties.
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Transform) continue;
            // Both Behaviours and Renderers carry an enabled flag, so both are checked.
            string state = (c is Behaviour b && !b.enabled) || (c is Renderer r && !r.enabled) ? " (disabled)" : "";
            Console.WriteLine("  " + c.GetType().Name + state);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("    " + f.Name + " = " + Describe(f.GetValue(c)));
            // DeclaredOnly limits properties to those the component's own class declares; getters
            // that throw are skipped silently.
            foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (p.GetIndexParameters().Length == 0 && p.CanRead)
                    try { Console.WriteLine("    " + p.Name + " = " + Describe(p.GetValue(c))); } catch (Exception) { }
        }
    }

    /// <summary>
    /// The string case comes before IEnumerable because a string is also an enumerable of chars.
    /// Unity objects use their overloaded bool, so destroyed ones print "null".
    /// </summary>
    static string Describe(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]",
        _ => v.ToString(),
    };
}
