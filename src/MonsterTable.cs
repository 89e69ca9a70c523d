/*
 * Builds MonsterRecords from a baked binary file or from sheet rows, passing EntityTable the
 * matching record constructor.
 */
using System.Collections.Generic;

/// <summary>
/// Monster records keyed by index.
/// </summary>
public class MonsterTable : EntityTable<MonsterRecord>
{
    public MonsterTable( string _filename )
        : base( _filename, br => new MonsterRecord( br ) )
    {
    }

    public MonsterTable( List<Dictionary<string, string>> _data )
        : base( _data, data => new MonsterRecord( data ) )
    {
    }
}
