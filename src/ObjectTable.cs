/*
 * Builds ObjectRecords from a baked binary file or from sheet rows; EntityTable does the reading
 * and keying.
 */
using System.Collections.Generic;

/// <summary>
/// Object records keyed by index.
/// </summary>
public class ObjectTable : EntityTable<ObjectRecord>
{
    public ObjectTable( string _filename )
        : base( _filename, br => new ObjectRecord( br ) )
    {
    }

    public ObjectTable( List<Dictionary<string, string>> _data )
        : base( _data, data => new ObjectRecord( data ) )
    {
    }
}
