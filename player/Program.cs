// The start program: it does the part that Unity does (the first scene's objects, Engine with its inspector
// settings, server settings pointing at this machine, frames) and takes the player's commands, one a line,
// from standard input or a script file. Output is plain lines so a run can be replayed and compared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

static class Program
{
    /// <summary>
    /// Returns 2 when an option has no value or a module or log name is unknown. Otherwise it
    /// returns 0 once the command loop ends, whether by quit, by end of input or by a quit
    /// requested from inside the game.
    /// </summary>
    static int Main(string[] args)
    {
        // Options are keyed by name without the leading dashes, and a repeated option keeps its
        // last value.
        var opt = new Dictionary<string, string>();
        // The last bare argument wins; null leaves commands coming from standard input.
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            // "--screen 480x800" stores screen=480x800, and ++i skips the value. The next word
            // counts as the value even when it starts with "--", so only a dashed word at the very
            // end is an error.
            if (args[i].StartsWith("--") && i + 1 < args.Length) opt[args[i].Substring(2)] = args[++i];
            else if (args[i].StartsWith("--")) { Console.WriteLine("[PLAYER] option " + args[i] + " needs a value"); return 2; }
            else script = args[i];
        }
        // Local lookup that returns the fallback for any option not given.
        string Opt(string name, string fallback) { return opt.TryGetValue(name, out var v) ? v : fallback; }
        // Found once and used only for the default shipped and key paths, so giving both paths
        // explicitly makes it irrelevant.
        string root = RepoRoot();

        // Relative values are resolved against the current directory at start.
        Runtime.DataFolder = Path.GetFullPath(Opt("data", "data"));
        Runtime.ShippedDataFolder = Path.GetFullPath(Opt("shipped", Path.Combine(root, "src")));
        // "720x1280" splits into width 720 and height 1280. A value with no 'x' or a non-number
        // makes screen[1] or int.Parse throw before any scene loads.
        string[] screen = Opt("screen", "720x1280").Split('x'); // the device's screen in pixels
        Screen.width = int.Parse(screen[0]);
        Screen.height = int.Parse(screen[1]);

        // Any value other than exactly "real", a typo included, gives fast time.
        Runtime.RealTime = Opt("time", "fast") == "real"; // real: frames keep to the wall clock

        // The server settings point at this machine before anything reads them.
        string host = Opt("server", "127.0.0.1");
        // One --server value goes into both IP and socketTest_ip, so the two always name the same
        // host.
        GameConfig.netType = GameConfig.NetType.TEST_NET;
        GameConfig.IP = host;
        GameConfig.socketTest_ip = host;
        // The lambda is only stored here; SocketManager.instance is read each time the runtime
        // polls it, not at registration.
        Runtime.Busy.Add(() => ZALMERIOEngine.Managers.SocketManager.instance.busy); // frames wait (real time) for a connect or a reply
        // The default key lives under the found root's stubs folder.
        string keyFile = Opt("key", Path.Combine(root, "stubs", "GameServer", "server-public.txt"));
        // Trim drops the trailing newline a text file usually ends with before the key text is
        // handed over.
        if (File.Exists(keyFile)) StarSecurity.CryptionUtils.InitPublicKey(File.ReadAllText(keyFile).Trim());
        else Console.WriteLine("[PLAYER] no key file " + keyFile + ": the game's own public key is used");
        // Only the exact value "fail" selects Fail; any other value, or no option at all, gives
        // Success.
        cn.sharesdk.unity3d.ShareSDK.StandInAnswer = Opt("share", "ok") == "fail"
            ? cn.sharesdk.unity3d.ResponseState.Fail : cn.sharesdk.unity3d.ResponseState.Success;

        Engine.FirstModuleEnum module;
        ZALMERIOEngine.Log.LogLevel level;
        // Both names are matched ignoring case, and Enum.TryParse also accepts numeric text. If
        // the module fails to parse, the log level is never parsed, and either failure prints both
        // lists of accepted names.
        if (!Enum.TryParse(Opt("module", "LoginModule"), true, out module) || !Enum.TryParse(Opt("log", "All"), true, out level))
        {
            Console.WriteLine("[PLAYER] modules: " + string.Join(" ", Enum.GetNames(typeof(Engine.FirstModuleEnum)))
                + "; log levels: " + string.Join(" ", Enum.GetNames(typeof(ZALMERIOEngine.Log.LogLevel))));
            // Same exit code as an option without a value.
            return 2;
        }

