/// <summary>
/// Plain (non-MonoBehaviour) singleton: the first read of Instance creates it.
/// </summary>
public class XcSingleton<T> where T : class, new()
{
    private static T s_instance = null;

    public static T Instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }

}
