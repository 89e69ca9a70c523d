using System.Collections.Generic;
using System.IO;

/// <summary>
/// Monster or object records keyed by index and kept sorted by it, loaded from a binary resource
/// file or from sheet rows. The first record with a given index wins.
/// </summary>
public class EntityTable<T> where T : EntityRecord
{
    SortedDictionary<int, T> m_recordList = new SortedDictionary<int, T>();
    System.Func<BinaryReader, T> m_reader;

    protected EntityTable( string _filename, System.Func<BinaryReader, T> _reader )
    {
        m_reader = _reader;
        GarderioUtil.ReadResFile( _filename, ReadDataDelegate );
    }

    protected EntityTable( List<Dictionary<string, string>> _data, System.Func<Dictionary<string, string>, T> _maker )
    {
        foreach ( Dictionary<string, string> data in _data )
        {
            AddRecord( _maker( data ) );
        }
    }

    public SortedDictionary<int, T> getRecordList
    {
        get { return m_recordList; }
    }

    protected void AddRecord( T _record )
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
            AddRecord( m_reader( br ) );
        }
    }

    public void WriteDataDelegate( BinaryWriter bw )
    {
        bw.Write( m_recordList.Count );
        foreach ( KeyValuePair<int, T> item in m_recordList )
        {
            item.Value.Write( bw );
        }
    }

    /// <summary>
    /// Returns null for an unknown index.
    /// </summary>
    public T GetRecord( int _index )
    {
        if ( !m_recordList.ContainsKey( _index ) )
        {
            return null;
        }
        return m_recordList[_index];
    }
}
