/*
 * Holds skill records keyed by index and then by level; SortedDictionary keeps both in ascending
 * order. Records come either from a binary resource file, read through GarderioUtil with
 * ReadDataDelegate, or from a list of string dictionaries. WriteTable saves them back in the same
 * count-then-records layout. When an index and level pair repeats, the first record seen is kept.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class SkillTable
{
    SortedDictionary<int, SortedDictionary<int, SkillRecord>> m_recordList 
        = new SortedDictionary<int, SortedDictionary<int, SkillRecord>>();
    public SkillTable( string _filename )
    {
        GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
    }

    public SkillTable( List<Dictionary<string, string>> _data )
    {
        foreach( Dictionary<string, string> data in _data )
        {
            SkillRecord record  = new SkillRecord(data);
            AddRecord(record);
        }
    }
    /// <summary>
    /// 데이터 추가.
    /// </summary>
    /// <param name="_record"></param>
    protected void AddRecord(SkillRecord _record)
    {
		if( null == _record )
		{
			return;
		}


        // Only the first record for an index creates its inner dictionary, and later levels are
        // added to it. A repeated level is ignored instead of making Add throw.
        if (m_recordList.ContainsKey( _record.index ))
        {
            if (m_recordList[_record.index].ContainsKey(_record.level))        // 같은 레벨은 통과.
            {
                return;
            }
            m_recordList[_record.index].Add(_record.level, _record);
        }
        else
        {
            SortedDictionary<int, SkillRecord> secList = new SortedDictionary<int, SkillRecord>();
            secList.Add(_record.level, _record);
            m_recordList.Add(_record.index, secList);
        }
    }
    /// <summary>
    /// 파일 기록.
    /// </summary>
    /// <param name="_filename">파일 명.</param>
    public void WriteTable( string _filename )
    {
        GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
    }

    public void ReadDataDelegate(BinaryReader br)
    {
        // Records follow the 32-bit count back to back, so each SkillRecord read must leave the
        // reader at the start of the next record.
        Int32 size = br.ReadInt32();
        for (int i = 0; i < size; ++i)
        {
            SkillRecord record = new SkillRecord(br);
            AddRecord(record);
        }
    }

    public void WriteDataDelegate(BinaryWriter bw)
    {
        // The count is the total across all indices, so it matches the records written next. For
        // example, records (3,1), (1,2) and (1,1) are written as count 3, then (1,1), (1,2),
        // (3,1).
        int count = 0;
        foreach (KeyValuePair<int, SortedDictionary<int, SkillRecord>> pair in m_recordList)
        {
            count += pair.Value.Count;
        }
        bw.Write(count);
        foreach (KeyValuePair<int, SortedDictionary<int, SkillRecord>> pair in m_recordList)
        {
            foreach (KeyValuePair<int, SkillRecord> secPair in pair.Value)
            {
                secPair.Value.Write(bw);
            }
        }
    }

    /// <summary>
    /// Returns null when either the index or the level is absent.
    /// </summary>
    public SkillRecord GetRecord(int _index, int _level)
    {
        if (false == m_recordList.ContainsKey(_index))
        {
            return null;
        }
        if( false == m_recordList[_index].ContainsKey(_level))
        {
            return null;
        }

        return m_recordList[_index][_level];
        
    }

}
