// Stand-in for UnityEngine.Resources and the asset types it loads (Unity engine), not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd(); } }
        public override string ToString() { return text; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { public float length; }

    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, string> s_files;
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static void Clear() { s_files = null; s_cache.Clear(); }

        static string FindFile(string path)
        {
            if (s_files == null)
            {
                s_files = new Dictionary<string, string>();
                if (Directory.Exists(root))
                    foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        if (f.EndsWith(".meta")) continue;
                        string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                        string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
                        if (!s_files.ContainsKey(key) || f.EndsWith(".prefab")) s_files[key] = f;
                    }
            }
            string file;
            return s_files.TryGetValue(path.Replace('\\', '/').ToLowerInvariant(), out file) ? file : null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string key = path.ToLowerInvariant() + "|" + (type == typeof(Object) ? typeof(GameObject) : type).FullName;
            Object o;
            if (s_cache.TryGetValue(key, out o)) return o;
            o = LoadAsset(path, type);
            s_cache[key] = o;
            return o;
        }

        static Object LoadAsset(string path, Type type)
        {
            string file = FindFile(path);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            bool prefab = file != null && file.EndsWith(".prefab");
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = file == null || !prefab ? null : (GameObject)Load(path, typeof(GameObject));
                return go == null ? null : go.GetComponent(type);
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                if (prefab) return Prefab.Read(file);
                if (file != null && type == typeof(Object)) return new TextAsset(last, File.ReadAllBytes(file));
                // A path with no file gives a new empty GameObject named after its last segment,
                // unlike Unity, which returns null for a missing resource.
                return file == null ? new GameObject(last, true) : null;
            }
            if (type == typeof(TextAsset)) return file == null || prefab ? null : new TextAsset(last, File.ReadAllBytes(file));
            // Asset types with a parameterless constructor get a fresh instance even when no file
            // exists, so Load<Sprite>("x") returns a Sprite named "x" where Unity would return
            // null.
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object a = (Object)Activator.CreateInstance(type);
            a.name = last;
            return a;
        }
    }
}
