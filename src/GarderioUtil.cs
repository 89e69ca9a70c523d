using System.IO;
using UnityEngine;

/// <summary>
/// Binary table files: read from a Resources TextAsset, written under Application.dataPath/Resources.
/// </summary>
public class GarderioUtil
{
    public delegate void ReadDataDelegate( BinaryReader br );
    public delegate void WriteDataDelegate( BinaryWriter bw );

    /// <summary>
    /// Reads Resources/&lt;_filename&gt; (a .bytes TextAsset). A missing file calls nothing, so the
    /// table stays empty.
    /// </summary>
    public static void ReadResFile( string _filename, ReadDataDelegate _delegate )
    {
        TextAsset textAsset = ResUtil.LoadTextAsset( _filename );
        if ( null == textAsset || null == textAsset.bytes )
        {
            return;
        }

        using ( MemoryStream stream = new MemoryStream( textAsset.bytes ) )
        using ( BinaryReader br = new BinaryReader( stream ) )
        {
            _delegate( br );
        }
    }

    /// <summary>
    /// Writes Application.dataPath/Resources/&lt;_filename&gt;.bytes, creating its folder.
    /// </summary>
    public static void WriteResFile( string _filename, WriteDataDelegate _delegate )
    {
        string path = Application.dataPath + "/Resources/" + _filename + ".bytes";
        Directory.CreateDirectory( Path.GetDirectoryName( path ) );

        using ( FileStream stream = new FileStream( path, FileMode.Create, FileAccess.Write ) )
        using ( BinaryWriter bw = new BinaryWriter( stream ) )
        {
            _delegate( bw );
        }
    }
}
