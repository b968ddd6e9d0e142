// Stand-in for UnityEngine (outside code, not available here): Screen, SystemInfo and the Android bridge.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        /// <summary>-1 never sleep, -2 the system setting.</summary>
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SleepTimeout { public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        static string id;
        /// <summary>Made once and kept in persistentDataPath, so it stays the same across runs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string path = Path.Combine(Application.persistentDataPath, "deviceUniqueIdentifier.txt");
                if (File.Exists(path)) id = File.ReadAllText(path).Trim();
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, id);
                }
                return id;
            }
        }
    }

    /// <summary>Stands for a Java object of the device: each call is logged and answers blank
    /// (a Java object answers another such stand-in, a string "", anything else its default).</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        internal AndroidJavaObject(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Blank<T>(methodName); }
        public T GetStatic<T>(string fieldName) { Log(fieldName, null); return Blank<T>(fieldName); }

        void Log(string member, object[] args)
        {
            Debug.Log("[Android] " + className + "." + member + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")");
        }
        T Blank<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
