// Stand-in for UnityEngine.Time, coroutines and yield instructions (Unity engine), not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_real;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
        public static float deltaTime { get { return Player.frameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Player.frameTime; } }
        public static float time { get { return (float)s_time; } }
        public static float unscaledTime { get { return (float)s_real; } }
        /// <summary>
        /// Same value as unscaledTime here, whereas in Unity unscaledTime is fixed at the start of
        /// the frame and realtimeSinceStartup keeps advancing during it.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_real; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_name;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal double m_until;
        internal int m_frame, m_pass;
        internal bool m_done;
        internal Player.Wait m_kind;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class WaitForSecondsRealtime : IEnumerator
    {
        double m_until;
        public WaitForSecondsRealtime(float time) { m_until = Time.s_real + time; }
        public object Current { get { return null; } }
        public bool MoveNext() { return Time.s_real + 1e-5 < m_until; }
        public void Reset() { }
    }
}
