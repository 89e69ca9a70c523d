/*
 * Keeps MapGroupRecord entries in a map sorted by index, filled from a binary resource file or
 * from parsed rows. Both load paths skip a record whose index is already present, so the first one
 * wins. WriteDataDelegate writes the count, then each record in ascending index order, which is
 * the layout ReadDataDelegate reads back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MapGroupTable
{
	SortedDictionary < int, MapGroupRecord > m_recordList = new SortedDictionary<int, MapGroupRecord>();

	public MapGroupTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public MapGroupTable(List<Dictionary < string , string > > _data)
	{
		foreach(Dictionary < string , string > data in _data)
		{
			MapGroupRecord tableData = new MapGroupRecord(data);
			if( m_recordList.ContainsKey(tableData.index))
			{
				continue;
			}
			m_recordList.Add(tableData.index, tableData);
		}
	}

	public SortedDictionary<int, MapGroupRecord> getRecordList{get{return m_recordList;}}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			MapGroupRecord tableData = new MapGroupRecord(br);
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
		foreach ( KeyValuePair < int , MapGroupRecord > item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	/// <summary>
	/// A missing index returns null, so callers must check the result before using it.
	/// </summary>
	public MapGroupRecord GetRecord( int _index)
	{
		if( !m_recordList.ContainsKey(_index) )
		{
			//불러올 데이터가 없음
			return null;
		}

		return m_recordList[_index];
	}
}
