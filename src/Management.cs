using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Base of the saved data. WriteData puts the values into m_dataList and ReadData takes them back
/// out; SaveFile/LoadFile keep m_dataList as JSON in Application.persistentDataPath/&lt;name&gt;.json,
/// where numbers come back as boxed long and lists as IList.
/// </summary>
public class Management
{
    protected int m_version = 0;
    protected Dictionary<string, object> m_dataList = new Dictionary<string, object>();

    /// <summary>
    /// Back to a fresh start (nothing saved).
    /// </summary>
    public virtual void Init()
    {
        m_dataList.Clear();
    }

    public virtual void ReadData()
    {
        m_version = (int)GetLong( "version", m_version );
    }

    /// <summary>
    /// Starts a new m_dataList with the version; overrides add their values after calling it.
    /// </summary>
    public virtual void WriteData()
    {
        m_dataList.Clear();
        m_dataList.Add( "version", m_version );
    }

    public void SaveFile( string _name )
    {
        WriteData();
        Directory.CreateDirectory( Application.persistentDataPath );
        File.WriteAllText( GetPath( _name ), JsonConvert.SerializeObject( m_dataList ) );
    }

    /// <summary>
    /// A missing or unreadable file leaves the fresh start of Init and returns false.
    /// </summary>
    public bool LoadFile( string _name )
    {
        Init();
        string path = GetPath( _name );
        if ( !File.Exists( path ) )
        {
            return false;
        }

        try
        {
            m_dataList = (Dictionary<string, object>)ToPlain( JToken.Parse( File.ReadAllText( path ) ) );
            ReadData();
        }
        catch ( System.Exception e )
        {
            Debug.LogWarning( "save file " + path + " unreadable: " + e.Message );
            Init();
            return false;
        }
        return true;
    }

    protected long GetLong( string _key, long _default )
    {
        if ( !m_dataList.ContainsKey( _key ) || !( m_dataList[_key] is long ) )
        {
            return _default;
        }
        return (long)m_dataList[_key];
    }

    protected List<int> GetIntList( string _key )
    {
        List<int> list = new List<int>();
        if ( m_dataList.ContainsKey( _key ) && m_dataList[_key] is IList )
        {
            foreach ( object item in (IList)m_dataList[_key] )
            {
                list.Add( (int)(long)item );
            }
        }
        return list;
    }

    /// <summary>
    /// Objects become string-keyed dictionaries, arrays ArrayLists, integers boxed long.
    /// </summary>
    static object ToPlain( JToken _token )
    {
        if ( _token is JObject )
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach ( JProperty property in ( (JObject)_token ).Properties() )
            {
                dic[property.Name] = ToPlain( property.Value );
            }
            return dic;
        }
        if ( _token is JArray )
        {
            ArrayList list = new ArrayList();
            foreach ( JToken item in _token )
            {
                list.Add( ToPlain( item ) );
            }
            return list;
        }
        return ( (JValue)_token ).Value;
    }

    public static string GetPath( string _name )
    {
        return Application.persistentDataPath + "/" + _name + ".json";
    }
}
