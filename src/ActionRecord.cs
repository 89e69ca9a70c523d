using System.Collections.Generic;
using System.IO;

/// <summary>
/// One action: the animation it plays, how long it lasts and when its hit lands (seconds).
/// </summary>
public class ActionRecord
{
    public int index;
    public string strAni = string.Empty;
    public float aniTime;
    public float attackTime;

    public ActionRecord( BinaryReader br )
    {
        index = br.ReadInt32();
        strAni = br.ReadString();
        aniTime = br.ReadSingle();
        attackTime = br.ReadSingle();
    }

    /// <summary>
    /// Sheet row (used by the table maker; ActionTable itself only reads the binary form).
    /// </summary>
    public ActionRecord( Dictionary<string, string> _data )
    {
        index = int.Parse( _data["index"] );
        Converter.Convert( ref strAni, _data, "strAni" );
        Converter.Convert( ref aniTime, _data, "aniTime" );
        Converter.Convert( ref attackTime, _data, "attackTime" );
    }

    public void Write( BinaryWriter bw )
    {
        bw.Write( index );
        bw.Write( strAni );
        bw.Write( aniTime );
        bw.Write( attackTime );
    }
}
