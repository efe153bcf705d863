// Stand-in for the copying done by UnityEngine.Object.Instantiate (Unity engine), not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Clone
    {
        const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        internal static Object Copy(Object original, Transform parent, bool worldStays, Pose? pose)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null)
            {
                Object o = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(original, null);
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Tree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
            Transform t = copy.m_tr, st = src.m_tr;
            Vector3 wp = pose != null ? pose.Value.position : st.position;
            Quaternion wr = pose != null ? pose.Value.rotation : st.rotation;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            if (parent == null || worldStays) { t.position = wp; t.rotation = wr; }
            if (copy.activeInHierarchy) Player.Activation(copy, true);
            return comp != null ? (Object)map[comp] : copy;
        }

        static GameObject Tree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_active = src.m_active;
            Transform st = src.m_tr, t = go.m_tr;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go; map[st] = t;
            foreach (Component c in src.m_comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
                map[c] = n;
            }
            foreach (Transform ch in st.m_children)
            {
                GameObject cg = Tree(ch.m_go, map);
                cg.m_tr.m_parent = t; t.m_children.Add(cg.m_tr);
            }
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type ty = type; ty != null && ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component) && ty != typeof(object); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(Fields))
                {
                    // Every instance field is copied, including private ones without
                    // SerializeField. Unity's Instantiate instead copies only serialized fields
                    // and leaves the rest at their initial values.
                    f.SetValue(to, Value(f.GetValue(from), f.FieldType, map, f.GetValue(to)));
                }
        }

        static object Value(object v, Type type, Dictionary<object, object> map, object fresh)
        {
            if (v == null || v is string || type.IsPrimitive || type.IsEnum) return v;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            if (v is Object) return v;
            Type vt = v.GetType();
            if (vt.IsValueType) return v;
            if (v is Array)
            {
                Array a = (Array)v, n = Array.CreateInstance(vt.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), vt.GetElementType(), map, null), i);
                return n;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, n = (IList)Activator.CreateInstance(vt);
                map[v] = n;
                foreach (object e in l) n.Add(Value(e, vt.GetGenericArguments()[0], map, null));
                return n;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(vt.Namespace ?? "").StartsWith("System") && vt.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(vt, true);
                map[v] = n;
                CopyFields(v, n, vt, map);
                return n;
            }
            return fresh;
        }
    }
}
