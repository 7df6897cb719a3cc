// The start: the host's part that the engine plays in Unity and no more. It loads the range scene
// (scene.json) from the game's real classes, runs the loop and carries out typed lines:
//   click OBJ | press OBJ | release OBJ      NGUI's OnClick / OnPress(true) / OnPress(false), active objects only
//   send OBJ METHOD [ARG...]                 a message with arguments (Inspector-wired calls)
//   centre N                                 centres bag icon N (from 0) in the disc grid
//   hold KEY SECONDS                         holds A, 0 or 1 while the loop runs
//   wait SECONDS | show | quit               run the loop / print the screen / stop
// OBJ is a name, active objects first, or a path from a named object ("peli/powerUp").
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static string Scene = System.IO.Path.Combine(AppContext.BaseDirectory, "scene.json");

    /// <summary>Loads the scene with its saves in the given folder and runs its first frame.</summary>
    public static void Load(string saves, int? seed = null)
    {
        Engine.Reset();
        Application.persistentDataPath = saves;
        if (seed.HasValue) UnityEngine.Random.generator = new System.Random(seed.Value);
        Engine.Loading = true;
        Prefabs.Load(Scene, false);
        Engine.Awaken();
        Engine.Frame();
    }

    public static GameObject Find(string name)
    {
        var all = Engine.SceneObjects().ToList();
        if (name.Contains('/'))
        {
            var parts = name.Split('/', 2);
            var t = all.Where(g => g.name == parts[0]).OrderBy(g => g.transform.parent == null ? 0 : 1)
                .Select(g => g.transform.Find(parts[1])).FirstOrDefault(f => f != null);
            return t?.gameObject ?? throw new ArgumentException("no object " + name);
        }
        return all.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault()
            ?? throw new ArgumentException("no object " + name);
    }

    // NGUI delivers a touch only to an active object.
    static GameObject Touched(string name)
    {
        var go = Find(name);
        return go.activeInHierarchy ? go : throw new InvalidOperationException(name + " is not active");
    }

    /// <summary>Carries out one typed line; false on quit.</summary>
    public static bool Execute(string line)
    {
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        switch (w[0])
        {
            case "click": Touched(w[1]).SendMessage("OnClick"); break;
            case "press": Touched(w[1]).SendMessage("OnPress", true); break;
            case "release": Touched(w[1]).SendMessage("OnPress", false); break;
            case "send": Send(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
            case "centre":
                var grid = Find("Range/UI/pelaajavalikko/kiekotvalikko/kiekot");
                grid.GetComponent<UICenterOnChild>().CenterOn(grid.transform.GetChild(int.Parse(w[1])));
                break;
            case "hold":
                var key = w[1] == "A" ? KeyCode.A : w[1] == "0" ? KeyCode.Alpha0 : KeyCode.Alpha1;
                Engine.Hold(key, true);
                Engine.Run(float.Parse(w[2], CultureInfo.InvariantCulture));
                Engine.Hold(key, false);
                break;
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown: " + line); break;
        }
        Engine.Frame();
        return true;
    }

    // Finds the method on the object's components, converts the words to its parameters and
    // calls it; an IEnumerator runs as a coroutine on that component.
    static void Send(GameObject go, string method, string[] args)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            var m = Messages.Find(c.GetType(), method, args.Length);
            if (m == null) continue;
            var ps = m.GetParameters();
            var values = args.Select((a, i) => Convert.ChangeType(a.Replace('_', ' '), ps[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var r = m.Invoke(c, values);
            if (r is IEnumerator e) c.StartCoroutine(e);
            return;
        }
        Console.WriteLine("no " + method + " with " + args.Length + " arguments on " + go.name);
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>The screen: active panels and widgets with their alpha, texts and sprites; the aim, the player's fade; the disc.</summary>
    public static void Show()
    {
        var range = Find("Range").GetComponent<Range>();
        Console.WriteLine("state " + range.state + (range.putt ? " (putting)" : ""));
        foreach (var g in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            var parts = g.GetComponents<MonoBehaviour>().Select(Describe).Where(d => d != null).ToList();
            if (parts.Count > 0) Console.WriteLine("  " + Path(g.transform) + ": " + string.Join(", ", parts));
        }
        foreach (Transform e in Find("rangeEfektit").transform)
            if (e.gameObject.activeSelf) Console.WriteLine("  effect " + e.name);
        foreach (Transform k in Find("rangekiekot").transform)
            if (k.gameObject.activeSelf)
                Console.WriteLine("  left disc at " + k.position + (k.GetComponentInChildren<kiekonTiedot>()?.mesh.activeSelf == true ? "" : ", hidden"));
        var aim = Find("pelaaja/tahtain").transform;
        var thrower = Find("pelaaja").GetComponent<RangeThrowControl>();
        var marker = Find("tahtain/maassa").transform.position;
        Physics.Raycast(new Vector3(marker.x, 100, marker.z), Vector3.down, out var ground, Mathf.Infinity, (1 << 8) | (1 << 9));
        Console.WriteLine("  aim at " + aim.localPosition.z.ToString("0.0") + " m (aimDistance " + thrower.aimDistance + ", max " + thrower.aimDistanceMaximum
            + "), circle " + Find("tahtain/projektori").GetComponent<Projector>().orthographicSize.ToString("0.##")
            + ", marker " + (marker.y - 100 + ground.distance).ToString("0.##") + " above ground");
        Console.WriteLine("  player echo alpha " + thrower.GetComponent<playerShader>().echoAlpha.ToString("0.##"));
        var disc = Find("pelaaja/kasi/kiekko");
        var rb = disc.GetComponent<Rigidbody>();
        Console.WriteLine("disc at " + disc.transform.position + (rb.isKinematic ? " in hand" : ", speed " + rb.velocity.magnitude.ToString("0.0") + " m/s"));
    }

    static string Describe(MonoBehaviour c) => c switch
    {
        UIPanel p => "panel alpha " + p.alpha.ToString("0.##"),
        UILabel l => "label alpha " + l.alpha.ToString("0.##") + (l.text != "" ? " \"" + l.text.Replace("\n", "\\n") + "\"" : ""),
        UISprite s => "sprite alpha " + s.alpha.ToString("0.##") + (s.spriteName != "" ? " " + s.spriteName : ""),
        UIWidget w => "widget alpha " + w.alpha.ToString("0.##"),
        UIProgressBar b => "value " + b.value.ToString("0.##"),
        UIToggle t => "toggle " + (t.value ? "on" : "off"),
        RangeUIToggleDriving d => "driving " + (d.value ? "on" : "off"),
        RangeUITogglePutting p => "putting " + (p.value ? "on" : "off"),
        _ => null
    };
}

public static class Program
{
    /// <summary>dotnet run --project example [-- --saves DIR] [--seed N]; then typed lines on standard input.</summary>
    public static void Main(string[] args)
    {
        string saves = "saves";
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--saves") saves = args[i + 1];
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Host.Load(saves, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try { if (!Host.Execute(line)) break; }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }
}
