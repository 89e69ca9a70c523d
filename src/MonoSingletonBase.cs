using UnityEngine;

/// <summary>
/// Scene singleton: the component registers itself in Awake and is null until its scene builds it.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance = null;

    public static T Instance
    {
        get { return m_instance; }
    }

    public virtual void Awake()
    {
        m_instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (m_instance == this)
        {
            m_instance = null;
        }
    }
}
