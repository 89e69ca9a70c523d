/*
 * Reads and writes one skill row as three Int32 values, index, level then hitActionIdx, from
 * binary or a sheet row.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One skill level: the action its hit plays.
/// </summary>
public class SkillRecord
{
    public int index;
    public int level;
    public int hitActionIdx;

    public SkillRecord( BinaryReader br )
    {
        index = br.ReadInt32();
        level = br.ReadInt32();
        hitActionIdx = br.ReadInt32();
    }

    public SkillRecord( Dictionary<string, string> _data )
    {
        // The index column is required: a missing key or non-numeric text throws here instead of
        // falling back.
        index = int.Parse( _data["index"] );
        Converter.Convert( ref level, _data, "level" );
        Converter.Convert( ref hitActionIdx, _data, "hitActionIdx" );
    }

    /// <summary>
    /// Must keep the order the BinaryReader constructor reads, or every later record shifts.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( index );
        bw.Write( level );
        bw.Write( hitActionIdx );
    }
}
