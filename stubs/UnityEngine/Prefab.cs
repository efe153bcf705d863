// Stand-in for Unity's prefab assets (Unity engine), not Unity's code: reads the project's plain-text .prefab files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static readonly object s_skip = new object();

        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            try { t = Type.GetType(name + ", Assembly-CSharp", false); } catch (Exception) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (t != null) break;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type c in types)
                    if (c != null && (c.Name == name || c.FullName == name) && typeof(Component).IsAssignableFrom(c)) { t = c; break; }
            }
            if (t != null) s_types[name] = t;
            return t;
        }

        internal static GameObject Read(string file)
        {
            string where = Path.GetRelativePath(Resources.root, file);
            string[] lines = File.ReadAllLines(file);
            object[] stack = new object[64];
            List<object[]> fields = new List<object[]>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i].TrimEnd(), s = raw.Trim();
                if (s.Length == 0 || s[0] == '#') continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                object up = depth > 0 ? stack[depth - 1] : null;
                Array.Clear(stack, depth, stack.Length - depth);
                if (depth == 0)
                {
                    if (root != null) { Error(where, i, "a second root node"); continue; }
                    stack[0] = root = Node(s, null);
                }
                else if (up == s_skip) stack[depth] = s_skip;
                else if (up == null) Error(where, i, "indentation does not fit the line above");
                else if (up is Component)
                {
                    int eq = s.IndexOf('=');
                    if (eq < 0) Error(where, i, "expected `field = value`");
                    else fields.Add(new object[] { up, s.Substring(0, eq).Trim(), s.Substring(eq + 1).Trim(), i });
                    stack[depth] = s_skip;
                }
                else if (s[0] == '@')
                {
                    Type t = FindType(s.Substring(1).Trim());
                    if (t == null) Error(where, i, "unknown component type '" + s.Substring(1).Trim() + "'");
                    GameObject go = (GameObject)up;
                    stack[depth] = t == null ? s_skip : t == typeof(Transform) ? go.m_tr : go.AddComponent(t);
                }
                else stack[depth] = Node(s, (GameObject)up);
            }
            foreach (object[] f in fields)
            {
                try { Assign(f[0], ((string)f[1]).Split('.'), 0, (string)f[2], root); }
                catch (Exception e) { Error(where, (int)f[3], (e is TargetInvocationException ? e.InnerException : e).Message); }
            }
            return root ?? new GameObject(Path.GetFileNameWithoutExtension(file), true);
        }

        static void Error(string file, int line, string message) { Debug.LogError("Prefab " + file + ":" + (line + 1) + ": " + message); }

        static GameObject Node(string s, GameObject parent)
        {
            GameObject go = new GameObject(s.TrimStart('!'), true);
            go.m_active = s[0] != '!';
            if (parent != null) { go.m_tr.m_parent = parent.m_tr; parent.m_tr.m_children.Add(go.m_tr); }
            return go;
        }

        static object Assign(object obj, string[] segs, int i, string val, GameObject root)
        {
            string seg = segs[i];
            int idx = -1, b = seg.IndexOf('[');
            if (b >= 0) { idx = int.Parse(seg.Substring(b + 1, seg.Length - b - 2)); seg = seg.Substring(0, b); }
            FieldInfo f = null; PropertyInfo p = null;
            for (Type t = obj.GetType(); t != null && f == null && p == null; t = t.BaseType)
            {
                f = t.GetField(seg, Members);
                p = f == null ? t.GetProperty(seg, Members) : null;
                if (p != null && !p.CanWrite) p = null;
            }
            if (f == null && p == null) throw new FormatException("no field or property '" + seg + "' in " + obj.GetType().Name);
            Type mt = f != null ? f.FieldType : p.PropertyType;
            object cur = f != null ? f.GetValue(obj) : p.GetValue(obj);
            bool last = i == segs.Length - 1;
            if (idx < 0) cur = last ? Parse(val, mt, root) : Assign(cur ?? New(mt), segs, i + 1, val, root);
            else
            {
                Type et = mt.IsArray ? mt.GetElementType() : mt.GetGenericArguments()[0];
                IList list = (IList)cur;
                if (mt.IsArray && (list == null || list.Count <= idx))
                {
                    Array a = Array.CreateInstance(et, idx + 1);
                    if (list != null) ((Array)list).CopyTo(a, 0);
                    list = a;
                }
                if (list == null) list = (IList)Activator.CreateInstance(mt);
                while (list.Count <= idx) list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                list[idx] = last ? Parse(val, et, root) : Assign(list[idx] ?? New(et), segs, i + 1, val, root);
                cur = list;
            }
            if (f != null) f.SetValue(obj, cur); else p.SetValue(obj, cur);
            return obj;
        }

        static object New(Type t) { return Activator.CreateInstance(t, true); }

        static object Parse(string val, Type type, GameObject root)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (!val.StartsWith("[") || !val.EndsWith("]")) throw new FormatException("expected [items] for " + type.Name);
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<string> items = Split(val.Substring(1, val.Length - 2));
                IList list = type.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (type.IsArray) list[i] = Parse(items[i], et, root); else list.Add(Parse(items[i], et, root));
                return list;
            }
            if (type == typeof(string) || type == typeof(object))
            {
                if (val.Length < 2 || val[0] != '"' || val[val.Length - 1] != '"') return val;
                return val.Substring(1, val.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"");
            }
            if (typeof(Object).IsAssignableFrom(type) || type.IsInterface)
            {
                if (val == "" || val == "null") return null;
                if (val[0] != '&') return Resources.Load(val, type);
                Transform t = val == "&" ? root.m_tr : root.m_tr.Find(val.Substring(1));
                if (t == null) throw new FormatException("no node '" + val + "'");
                if (type == typeof(Transform)) return t;
                if (type == typeof(GameObject) || type == typeof(Object)) return t.m_go;
                Component c = t.m_go.GetComponent(type);
                if (c == null) throw new FormatException("node '" + val + "' has no " + type.Name);
                return c;
            }
            if (type.IsEnum) return Enum.Parse(type, val, true);
            if (type == typeof(bool)) return val == "1" || (val != "0" && bool.Parse(val));
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(val, type, CultureInfo.InvariantCulture);
            if (type.IsValueType && type.Namespace == "UnityEngine")
            {
                object o = type == typeof(Color) ? Color.white : Activator.CreateInstance(type);
                string[] parts = val.Trim('(', ')').Split(',');
                FieldInfo[] fs = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
                for (int i = 0; i < parts.Length && i < fs.Length; i++) fs[i].SetValue(o, float.Parse(parts[i], CultureInfo.InvariantCulture));
                return o;
            }
            throw new FormatException("cannot read '" + val + "' as " + type.Name);
        }

        static List<string> Split(string s)
        {
            List<string> items = new List<string>();
            int depth = 0, start = 0;
            bool quote = false;
            for (int i = 0; i <= s.Length; i++)
            {
                char c = i < s.Length ? s[i] : ',';
                if (c == '"') quote = !quote;
                else if (!quote && (c == '(' || c == '[')) depth++;
                else if (!quote && (c == ')' || c == ']')) depth--;
                else if (!quote && depth == 0 && c == ',')
                {
                    string item = s.Substring(start, i - start).Trim();
                    if (item.Length > 0 || i < s.Length) items.Add(item);
                    start = i + 1;
                }
            }
            return items;
        }
    }
}
