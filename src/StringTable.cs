using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// String records keyed by index; each holds the text in four languages. The first record with a
/// given index wins.
/// </summary>
public class StringTable
{
    SortedDictionary<int, StringRecord> m_recordList = new SortedDictionary<int, StringRecord>();

    public StringTable( string _filename )
    {
        GarderioUtil.ReadResFile( _filename, ReadDataDelegate );
    }

    public StringTable( List<Dictionary<string, string>> _data )
    {
        foreach ( Dictionary<string, string> data in _data )
        {
            AddRecord( new StringRecord( data ) );
        }
    }

    public SortedDictionary<int, StringRecord> getRecordList
    {
        get { return m_recordList; }
    }

    /// <summary>
    /// The language texts are shown in: the system language (StringRecord shows English for a
    /// language it does not hold).
    /// </summary>
    public SystemLanguage getStringType
    {
        get { return Application.systemLanguage; }
    }

    protected void AddRecord( StringRecord _record )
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
            AddRecord( new StringRecord( br ) );
        }
    }

    public void WriteDataDelegate( BinaryWriter bw )
    {
        bw.Write( m_recordList.Count );
        foreach ( KeyValuePair<int, StringRecord> item in m_recordList )
        {
            item.Value.Write( bw );
        }
    }

    public StringRecord GetRecord( int _index )
    {
        if ( !m_recordList.ContainsKey( _index ) )
        {
            return null;
        }
        return m_recordList[_index];
    }

    /// <summary>
    /// The text of _index in the current language; an empty string for an unknown index.
    /// </summary>
    public string GetText( int _index )
    {
        StringRecord record = GetRecord( _index );
        if ( null == record )
        {
            return string.Empty;
        }
        return record.strText;
    }
}
