using UnityEngine;

/// <summary>
/// Scene singleton: the component registers itself in Awake and is null until its scene builds it.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance = null;

    public static T Instance
    {
        get { return s_instance; }
    }

    public virtual void Awake()
    {
        s_instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (s_instance == this)
        {
            s_instance = null;
        }
    }
}
