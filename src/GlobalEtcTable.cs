/*
 * Stores global setting values keyed by index, in two sorted maps: one for ints and one for
 * floats. A table is built either from parsed text rows or from a binary resource file, and
 * WriteTable writes it back to that binary form. Each record's type code picks the map it goes to.
 * When an index repeats, the first record is kept. Lookups of a missing index return zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 전역변수를 관리하는 테이블
/// </summary>
public class GlobalEtcTable
{
    SortedDictionary<int, GlobalEtcRecord<int>> m_recordList_int = new SortedDictionary<int, GlobalEtcRecord<int>>();
    SortedDictionary<int, GlobalEtcRecord<float>> m_recordList_float = new SortedDictionary<int, GlobalEtcRecord<float>>();

    public GlobalEtcTable(string _filename)
    {
        GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
    }

    public GlobalEtcTable(List<Dictionary<string, string>> _data)
    {
        foreach (Dictionary<string, string> data in _data)
        {
            // The type starts as Int32. Rows whose type resolves to anything other than Int32 or
            // Single are skipped.
            System.TypeCode typeCode = System.TypeCode.Int32;
            Converter.Convert(ref typeCode, data, "type");

            switch (typeCode)
            {
            case System.TypeCode.Int32: AddRecord_int(new GlobalEtcRecord<int>(typeCode, data)); break;
            case System.TypeCode.Single: AddRecord_float(new GlobalEtcRecord<float>(typeCode, data)); break;
            }
        }
    }

    /// <summary>
    /// 파싱한 레코드를 리스트에 추가함
    /// </summary>
    protected void AddRecord_int(GlobalEtcRecord<int> _record)
    {
        // First one wins: a later record with the same index is ignored rather than replacing the
        // stored one.
        if (m_recordList_int.ContainsKey(_record.index))
            return;

        m_recordList_int.Add(_record.index, _record);
    }
    protected void AddRecord_float(GlobalEtcRecord<float> _record)
    {
        if (m_recordList_float.ContainsKey(_record.index))
            return;

        m_recordList_float.Add(_record.index, _record);
    }

    /// <summary>
    /// 파일에 데이터를 쓴다
    /// </summary>
    public void WriteTable(string _filename)
    {
        GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
    }

    /// <summary>
    /// 읽기
    /// </summary>
    /// <param name="br"></param>
    public void ReadDataDelegate(BinaryReader br)
    {
        //int
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            System.TypeCode typeCode = (System.TypeCode)br.ReadInt32();
            switch (typeCode)
            {
            case System.TypeCode.Int32: AddRecord_int(new GlobalEtcRecord<int>(typeCode, br)); break;
            case System.TypeCode.Single: AddRecord_float(new GlobalEtcRecord<float>(typeCode, br)); break;
            }
        }

        //float
        count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            System.TypeCode typeCode = (System.TypeCode)br.ReadInt32();
            switch (typeCode)
            {
            case System.TypeCode.Int32: AddRecord_int(new GlobalEtcRecord<int>(typeCode, br)); break;
            case System.TypeCode.Single: AddRecord_float(new GlobalEtcRecord<float>(typeCode, br)); break;
            }
        }
    }

    /// <summary>
    /// 쓰기
    /// </summary>
    /// <param name="bw"></param>
    public void WriteDataDelegate(BinaryWriter bw)
    {
        // Ints are written first and floats second, each block preceded by its count.
        // SortedDictionary enumerates in ascending index order, so the output order is the same
        // from run to run.
        bw.Write(m_recordList_int.Count);
        foreach (KeyValuePair<int, GlobalEtcRecord<int>> pair in m_recordList_int)
        {
            pair.Value.Write(bw);
        }

        bw.Write(m_recordList_float.Count);
        foreach (KeyValuePair<int, GlobalEtcRecord<float>> pair in m_recordList_float)
        {
            pair.Value.Write(bw);
        }
    }

    public int GetData_int(int _index)
    {
        // A missing index gives 0, which looks the same as a stored 0.
        if (!m_recordList_int.ContainsKey(_index))
            return 0;
        return m_recordList_int[_index].data;
    }
    public float GetData_float(int _index)
    {
        // A missing index gives 0.0f, which looks the same as a stored zero.
        if (!m_recordList_float.ContainsKey(_index))
            return 0.0f;
        return m_recordList_float[_index].data;
    }
}
