/*
 * Gives a MonoBehaviour type one shared instance that survives scene loads. Inst creates a new
 * GameObject with the component on first use. Awake keeps the first instance and destroys the
 * whole GameObject of any later one.
 */
using UnityEngine;

public class GSingletonMono<T> : MonoBehaviour where T : GSingletonMono<T>
{
    static T m_Inst = null;

    public static T Inst
    {
        get
        {
            if (null == m_Inst)
            {
                GameObject go = new GameObject(typeof(T).Name);
                m_Inst = go.AddComponent<T>();
            }
            return m_Inst;
        }
    }

    public static bool IsValid()
    {
        return null != m_Inst;
    }

    public virtual void Awake()
    {
        if (null != m_Inst && this != m_Inst)
        {
            Destroy(gameObject);
            return;
        }

        m_Inst = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}
