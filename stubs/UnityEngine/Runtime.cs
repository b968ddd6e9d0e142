// Stand-in for UnityEngine (outside code, not available here): the frame loop that the player program drives.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static partial class Runtime
    {
        /// <summary>GB2312 and the other code pages, as under Unity's runtime, from the first use of this assembly.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterCodePages() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

        /// <summary>Simulated seconds per frame.</summary>
        public static float FixedStep = 1f / 30f;
        /// <summary>Writable data: persistentDataPath is DataFolder/persistent, temporaryCachePath DataFolder/cache.</summary>
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "standin-data");
        /// <summary>Shipped data: dataPath; StreamingAssets and Resources below it.</summary>
        public static string ShippedDataFolder = AppContext.BaseDirectory;
        /// <summary>While any returns true, a frame waits (real time, at most 5 s) before advancing the fast clock.</summary>
        public static readonly List<Func<bool>> Busy = new List<Func<bool>>();
        public static bool QuitRequested;
        /// <summary>The app is in the background: the RealTime clock stands, and no frame runs.</summary>
        public static bool Paused { get { return !clock.IsRunning; } }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static int suspended;
        internal static string pendingLevel;
        static bool quitDone;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; public int frame; }

        /// <summary>Frames keep pace with the wall clock instead of running as fast as they can.</summary>
        public static bool RealTime;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, destroys, a level load;
        /// then, on the fast clock, it waits while Busy (real time, at most 5 s), and the clock advances.</summary>
        public static void Frame()
        {
            if (Paused) return;
            StartPending();
            foreach (var mb in Live()) { EnsureStarted(mb); if (Alive(mb)) Send(mb, "FixedUpdate", null); }
            foreach (var mb in Live()) { EnsureStarted(mb); if (Alive(mb)) Send(mb, "Update", null); }
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready()) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.frameCount <= inv.frame || Time.time < inv.due) continue;
                if (inv.rate > 0f) inv.due += Math.Max(inv.rate, 1e-4f); else invokes.Remove(inv);
                Send(inv.owner, inv.method, null);
            }
            foreach (var mb in Live()) if (mb.started && Alive(mb)) Send(mb, "LateUpdate", null);
            foreach (var d in pendingDestroys.ToList())
                if (d.Value <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
            if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; Application.LoadNow(level); }
            if (QuitRequested) Quit();
            var sw = Stopwatch.StartNew();
            while (!RealTime && Busy.Any(b => b()) && sw.ElapsedMilliseconds < 5000) Thread.Sleep(5);
            Input.NextFrame();
            Time.Advance(FixedStep);
            // RealTime: the game's own clock reads (DateTime.Now) see the time the frames stand for.
            while (RealTime && clock.Elapsed.TotalSeconds < Time.realtimeSinceStartup) Thread.Sleep(1);
        }

        /// <summary>Frames until the given time has passed (unscaled; at least one frame), or until the app quits.
        /// In the background only the wall clock passes.</summary>
        public static void Run(float seconds)
        {
            if (Paused) { Thread.Sleep(TimeSpan.FromSeconds(seconds)); return; }
            int n = Math.Max(1, (int)Math.Round(seconds / FixedStep));
            for (int i = 0; i < n && !quitDone; i++) Frame();
        }

        /// <summary>Every live GameObject, roots first then their children depth-first.</summary>
        public static List<GameObject> AllObjects() { return Roots().SelectMany(r => r.Hierarchy()).ToList(); }
        public static List<GameObject> Roots() { return roots.Where(r => !r.destroyed).Select(r => r.gameObject).ToList(); }

        /// <summary>The object at a slash-separated path from a root (inactive ones too), or null.</summary>
        public static GameObject FindPath(string path)
        {
            var parts = path.Split('/');
            var t = roots.FirstOrDefault(r => !r.destroyed && r.go.objName == parts[0]);
            for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.go.objName == parts[i]);
            return t == null ? null : t.gameObject;
        }

        /// <summary>The app goes to the background (true) or comes back (false), in the order the game's
        /// Unity calls them (Engine.cs relies on it): the pause before the focus going out, the focus before
        /// the pause coming back. In between no frame runs: what the frames would do waits for the first one after.</summary>
        public static void Pause(bool paused)
        {
            if (!paused)
            {
                clock.Start();
                foreach (var mb in Live()) Send(mb, "OnApplicationFocus", true);
            }
            foreach (var mb in Live()) Send(mb, "OnApplicationPause", paused);
            if (paused)
            {
                foreach (var mb in Live()) Send(mb, "OnApplicationFocus", false);
                clock.Stop();
            }
        }

        /// <summary>OnApplicationQuit to all, prefs saved, every object destroyed.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            if (quitDone) return;
            quitDone = true;
            foreach (var mb in Live()) Send(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            foreach (var r in Roots()) DestroyNow(r);
        }

        static List<MonoBehaviour> Live() { return behaviours.Where(Alive).ToList(); }
        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabledField && mb.go.activeInHierarchy; }

        static void StartPending()
        {
            List<MonoBehaviour> todo;
            while ((todo = Live().Where(m => !m.started).ToList()).Count > 0) foreach (var mb in todo) EnsureStarted(mb);
        }
        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started || !Alive(mb)) return;
            mb.started = true;
            Send(mb, "Start", null);
        }

        internal static IDisposable Suspend() { suspended++; return new Resume(); }
        class Resume : IDisposable { public void Dispose() { suspended--; } }

        /// <summary>Calls a Unity message (private and base-class ones too) if the type has it; exceptions are logged.</summary>
        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMessage(mb.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var r = m.Invoke(mb, args);
                if (r is System.Collections.IEnumerator e && Alive(mb)) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return messages[(type, name)] = found;
        }

        internal static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
        }

        /// <summary>Destroys at once: OnDisable where active, OnDestroy where awoken, then the object counts as null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj is Transform) return;
            var go = obj as GameObject;
            var all = go != null ? go.Hierarchy().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
                : obj is MonoBehaviour one ? new List<MonoBehaviour> { one } : new List<MonoBehaviour>();
            foreach (var mb in all.ToList()) mb.SendEnabled(false);
            foreach (var mb in all.Where(m => m.awoken && !m.destroyed).ToList()) Send(mb, "OnDestroy", null);
            foreach (var mb in all)
            {
                StopCoroutinesOf(mb);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
                behaviours.Remove(mb);
            }
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go.transform);
                foreach (var g in go.Hierarchy().ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            }
            else
            {
                obj.destroyed = true;
                (obj as Component)?.gameObject.components.Remove((Component)obj);
            }
        }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad.</summary>
        internal static void ClearScene()
        {
            foreach (var r in Roots().Where(g => !g.dontDestroy)) DestroyNow(r);
        }

        /// <summary>Whether Unity would serialize the field: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || Has(f, "SerializeField"));
        }
        static bool Has(FieldInfo f, string attribute) { return f.CustomAttributes.Any(a => a.AttributeType.Name == attribute + "Attribute" || a.AttributeType.Name == attribute); }

        /// <summary>Fills the unset serialized (and not hidden) GameObject/Transform/component fields of a game component on a
        /// placeholder with blank children named after the fields, as the unwritten scene or prefab would have, or with what
        /// the table (Placeholders.txt) gives them.</summary>
        internal static void FillFields(Component c)
        {
            if (c.gameObject.fillDepth >= 12) return;
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    FillField(c, f);
        }

        static void FillField(Component c, FieldInfo f)
        {
            var ft = f.FieldType;
            if (!IsSerialized(f) || Has(f, "HideInInspector") || TableSetting(c, f)) return;
            var cur = f.GetValue(c);
            if (ft.IsArray ? cur is Array a && a.Length > 0 : cur is Object o && o != null) return;
            var value = TableValue(c, f);
            if (value == null && (ft.IsArray || ft.IsAbstract || (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)))) return;
            f.SetValue(c, value ?? Pick(BlankChild(Under(c, f, 0), f.Name), ft));
            WireClick(c, f);
        }

        /// <summary>The child of that name, made as a blank placeholder when there is none.</summary>
        internal static GameObject BlankChild(Transform parent, string name)
        {
            var t = parent.children.FirstOrDefault(c => c.go.objName == name);
            if (t != null) return t.gameObject;
            var g = new GameObject(name, parent.go.IsAsset) { IsPlaceholder = true, fillDepth = parent.go.fillDepth + 1 };
            g.layer = parent.go.layer;
            g.transform.SetParent(parent, false);
            return g;
        }
    }
}
