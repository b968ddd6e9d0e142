// Stand-in for UnityEngine (outside code, not available here): Resources gives shipped files, else blank placeholder prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { using (var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The shipped file ShippedDataFolder/Resources/path.* (or path as is): a table (JSON) when its name is a
        /// ScriptableObject type's full name, else a TextAsset. Without one, a blank placeholder prefab named after the path,
        /// carrying what Placeholders.txt gives that path.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var o) && o != null) return o;
            var found = LoadFile(path);
            if (found == null)
            {
                var prefab = new GameObject(path.Split('/').Last(), true) { IsPlaceholder = true };
                Runtime.Furnish(prefab, "prefab", path);
                found = prefab;
            }
            return loaded[path] = found;
        }

        static Object LoadFile(string path)
        {
            var full = Path.Combine(Runtime.ShippedDataFolder, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = File.Exists(full) ? full
                : Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file == null) return null;
            var name = Path.GetFileName(path);
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(ScriptableObject).IsAssignableFrom(t));
            Object result;
            if (type != null)
            {
                result = (Object)Activator.CreateInstance(type, true);
                JsonConvert.PopulateObject(File.ReadAllText(file), result);
            }
            else result = new TextAsset { bytes = File.ReadAllBytes(file) };
            result.name = name;
            return result;
        }

        public static void UnloadUnusedAssets() { }
    }
}
