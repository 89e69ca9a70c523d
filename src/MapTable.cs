public class MapTable
{
    private System.Collections.Generic.SortedDictionary<int, MapRecord> m_recordList = new System.Collections.Generic.SortedDictionary<int, MapRecord>();

    public MapTable(string _filename)
    {
        GarderioUtil.ReadResFile(_filename, new GarderioUtil.ReadDataDelegate(this.ReadDataDelegate));
    }

    public MapTable(System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> _data)
    {
        foreach (System.Collections.Generic.Dictionary<string, string> v in _data)
        {
            MapRecord mapRecord = new MapRecord(v);
            if (!this.m_recordList.ContainsKey(mapRecord.index))
            {
                this.m_recordList.Add(mapRecord.index, mapRecord);
            }
        }
    }

    public System.Collections.Generic.SortedDictionary<int, MapRecord> getRecordList
    {
        get
        {
            return this.m_recordList;
        }
    }

    public void WriteTable(string _filename)
    {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(this.WriteDataDelegate));
    }

    public void ReadDataDelegate(System.IO.BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            MapRecord mapRecord = new MapRecord(br);
            if (!this.m_recordList.ContainsKey(mapRecord.index))
            {
                this.m_recordList.Add(mapRecord.index, mapRecord);
            }
        }
    }

    public void WriteDataDelegate(System.IO.BinaryWriter bw)
    {
        bw.Write(this.m_recordList.Count);
        foreach (System.Collections.Generic.KeyValuePair<int, MapRecord> keyValuePair in this.m_recordList)
        {
            keyValuePair.Value.Write(bw);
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

    public MapRecord GetRecord_SceneName(string _index)
    {
        foreach (System.Collections.Generic.KeyValuePair<int, MapRecord> keyValuePair in this.m_recordList)
        {
            if (string.Compare(keyValuePair.Value.strPath, _index, true) == 0)
            {
                return keyValuePair.Value;
            }
        }
        return null;
    }
}
