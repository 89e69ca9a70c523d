/*
 * Loads item records keyed by their index, either from a binary resource file through GarderioUtil
 * or from a list of string dictionaries, and writes them back in the same binary layout. The
 * layout is an Int32 count followed by each record's own encoding in ascending index order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ItemTable {
    // Attribute...
    SortedDictionary<int, ItemRecord> m_recordList = new SortedDictionary<int, ItemRecord>();

    // Operation...
    public ItemTable( string _filename )
    {
        GarderioUtil.ReadResFile( _filename, ReadDataDelegate );
    }
    public ItemTable( List< Dictionary< string, string > > _data )
    {
        foreach( Dictionary<string, string> dic in _data )
        {
            ItemRecord record = new ItemRecord( dic );
            AddRecord( record );
        }   
    }

    public SortedDictionary<int, ItemRecord> getRecordList
    {
        get{ return m_recordList; }
    }
        
    protected void AddRecord( ItemRecord _record )
    {
        if( _record == null )
            return ;
        // The first record with an index wins; later duplicates and nulls are dropped without
        // notice.
        if( m_recordList.ContainsKey( _record.index ) )
            return ;
        m_recordList.Add( _record.index, _record );
    }

    public void WriteTable( string _filename )
    {
        GarderioUtil.WriteResFile( _filename, WriteDataDelegate );
    }
    public void ReadDataDelegate( BinaryReader br)
    {
        int tot_cnt = br.ReadInt32();
        for( int i = 0; i < tot_cnt; ++i )
        {
            ItemRecord record = new ItemRecord( br );
            AddRecord( record );
        }
    }
    public void WriteDataDelegate(BinaryWriter bw)
    {
        // The count is taken after duplicates were dropped, so it matches the records that follow.
        bw.Write( m_recordList.Count );
        foreach( KeyValuePair<int, ItemRecord> keyValue in m_recordList )
        {
            keyValue.Value.Write( bw );
        }
    }


    public ItemRecord GetRecord( int _index )
    {
        // Returns null for an unknown index.
        if( !m_recordList.ContainsKey( _index ) )
            return null;

        return m_recordList[_index];
    }

}
