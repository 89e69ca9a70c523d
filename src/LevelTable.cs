/*
 * Holds level records in load order, from text rows or a binary file, and tracks the largest
 * record size. Records are found either by a 1-based level number or by an experience amount. The
 * experience lookup relies on the records being sorted by ascending exp.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class LevelTable
{
    List<LevelRecord> m_recordList = new List<LevelRecord>();
    /// <summary>
    /// Starts at 1.0, so maxSize is never below 1 even if every record is smaller.
    /// </summary>
    public float maxSize = 1.0f;

    public LevelTable(string _filename)
    {
        GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
    }

    public LevelTable(List<Dictionary<string, string>> _data)
    {
        foreach (Dictionary<string, string> data in _data)
        {
            LevelRecord record = new LevelRecord(data);
            if (maxSize < record.size)
            {
                maxSize = record.size;
            }
            m_recordList.Add(record);
        }
    }

    /// <summary>
    /// Returns the number of level records.
    /// </summary>
    public float getLevelCount { get { return m_recordList.Count; } }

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
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            LevelRecord record = new LevelRecord(br);
            if (maxSize < record.size)
            {
                maxSize = record.size;
            }
            m_recordList.Add(record);
        }
    }

    /// <summary>
    /// 쓰기
    /// </summary>
    /// <param name="bw"></param>
    public void WriteDataDelegate(BinaryWriter bw)
    {
        bw.Write(m_recordList.Count);
        foreach (LevelRecord record in m_recordList)
        {
            record.Write(bw);
        }
    }

    /// <summary>
    /// 경험치에 위치하는 레벨 레코드를 가져옴
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public LevelRecord GetRecord_exp(float exp)
    {
        // Returns the first record whose exp threshold is above the given amount. With thresholds
        // 100, 250 and 500, exp 120 gives the 250 record and exp 600 falls through to the last
        // record.
        foreach (LevelRecord record in m_recordList)
        {
            if (record.exp > exp)
            {
                return record;
            }
        }
        // On an empty table this index is -1 and the access throws.
        return m_recordList[m_recordList.Count - 1];
    }
    
    /// <summary>
    /// 인덱스에 위치하는 레벨 레코드를 가져옴
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public LevelRecord GetRecord(int _level)
    {
        // Levels are 1-based and out-of-range values are clamped. Level 0 or below gives the first
        // record, level 3 gives index 2, and anything past the end gives the last record.
        --_level;
        if (0 > _level)
        {
            return m_recordList[0];
        }
        if (m_recordList.Count <= _level)
        {
            return m_recordList[m_recordList.Count - 1];
        }
        return m_recordList[_level];
    }
}
