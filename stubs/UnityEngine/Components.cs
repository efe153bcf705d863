// Stand-in for UnityEngine built-in components (Animator, Camera, physics, particles, renderers, audio) (Unity engine), not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public string state = "";
        public float speed = 1f;
        Dictionary<string, object> m_params = new Dictionary<string, object>();
        double m_since;

        public void SetTrigger(string name) { triggers.Add(name); m_since = Time.s_time; }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; m_since = Time.s_time - normalizedTime; }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { object v; return m_params.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { object v; return m_params.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public float GetFloat(string name) { object v; return m_params.TryGetValue(name, out v) ? (float)v : 0f; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which reports true while the layer is blending
        /// from one state to another.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // Length is fixed at 1 in this stub, where Unity gives the playing state's length in
            // seconds; normalized time here is the time since the last Play or SetTrigger times
            // speed.
            return new AnimatorStateInfo { normalizedTime = (float)(Time.s_time - m_since) * speed, length = 1f };
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Player.s_all)
                {
                    Camera c = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        float aspect { get { return (float)Screen.width / Screen.height; } }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return transform.position + new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// Mass plays no part here, unlike Unity's default force mode, which divides the force by
        /// the body's mass; the velocity also changes at once rather than on the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
        public void AddRelativeForce(float x, float y, float z) { AddForce(transform.rotation * new Vector3(x, y, z)); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { Set(true); }
        public void Stop() { Set(false); }
        void Set(bool on) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = on; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        double m_end = -1;
        public bool isPlaying { get { return clip != null && (loop ? m_end >= 0 : Time.s_time < m_end); } }
        public void Play() { m_end = clip == null ? -1 : Time.s_time + clip.length; }
        public void Stop() { m_end = -1; }
    }
}
