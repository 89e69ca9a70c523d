using System.Collections.Generic;
using System.IO;

/// <summary>
/// One monster table row: the entity columns plus its category and the group it spawns (boss).
/// </summary>
public class MonsterRecord : EntityRecord
{
    public eMOB_CAT mob_cat;
    public int mobGroupIdx;

    public MonsterRecord( BinaryReader br )
        : base( br )
    {
        mob_cat = (eMOB_CAT)br.ReadInt32();
        mobGroupIdx = br.ReadInt32();
    }

    public MonsterRecord( Dictionary<string, string> _data )
        : base( _data )
    {
        Converter.Convert( ref mob_cat, _data, "mob_cat" );
        Converter.Convert( ref mobGroupIdx, _data, "mobGroupIdx" );
    }

    public override void Write( BinaryWriter bw )
    {
        base.Write( bw );
        bw.Write( (int)mob_cat );
        bw.Write( mobGroupIdx );
    }
}
