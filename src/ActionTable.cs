/*
 * Keeps action records keyed by their index and loads or saves them as a binary resource through
 * GarderioUtil, which calls the read or write delegate below. The layout is a version int, a
 * record count, then each record as ActionRecord writes itself. Records stay sorted by index, so
 * saving writes them in ascending index order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ActionTable
{
    public const int                            version         = 1;

    private SortedDictionary<int, ActionRecord> m_recordList    = new SortedDictionary<int, ActionRecord>();

    public ActionTable( string _filename )
    {
        GarderioUtil.ReadResFile( _filename, ReadDataDelegate );
    }

    public void WriteTable( string _filename )
    {
        GarderioUtil.WriteResFile( _filename, WriteDataDelegate );
    }

    /// <summary>
    /// The leading version int is read but not checked. If the file holds several records with the
    /// same index, the first one read is kept and the later ones are skipped.
    /// </summary>
    public void ReadDataDelegate( BinaryReader br )
    {
        int tmpversion = br.ReadInt32();

        int count = br.ReadInt32();
        for ( int i = 0 ; i < count; i++ )
        {
            ActionRecord record = new ActionRecord( br );
            if ( m_recordList.ContainsKey( record.index ) )
            {
                continue;
            }

            m_recordList.Add( record.index, record );
        }
    }

    public void WriteDataDelegate( BinaryWriter bw )
    {
        // version
        bw.Write( version );

        bw.Write( m_recordList.Count );
        foreach ( KeyValuePair<int, ActionRecord> KVP in m_recordList )
        {
            KVP.Value.Write( bw );
        }
    }

    /// <summary>
    /// Returns null for an unknown index, so callers must check the result.
    /// </summary>
    public ActionRecord GetRecord( int _index )
    {
        if ( !m_recordList.ContainsKey( _index ) )
        {
            return null;
        }

        return m_recordList[_index];
    }

    /// <summary>
    /// A null record is ignored. A record whose index already exists replaces the stored one,
    /// whereas loading keeps the first.
    /// </summary>
    public void AddRecord( ActionRecord _record )
    {
        if ( _record == null )
        {
            return;
        }

        if ( m_recordList.ContainsKey( _record.index ) )
        {
            m_recordList[_record.index] = _record;
            return;
        }

        m_recordList.Add( _record.index, _record );
    }
}