        // The first scene (the login scene): its object with LoginScene wakes before anything starts.
        Application.LoadLevel("Login");
        // One frame after LoadLevel so the scene's objects exist and wake before FindPath looks
        // for them.
        Runtime.Frame();
        GameObject scene = Runtime.FindPath("Login");
        // With no root named Login, nothing is renamed and startup goes on; after the rename, path
        // lookups must use LoginScene.
        if (scene != null) scene.name = "LoginScene";
        // The scene's Engine object: inspector values are in place before it wakes.
        var engineGo = new GameObject("Engine");
        // Deactivated first because AddComponent on an inactive object defers the component's
        // Awake until SetActive(true).
        engineGo.SetActive(false);
        Engine engine = engineGo.AddComponent<Engine>();
        engine.firstModule = module;
        engine.LOGLevelSeting = level;
        engineGo.SetActive(true);
        // This frame lets the newly woken Engine run once before the login views are searched.
        Runtime.Frame();
        // The login screen's server list, set in its scene, holds the server's address, picked as its first entry.
        foreach (var view in Runtime.AllObjects().SelectMany(g => g.GetComponents<LoginView>()))
        {
            // Every LoginView present, active or not, gets the host. It is added even if the list
            // already holds it, so a scene that lists this address ends up with it twice.
            view.ServerName.items.Add(host);
            view.ServerName.value = host;
        }

