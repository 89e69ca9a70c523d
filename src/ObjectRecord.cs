using System.Collections.Generic;
using System.IO;

/// <summary>
/// One object table row (things the player eats that do not move).
/// </summary>
public class ObjectRecord : EntityRecord
{
    public ObjectRecord( BinaryReader br )
        : base( br )
    {
    }

    public ObjectRecord( Dictionary<string, string> _data )
        : base( _data )
    {
    }
}
