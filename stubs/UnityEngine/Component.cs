// Stand-in for UnityEngine.Component, Transform, Behaviour and MonoBehaviour (Unity engine), not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { Alive(); return m_go.m_tr; } }

        public T GetComponent<T>() { Alive(); return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { Alive(); return m_go.GetComponent(type); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type, false); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_go.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return m_go.GetComponentInParent(type); }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { m_go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_go.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_go.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_go.BroadcastMessage(methodName, parameter, options); }
    }


    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // The world position here adds the parent's world position to the local position
            // scaled by the parent's lossy scale, leaving out the parent's rotation. Unity also
            // rotates the local position by the parent's rotation, and does so both ways.
            get { return m_parent == null ? localPosition : m_parent.position + Scale(localPosition, m_parent.lossyScale, false); }
            set { localPosition = m_parent == null ? value : Scale(value - m_parent.position, m_parent.lossyScale, true); }
        }
        public Vector3 lossyScale { get { return m_parent == null ? localScale : Scale(localScale, m_parent.lossyScale, false); } }
        static float Scale(float v, float s, bool inverse) { return !inverse ? v * s : s == 0f ? 0f : v / s; }
        static Vector3 Scale(Vector3 v, Vector3 s, bool inverse) { return new Vector3(Scale(v.x, s.x, inverse), Scale(v.y, s.y, inverse), Scale(v.z, s.z, inverse)); }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            Vector3 wp = position; Quaternion wr = rotation;
            bool was = m_go.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            // Only position and rotation are kept here. Unity's SetParent with worldPositionStays
            // also changes localScale to keep the world scale.
            if (worldPositionStays) { position = wp; rotation = wr; }
            if (was != m_go.activeInHierarchy) Player.Activation(m_go, !was);
        }
        public void DetachChildren() { foreach (Transform t in m_children.ToArray()) t.SetParent(null); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string s in n.Split('/'))
            {
                Transform f = null;
                foreach (Transform c in t.m_children) if (c.name == s) { f = c; break; }
                if ((t = f) == null) return null;
            }
            return t;
        }

        public int GetSiblingIndex() { return m_parent != null ? m_parent.m_children.IndexOf(this) : Player.Roots().IndexOf(m_go); }
        /// <summary>
        /// A root object keeps its place in this stub, unlike Unity, which moves it to the end of
        /// its scene's root objects.
        /// </summary>
        public void SetAsLastSibling() { if (m_parent != null) { m_parent.m_children.Remove(this); m_parent.m_children.Add(this); } }

        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
        /// <summary>
        /// Like position, this ignores rotation, while Unity's InverseTransformPoint also undoes
        /// rotation.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) { return Scale(p - position, lossyScale, true); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.m_awoken && m_go.activeInHierarchy) Player.Enable(b, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Player.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Player.FindMethod(GetType(), methodName, 1 - (value == null ? 0 : 1));
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Player.StartRoutine(this, m.Invoke(this, args) as IEnumerator, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Player.StopRoutines(this, c => c.m_root == routine); }
        public void StopCoroutine(Coroutine routine) { Player.StopRoutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Player.StopRoutines(this, c => c.m_name == methodName); }
        public void StopAllCoroutines() { Player.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (Player.FindMethod(GetType(), methodName, 0) == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            Player.s_invokes.Add(new Player.Invoker { owner = this, name = methodName, at = Time.s_time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Player.s_invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
        public void CancelInvoke(string methodName) { Player.s_invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName); }
        public bool IsInvoking() { return Player.s_invokes.Exists(i => ReferenceEquals(i.owner, this)); }
        public bool IsInvoking(string methodName) { return Player.s_invokes.Exists(i => ReferenceEquals(i.owner, this) && i.name == methodName); }
    }
}
