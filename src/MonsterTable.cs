using System.Collections.Generic;
using System.IO;

/// <summary>
/// Monster records keyed by index and kept sorted by it, loaded from a binary resource file or from
/// sheet rows. The first record with a given index wins.
/// </summary>
public class MonsterTable
{
    SortedDictionary<int, MonsterRecord> m_recordList = new SortedDictionary<int, MonsterRecord>();

    public MonsterTable( string _filename )
    {
        GarderioUtil.ReadResFile( _filename, ReadDataDelegate );
    }

    public MonsterTable( List<Dictionary<string, string>> _data )
    {
        foreach ( Dictionary<string, string> data in _data )
        {
            AddRecord( new MonsterRecord( data ) );
        }
    }

    public SortedDictionary<int, MonsterRecord> getRecordList
    {
        get { return m_recordList; }
    }

    protected void AddRecord( MonsterRecord _record )
    {
        if ( null == _record || m_recordList.ContainsKey( _record.index ) )
        {
            return;
        }
        m_recordList.Add( _record.index, _record );
    }

    public void WriteTable( string _filename )
    {
        GarderioUtil.WriteResFile( _filename, WriteDataDelegate );
    }

    /// <summary>
    /// Layout is an Int32 record count followed by that many records.
    /// </summary>
    public void ReadDataDelegate( BinaryReader br )
    {
        int count = br.ReadInt32();
        for ( int i = 0; i < count; ++i )
        {
            AddRecord( new MonsterRecord( br ) );
        }
    }

    public void WriteDataDelegate( BinaryWriter bw )
    {
        bw.Write( m_recordList.Count );
        foreach ( KeyValuePair<int, MonsterRecord> item in m_recordList )
        {
            item.Value.Write( bw );
        }
    }

    /// <summary>
    /// Returns null for an unknown index.
    /// </summary>
    public MonsterRecord GetRecord( int _index )
    {
        if ( !m_recordList.ContainsKey( _index ) )
        {
            return null;
        }
        return m_recordList[_index];
    }
}