        // A script path is opened relative to the current directory.
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        // QuitRequested is checked before each read, so a quit raised by the game ends the loop
        // without consuming further lines.
        while (!Runtime.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped with no echo and no frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Echoing each command into the same output lets a transcript show which lines each
            // command caused.
            Console.WriteLine("[CMD] " + line);
            // The line splits into at most three parts. "input Account/Name hello world" gives
            // input, Account/Name and "hello world", so the last argument keeps its inner spaces.
            string[] w = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // Only the command word is lowercased; paths and values keep their case.
            string cmd = w[0].ToLowerInvariant();
            if (cmd == "quit") break;
            // wait is handled here, not in Do, so no extra frame follows it.
            if (cmd == "wait")
            {
                float s;
                // Seconds are parsed with the invariant culture: "0.5" works, while "0,5" prints
                // the usage line.
                if (w.Length > 1 && float.TryParse(w[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) Runtime.Run(s);
                else Console.WriteLine("[PLAYER] wait needs seconds");
                continue;
            }
            // Any exception from a command is logged and the loop goes on. A
            // TargetInvocationException from Call's Invoke is unwrapped so the invoked method's
            // own error is shown.
            try { Do(cmd, w); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
            // One frame after every command, failed or not, so a click or call takes effect before
            // the next line is read.
            Runtime.Frame();
        }
        // Reached by quit, by end of input or by a quit request from the game.
        Runtime.Quit();
        Console.WriteLine("[PLAYER] quit");
        return 0;
    }

    /// <summary>
    /// Runs one command other than wait and quit. w[1] is the first argument, and w[2] is
    /// everything after it; either is null when missing.
    /// </summary>
    static void Do(string cmd, string[] w)
    {
        string a1 = w.Length > 1 ? w[1] : null, rest = w.Length > 2 ? w[2] : null;
        GameObject go;
        switch (cmd)
        {
            case "show":
                // Each root's tree is printed depth-first; inactive objects and everything under
                // them are left out.
                foreach (var r in Runtime.Roots()) Show(r, 0);
                break;
            case "click":
                // A click needs an object that is active in the hierarchy.
                if ((go = Target(a1, true)) == null) return;
                var button = go.GetComponents<UIButton>().FirstOrDefault();
                var image = go.GetComponents<UIImageButton>().FirstOrDefault();
                // Only the first UIButton and the first UIImageButton are checked; if either is
                // disabled, OnClick is not sent.
                if ((button != null && !button.isEnabled) || (image != null && !image.isEnabled)) { Say(a1 + " is disabled"); return; }
                // Without a main camera, currentCamera stays null during the click.
                UICamera.currentCamera = Camera.main != null ? Runtime.CameraFor(go) : null;
                // finally clears currentCamera even if a handler throws. SendMessage reaches every
                // component on the object that has OnClick.
                try { go.SendMessage("OnClick"); } finally { UICamera.currentCamera = null; }
                break;
            case "call":
                Call(a1, rest);
                break;
            case "input":
            case "select":
                // input and select share the lookup; each then needs its own component type.
                if ((go = Target(a1, true)) == null) return;
                var field = go.GetComponents<UIInput>().FirstOrDefault();
                var popup = go.GetComponents<UIPopupList>().FirstOrDefault();
                // "input Name" with no text sets the field to "".
                if (cmd == "input" && field != null) field.value = rest ?? "";
                else if (cmd == "select" && popup != null)
                {
                    // A value missing from a non-empty list is only warned about and is still set;
                    // an empty list takes any value without a warning.
                    if (popup.items.Count > 0 && !popup.items.Contains(rest)) Say(rest + " is not among " + string.Join(", ", popup.items));
                    popup.value = rest;
                }
                else Say(a1 + " has no " + (cmd == "input" ? "UIInput" : "UIPopupList"));
                break;
            case "tap":
                // A finger aims at what is on screen: of several objects of that name, the one nearest the centre.
                if ((go = Target(a1, true, OffCentre)) == null) return;
                // The value Runtime.Tap returns is printed.
                Say("tap at " + Runtime.Tap(go));
                break;
            case "key":
                KeyCode key;
                // Names match KeyCode ignoring case; a missing or unknown name prints every
                // KeyCode name.
                if (a1 != null && Enum.TryParse(a1, true, out key)) Runtime.Key(key);
                else Say("keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode))));
                break;
            case "pause":
            case "resume":
                // One call serves both commands, with true for pause.
                Runtime.Pause(cmd == "pause");
                break;
            case "add":
                Add(a1, rest);
                break;
            case "drag":
                // Both arguments are joined and only tokens with exactly one comma are kept: "drag
                // 10,20 300,400" gives (10,20) and (300,400). A non-number throws FormatException,
                // which Main logs.
                Vector2[] ends = (a1 + " " + rest).Split(' ').Select(p => p.Split(',')).Where(p => p.Length == 2)
                    .Select(p => new Vector2(float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture))).ToArray();
                // Exactly two points are needed; one or three print the usage line.
                if (ends.Length == 2) Runtime.Drag(ends[0], ends[1]);
                else Say("drag needs two screen points X,Y X,Y");
                break;
            default:
                // The list also names wait and quit, which Main handles before Do is reached.
                Say("unknown command " + cmd + " (show click call input select tap key drag pause resume wait add quit)");
                break;
        }
    }

    static void Say(string s) { Console.WriteLine("[PLAYER] " + s); }

    /// <summary>The object at a path from a root, else one of that name (or path ending) anywhere, active ones first
    /// (then by rank, where given); PATH#N: the Nth of those in the order `show` prints them (the second card of a grid:
    /// GameObject/itemName#2).</summary>
    static GameObject Find(string path, Func<GameObject, float> rank = null)
    {
        // An empty or null path finds nothing.
        if (string.IsNullOrEmpty(path)) return null;
        int hash = path.LastIndexOf('#'), nth;
        // "Grid/item#2" gives nth 2 and path Grid/item. A '#' at the start, a non-number after it,
        // or a number below 1 leaves the path whole and nth at 1.
        if (hash <= 0 || !int.TryParse(path.Substring(hash + 1), out nth) || nth < 1) nth = 1;
        else path = path.Substring(0, hash);
        // The exact path lookup is tried only for the first match, with surrounding slashes
        // removed.
        GameObject go = nth == 1 ? Runtime.FindPath(path.Trim('/')) : null;
        if (go != null) return go;
        // The fallback matches an object's own name, or the end of its full path after a slash.
        // OrderBy is stable, so equal ranks keep the AllObjects order; Skip takes the nth, and
        // asking past the end gives null.
        return Runtime.AllObjects().Where(g => g.name == path || PathOf(g).EndsWith("/" + path.Trim('/')))
            .OrderBy(g => g.activeInHierarchy ? 0 : 1).ThenBy(g => rank == null ? 0f : rank(g)).Skip(nth - 1).FirstOrDefault();
    }

    /// <summary>
    /// Find plus a printed reason when nothing usable is found; with active true, an inactive match
    /// also yields null.
    /// </summary>
    static GameObject Target(string path, bool active, Func<GameObject, float> rank = null)
    {
        GameObject go = Find(path, rank);
        if (go == null) Say("no object " + path);
        else if (active && !go.activeInHierarchy) { Say(path + " is not active"); return null; }
        return go;
    }

    /// <summary>
    /// Ranks an object by how far its screen point lies from the middle, in fractions of width plus
    /// height. On 720x1280, a point at (540,320) gives |0.75-0.5| + |0.25-0.5| = 0.5, and the exact
    /// centre gives 0.
    /// </summary>
    static float OffCentre(GameObject g)
    {
        Vector3 p = Runtime.CameraFor(g).WorldToScreenPoint(g.transform.position);
        return Math.Abs(p.x / Screen.width - 0.5f) + Math.Abs(p.y / Screen.height - 0.5f);
    }

    /// <summary>
    /// Builds "Root/Child/Leaf" by recursing up through the parents.
    /// </summary>
    static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }

    /// <summary>
    /// Prints one line per active object: indent, name, component type names, one value per
    /// recognised component, then any non-default scale or rotation.
    /// </summary>
    static void Show(GameObject g, int depth)
    {
        // Tests activeSelf, and since the recursion stops here, children of an inactive object are
        // never printed either.
        if (!g.activeSelf) return;
        var parts = new List<string> { new string(' ', depth * 2) + g.name };
        // Transform is left out because every object has one.
        var comps = g.GetComponents<Component>().Where(c => !(c is Transform)).ToList();
        if (comps.Count > 0) parts.Add("[" + string.Join(" ", comps.Select(c => c.GetType().Name)) + "]");
        // The else-if chain gives each component at most one value entry. A camera is described
        // only when its orthographic size is not 5 or its viewport is not the full (0,0,1,1).
        foreach (var c in comps)
        {
            if (c is UILabel l) parts.Add("text=\"" + Esc(l.text) + "\"");
            else if (c is UISprite s) parts.Add("sprite=" + (s.spriteName ?? "none"));
            else if (c is UITexture t) parts.Add("texture=" + (t.mainTexture != null ? t.mainTexture.name : "none"));
            else if (c is UIInput i) parts.Add("input=\"" + Esc(i.value) + "\"");
            else if (c is UIPopupList p) parts.Add("popup=\"" + Esc(p.value) + "\"");
            else if (c is UIButton b) parts.Add(b.isEnabled ? "button" : "button(disabled)");
            else if (c is UIImageButton ib) parts.Add(ib.isEnabled ? "button" : "button(disabled)");
            else if (c is SpriteRenderer sr) parts.Add("sprite=" + (sr.sprite != null ? sr.sprite.name : "none"));
            else if (c is Camera cam && (cam.orthographicSize != 5f || cam.rect != new Rect(0f, 0f, 1f, 1f)))
                parts.Add("size=" + N(cam.orthographicSize) + " rect=(" + N(cam.rect.x) + "," + N(cam.rect.y) + "," + N(cam.rect.width) + "," + N(cam.rect.height) + ")");
        }
        // The object's own scale and rotation where they are not the default.
        if (g.transform.localScale != Vector3.one) parts.Add("scale=" + V(g.transform.localScale));
        Vector3 e = g.transform.localEulerAngles;
        // Rounding to three decimals before %360 turns 359.9996 into 360 and then 0, so float
        // noise is not printed as a rotation.
        e = new Vector3((float)Math.Round(e.x, 3) % 360f, (float)Math.Round(e.y, 3) % 360f, (float)Math.Round(e.z, 3) % 360f);
        if (e != Vector3.zero) parts.Add("rotation=" + V(e));
        Console.WriteLine(string.Join(" ", parts));
        // Children follow in transform order, two spaces deeper.
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }

    /// <summary>
    /// At most three decimals, trailing zeros dropped, dot as separator: 1.50 prints 1.5 and 2
    /// prints 2.
    /// </summary>
    static string N(float f) { return f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture); }
    static string V(Vector3 v) { return "(" + N(v.x) + "," + N(v.y) + "," + N(v.z) + ")"; }

