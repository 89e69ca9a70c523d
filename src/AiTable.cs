/*
 * Holds AI records in a map sorted by their index. Records load either from a binary resource file
 * through ReadDataDelegate or from parsed rows of named columns. Both paths skip a record whose
 * index is already present, so the first occurrence wins. WriteDataDelegate writes a count and
 * then each record in ascending index order, which is the layout ReadDataDelegate reads back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AiTable
{
	SortedDictionary < int, AiRecord > m_recordList = new SortedDictionary<int, AiRecord>();

	public AiTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public AiTable(List<Dictionary < string , string > > _data)
	{
		foreach(Dictionary < string , string > data in _data)
		{
			AiRecord tableData = new AiRecord(data);
			if( m_recordList.ContainsKey(tableData.index))
			{
				continue;
			}
			m_recordList.Add(tableData.index, tableData);
		}
	}

	public SortedDictionary<int, AiRecord> getRecordList{get{return m_recordList;}}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			AiRecord tableData = new AiRecord(br);
			if( m_recordList.ContainsKey( tableData.index ) )
			{
				continue;
			}
			m_recordList.Add( tableData.index , tableData );
		}
	}

	public void WriteDataDelegate(BinaryWriter bw)
	{
		bw.Write(m_recordList.Count);
		foreach ( KeyValuePair < int , AiRecord > item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	/// <summary>
	/// An absent index returns null rather than throwing, so callers must check the result.
	/// </summary>
	public AiRecord GetRecord( int _index)
	{
		if( !m_recordList.ContainsKey(_index) )
		{
			//불러올 데이터가 없음
			return null;
		}

		return m_recordList[_index];
	}
}
