/*
 * Holds map records keyed by index in a SortedDictionary, loaded either from a binary resource
 * file or from rows of string dictionaries. WriteDataDelegate writes an Int32 count followed by
 * each record's own serialisation in ascending index order, and ReadDataDelegate reads that same
 * layout back.
 */
using System.Collections.Generic;
using System.IO;

public class MapTable
{
    private SortedDictionary<int, MapRecord> m_recordList = new SortedDictionary<int, MapRecord>();

    public MapTable(string _filename)
    {
        GarderioUtil.ReadResFile(_filename, this.ReadDataDelegate);
    }

    public MapTable(List<Dictionary<string, string>> _data)
    {
        foreach (Dictionary<string, string> data in _data)
        {
            MapRecord mapRecord = new MapRecord(data);
            // When two rows share an index, the first one is kept and later ones are dropped; the
            // binary reader follows the same rule.
            if (!this.m_recordList.ContainsKey(mapRecord.index))
            {
                this.m_recordList.Add(mapRecord.index, mapRecord);
            }
        }
    }

    public SortedDictionary<int, MapRecord> getRecordList
    {
        get
        {
            return this.m_recordList;
        }
    }

    public void WriteTable(string _filename)
    {
        GarderioUtil.WriteResFile(_filename, this.WriteDataDelegate);
    }

    public void ReadDataDelegate(BinaryReader br)
    {
        int cnt = br.ReadInt32();
        for (int i = 0; i < cnt; i++)
        {
            MapRecord mapRecord = new MapRecord(br);
            if (!this.m_recordList.ContainsKey(mapRecord.index))
            {
                this.m_recordList.Add(mapRecord.index, mapRecord);
            }
        }
    }

    public void WriteDataDelegate(BinaryWriter bw)
    {
        bw.Write(this.m_recordList.Count);
        foreach (KeyValuePair<int, MapRecord> item in this.m_recordList)
        {
            item.Value.Write(bw);
        }
    }

    public MapRecord GetRecord(int _index)
    {
        if (!this.m_recordList.ContainsKey(_index))
        {
            return null;
        }
        return this.m_recordList[_index];
    }

    public MapRecord GetRecord_SceneName(string _sceneName)
    {
        foreach (KeyValuePair<int, MapRecord> item in this.m_recordList)
        {
            // Matches strPath ignoring case and returns the lowest-index match, or null when
            // nothing matches.
            if (string.Compare(item.Value.strPath, _sceneName, true) == 0)
            {
                return item.Value;
            }
        }
        return null;
    }
}
