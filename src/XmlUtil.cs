/*
 * Helpers that read XML from Resources text assets, write XML files under the project's Resources
 * folder, and convert element or attribute text into typed fields. XmlAccess wraps them. Its
 * ReadXml loads the root's child nodes and passes them to an overridable ReadXmlData. Its WriteXml
 * opens a writer and lets WriteXmlData fill it.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class XmlUtil
{
    public static XmlNodeList ReadXml( string _strPath )
    {
        XmlNodeList nodes = null;

        try
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs named in the document are not fetched.
            doc.XmlResolver = null;
            TextAsset textAsset = ResUtil.LoadTextAsset( _strPath );
            // A missing asset returns null, the same result as a parse error below.
            if( null == textAsset )
                return null;

            // The asset text is encoded to UTF-8 and read back through a StreamReader before
            // LoadXml parses it.
            byte[] byteArray = Encoding.UTF8.GetBytes( textAsset.text );

            MemoryStream stream = new MemoryStream( byteArray );
            StreamReader str = new StreamReader( stream );

            string strText = str.ReadToEnd();

            doc.LoadXml( strText );

            XmlElement root      = doc.DocumentElement;
            nodes   = root.ChildNodes;
        }
        catch( SystemException )
        {
            // Parse failures are reported as null instead of being thrown.
            return null;
        }

        return nodes;
    }

    public static XmlWriter WriteXml( string _strPath )
    {
        XmlWriterSettings settings = new XmlWriterSettings();

        settings.Indent         = true;

        // For example, "table/item" becomes Application.dataPath + "/Resources/table/item.xml".
        // The folder must already exist for XmlWriter.Create to succeed.
        string path             = Application.dataPath + "/Resources/" + _strPath + ".xml";

        return XmlWriter.Create( path, settings );
    }

    public static void ParserXmlData<T>( ref T _target, XmlNode _node, string _column )
    {
        // A missing child element sets the target to its type's default, such as 0 for int or null
        // for string.
        if( _node[_column] == null )
        {
            _target = default(T);
            return;
        }
        
        try
        {
            if( typeof(T).IsEnum == true )
            {
                // Enum names are matched without regard to case, so "monster" reads as MONSTER.
                _target = (T)System.Enum.Parse( typeof(T), _node[_column].InnerText, true );
            }            
            else if( typeof(int) == typeof(T) )
                 _target = (T)(object)int.Parse( _node[_column].InnerText );
            else if( typeof(float) == typeof(T) )
                 _target = (T)(object)float.Parse( _node[_column].InnerText );
            else if( typeof(bool) == typeof(T) )
                 _target = (T)(object)bool.Parse( _node[_column].InnerText );
            else if( typeof(string) == typeof(T) )
                 _target = (T)(object)_node[_column].InnerText;
        }
        catch
        {
            // Any parse failure, such as "abc" for an int, also yields the default. Types other
            // than enum, int, float, bool and string are left unchanged.
            _target = default(T);
        }
    }

    public static void ParserXmlAttribute<T>( ref T _target, XmlElement _node, string _column )
    {
        // Same conversion as ParserXmlData, but the value is read from an attribute of the element
        // instead of a child element.
        if( _node.Attributes[_column] == null )
        {
            _target = default(T);
            return;
        }
        
        try
        {
            if( typeof(T).IsEnum == true )
            {
                _target = (T)System.Enum.Parse( typeof(T), _node.GetAttribute( _column ), true );
            }            
            else if( typeof(int) == typeof(T) )
                 _target = (T)(object)int.Parse( _node.GetAttribute( _column ) );
            else if( typeof(float) == typeof(T) )
                 _target = (T)(object)float.Parse( _node.GetAttribute( _column ) );
            else if( typeof(bool) == typeof(T) )
                 _target = (T)(object)bool.Parse( _node.GetAttribute( _column ) );
            else if( typeof(string) == typeof(T) )
                 _target = (T)(object)_node.GetAttribute( _column );
        }
        catch
        {
            _target = default(T);
        }
    }
    
    public static XmlNodeList GetNodeList( XmlNode _node, string _strListName )
    {
        var node = _node[_strListName];

        if( node == null )
            return null;
            
        return node.ChildNodes;
    }
}


public abstract class XmlAccess
{
    public bool ReadXml( string _strPath )
    {
        var xmlData = XmlUtil.ReadXml( _strPath );

        if( xmlData == null )
            return false;

        // A false result means only that the file was missing or could not be parsed; ReadXmlData
        // itself is not checked.
        ReadXmlData( xmlData );

        return true;
    }

    protected virtual void ReadXmlData( XmlNodeList nodes )
    {
    }

    public virtual bool WriteXml( string _strPath )
    {
        using( var writer = XmlUtil.WriteXml( _strPath ) )
        {
            WriteXmlData( writer );
            writer.Close();
        }

        return true;
    }

    protected virtual void WriteXmlData( XmlWriter writer )
    {
    }
}
