// Stand-in for UnityEngine.GameObject (Unity engine), not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_comps = new List<Component>();
        internal Transform m_tr;
        internal bool m_active = true, m_asset, m_keep;

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false) { foreach (Type t in components) AddComponent(t); }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_tr = new Transform();
            Attach(m_tr);
            if (!asset) Player.s_all.Add(this);
        }

        internal void Attach(Component c) { c.m_go = this; m_comps.Add(c); }

        public Transform transform { get { Alive(); return m_tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return !m_asset && ActiveChain; } }
        bool ActiveChain { get { return m_active && (m_tr.m_parent == null || m_tr.m_parent.m_go.ActiveChain); } }

        public void SetActive(bool value)
        {
            Alive();
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy) Player.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy) Player.Wake(b);
            return c;
        }

        public T GetComponent<T>() { Alive(); foreach (Component c in m_comps) if (c is T) return (T)(object)c; return default(T); }
        public Component GetComponent(Type type) { Alive(); foreach (Component c in m_comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { Type t = Prefab.FindType(type); return t == null ? null : GetComponent(t); }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in m_comps) if (c is T) l.Add((T)(object)c); return l.ToArray(); }
        public Component[] GetComponents(Type type) { return m_comps.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { Component[] a = GetComponentsInChildren(type, includeInactive); return a.Length > 0 ? a[0] : null; }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { List<Component> l = new List<Component>(); Collect(type, includeInactive, l); return l.ToArray(); }
        void Collect(Type type, bool inactive, List<Component> l)
        {
            if (!inactive && !ActiveChain) return;
            foreach (Component c in m_comps) if (type.IsInstanceOfType(c)) l.Add(c);
            foreach (Transform t in m_tr.m_children) t.m_go.Collect(type, inactive, l);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_tr; t != null; t = t.m_parent)
                if (t.m_go.ActiveChain) foreach (Component c in t.m_go.m_comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public void SendMessage(string methodName) { Player.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Player.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Player.Message(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Player.Message(this, methodName, value, true, options); }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            for (Transform t = m_tr; t != null; t = t.m_parent) got |= Player.Message(t.m_go, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
            if (!got && options == SendMessageOptions.RequireReceiver) Player.NoReceiver(this, methodName);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver) Player.NoReceiver(this, methodName);
        }
        bool Broadcast(string methodName, object parameter)
        {
            bool got = Player.Message(this, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
            foreach (Transform t in m_tr.m_children.ToArray()) got |= t.m_go.Broadcast(methodName, parameter);
            return got;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in Player.s_all.ToArray())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || (name.StartsWith("/") && go.m_tr.m_parent != null)) continue;
                if (parts.Length == 1) return go;
                Transform t = go.m_tr.Find(parts[1]);
                if (t != null && t.m_go.activeInHierarchy) return t.m_go;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
