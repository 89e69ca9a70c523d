using System.Collections.Generic;
using System.IO;

/// <summary>
/// One level: the experience below which it holds, the player's size and speed rate, the wave
/// index (mapname) and the camera size.
/// </summary>
public class LevelRecord
{
    public int level;
    public float exp;
    public float size = 1.0f;
    public float chaspeedrate = 1.0f;
    public int mapname;
    public float cameraSize;

    public LevelRecord( BinaryReader br )
    {
        level = br.ReadInt32();
        exp = br.ReadSingle();
        size = br.ReadSingle();
        chaspeedrate = br.ReadSingle();
        mapname = br.ReadInt32();
        cameraSize = br.ReadSingle();
    }

    public LevelRecord( Dictionary<string, string> _data )
    {
        Converter.Convert( ref level, _data, "level" );
        Converter.Convert( ref exp, _data, "exp" );
        Converter.Convert( ref size, _data, "size" );
        Converter.Convert( ref chaspeedrate, _data, "chaspeedrate" );
        Converter.Convert( ref mapname, _data, "mapname" );
        Converter.Convert( ref cameraSize, _data, "cameraSize" );
    }

    public void Write( BinaryWriter bw )
    {
        bw.Write( level );
        bw.Write( exp );
        bw.Write( size );
        bw.Write( chaspeedrate );
        bw.Write( mapname );
        bw.Write( cameraSize );
    }
}
