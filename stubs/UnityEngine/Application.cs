// Stand-in for UnityEngine (outside code, not available here): Application paths, platform, scene loading and quitting.
using System;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback logCallback;
        static bool inCallback;

        public static string persistentDataPath { get { return Dir(Path.Combine(Runtime.DataFolder, "persistent")); } }
        public static string temporaryCachePath { get { return Dir(Path.Combine(Runtime.DataFolder, "cache")); } }
        public static string streamingAssetsPath { get { return Path.Combine(Runtime.ShippedDataFolder, "StreamingAssets"); } }
        public static string dataPath { get { return Runtime.ShippedDataFolder; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isPlaying { get { return true; } }

        static string Dir(string path) { Directory.CreateDirectory(path); return path; }

        /// <summary>Unity 4: one handler; null removes it.</summary>
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            if (logCallback == null || inCallback) return;
            inCallback = true;
            try { logCallback(condition, stackTrace, type); } finally { inCallback = false; }
        }

        /// <summary>At the end of this frame: destroys every object not kept with DontDestroyOnLoad, then makes the
        /// scene's placeholder object named after the level, carrying the game's component named level + "Scene"
        /// (its Awake runs then, its Start in the next frame), and what Placeholders.txt gives the scene.</summary>
        public static void LoadLevel(string name) { Runtime.pendingLevel = name; }

        internal static void LoadNow(string name)
        {
            Runtime.ClearScene();
            var go = new GameObject(name) { IsPlaceholder = true };
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name + "Scene" && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            if (type != null) go.AddComponent(type);
            else Debug.LogWarning("LoadLevel " + name + ": no component type " + name + "Scene");
            Runtime.Furnish(go, "scene", name);
        }

        public static void Quit() { Runtime.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
