using UnityEngine;

/// <summary>
/// Loading from Resources by path, and small GameObject helpers.
/// </summary>
public class ResUtil
{
    public static GameObject CreateGameObject( string _strPath )
    {
        return CreateGameObject( _strPath, null );
    }

    /// <summary>
    /// Instantiates the prefab at _strPath, attached to _parent when it is given; null when there
    /// is no such prefab.
    /// </summary>
    public static GameObject CreateGameObject( string _strPath, Transform _parent )
    {
        GameObject res = Resources.Load<GameObject>( _strPath );
        if ( null == res )
        {
            return null;
        }

        GameObject obj = Object.Instantiate( res );
        if ( null != _parent )
        {
            SetAttach( obj.transform, _parent );
        }
        return obj;
    }

    public static Texture LoadTexture( string _strPath )
    {
        return Resources.Load<Texture>( _strPath );
    }

    public static AudioClip LoadAudioClip( string _strPath )
    {
        return Resources.Load<AudioClip>( _strPath );
    }

    public static Sprite LoadSprite( string _strPath )
    {
        return Resources.Load<Sprite>( _strPath );
    }

    public static TextAsset LoadTextAsset( string _strPath )
    {
        return Resources.Load<TextAsset>( _strPath );
    }

    public static void SetActive( GameObject _obj, bool _active )
    {
        if ( null == _obj )
        {
            return;
        }
        _obj.SetActive( _active );
    }

    /// <summary>
    /// Makes _child a child of _parent at the parent's origin, unrotated and unscaled.
    /// </summary>
    public static void SetAttach( Transform _child, Transform _parent )
    {
        _child.parent = _parent;
        _child.localPosition = Vector3.zero;
        _child.localRotation = Quaternion.identity;
        _child.localScale = Vector3.one;
    }
}