    /// <summary>
    /// Backslashes are doubled first so the ones added for newlines and quotes are not doubled
    /// again; null prints as empty.
    /// </summary>
    static string Esc(string s) { return (s ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\""); }

    /// <summary>Invokes Component.Method on the live component of that type (active ones first), with an optional argument.</summary>
    static void Call(string target, string arg)
    {
        // The last dot splits type from method, so earlier dots stay in the type name; no dot, or
        // a dot in first place, is rejected.
        int dot = target == null ? -1 : target.LastIndexOf('.');
        if (dot <= 0) { Say("call needs Component.Method"); return; }
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        // Objects are searched active ones first, and the first with a component of that name is
        // used.
        Component comp = Runtime.AllObjects().OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .Select(g => g.GetComponent(typeName)).FirstOrDefault(c => c != null);
        if (comp == null) { Say("no live " + typeName); return; }
        // The rest of the line is at most one argument.
        int given = arg == null ? 0 : 1;
        MethodInfo m = null;
        // Walks from the component's own type up through its base types with DeclaredOnly, so a
        // method on a more derived type wins. A method fits when its required parameters are at
        // most max(given,1) and its total is at least given. With one argument, Foo() drops out
        // and Foo(int) beats Foo(int,int=0) as closest in count.
        for (Type t = comp.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(x => x.Name == methodName && x.GetParameters().Count(p => !p.IsOptional) <= Math.Max(given, 1) && x.GetParameters().Length >= given)
                .OrderBy(x => Math.Abs(x.GetParameters().Length - given)).FirstOrDefault();
        if (m == null) { Say(typeName + " has no method " + methodName + " taking " + given + " argument(s)"); return; }
        // Only the first parameter receives the argument; the others get values from Value with no
        // text.
        var values = m.GetParameters().Select((p, i) => Value(p, i == 0 ? arg : null, comp)).ToArray();
        object result = m.Invoke(m.IsStatic ? null : comp, values);
        // A returned IEnumerator is started as a coroutine on that component so its body runs.
        // Other non-void results are printed, null as "null".
        if (result is IEnumerator routine && comp is MonoBehaviour mb) mb.StartCoroutine(routine);
        else if (m.ReturnType != typeof(void)) Say(methodName + " returned " + (result ?? "null"));
    }

    static object Value(ParameterInfo p, string arg, Component comp)
    {
        Type t = p.ParameterType;
        // The declared default comes first when no text was given.
        if (arg == null && p.IsOptional) return p.DefaultValue;
        // A GameObject parameter with no argument gets the component's own object; with one, it is
        // looked up like any path and may be null.
        if (t == typeof(GameObject)) return arg == null ? comp.gameObject : Find(arg);
        // With no argument, value types get their zero value (0, false, an empty struct), and
        // other types get null.
        if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        // Enums are parsed by name, ignoring case.
        if (t.IsEnum) return Enum.Parse(t, arg, true);
        // Other types go through Convert with the invariant culture: "1.5" becomes 1.5f for a
        // float parameter, and text that does not convert throws for Main to log.
        return Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Attaches a component by type name to the object at path, found as `click` finds it, else made with the
    /// missing part of the path as blank placeholders, as the unwritten scene would have them.</summary>
    static void Add(string path, string typeName)
    {
        // Searches every loaded assembly for the first non-abstract Component type with that
        // simple name, trimmed; when two types share the name, whichever is enumerated first wins.
        Type type = typeName == null ? null : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == typeName.Trim() && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        if (type == null || path == null) { Say("add needs PATH and a component type" + (typeName == null ? "" : "; no type " + typeName)); return; }
        // Find is used without the active check, so an inactive object can receive the component.
        GameObject go = Find(path) ?? Runtime.Placeholder(path);
        go.AddComponent(type);
        // The full path is printed, so a newly made placeholder shows where it went.
        Say("added " + type.Name + " to " + PathOf(go));
    }

    /// <summary>The folder that holds src/ and stubs/, found upward from here or from the program.</summary>
    static string RepoRoot()
    {
        // The current directory is tried first, then the program's folder, each walked up to the
        // filesystem root; the first folder holding both src and stubs wins.
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "src")) && Directory.Exists(Path.Combine(d.FullName, "stubs"))) return d.FullName;
        // With neither found, the default shipped and key paths fall under the current directory.
        return Directory.GetCurrentDirectory();
    }
}
