using System.Collections.Generic;
using System.IO;

/// <summary>
/// One map: its scene, whether it is the boss map, the spawn record it uses and the monster group
/// that spawns around the player.
/// </summary>
public class MapRecord
{
    public int index;
    public string strPath = string.Empty;   // scene name
    public bool boss;
    public int objectStartSize;
    public int spawnIdx;
    public int roundSpawnMobIdx;

    public MapRecord( BinaryReader br )
    {
        index = br.ReadInt32();
        strPath = br.ReadString();
        boss = br.ReadBoolean();
        objectStartSize = br.ReadInt32();
        spawnIdx = br.ReadInt32();
        roundSpawnMobIdx = br.ReadInt32();
    }

    public MapRecord( Dictionary<string, string> _data )
    {
        index = int.Parse( _data["index"] );
        Converter.Convert( ref strPath, _data, "strPath" );
        Converter.Convert( ref boss, _data, "boss" );
        Converter.Convert( ref objectStartSize, _data, "objectStartSize" );
        Converter.Convert( ref spawnIdx, _data, "spawnIdx" );
        Converter.Convert( ref roundSpawnMobIdx, _data, "roundSpawnMobIdx" );
    }

    public void Write( BinaryWriter bw )
    {
        bw.Write( index );
        bw.Write( strPath );
        bw.Write( boss );
        bw.Write( objectStartSize );
        bw.Write( spawnIdx );
        bw.Write( roundSpawnMobIdx );
    }
}
