/*
 * Defines records that pair a cost with a list of weighted prizes, and a table that keys those
 * records by index. The binary layout is index, cost category, cost amount, prize count, then
 * three Int32 values per prize; Write emits the same order. GetRandomGatchaData draws one prize
 * with a probability proportional to its prize_rate. The table keeps only the first record seen
 * for each index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GatchaData
{
	public int prize_cat;
	public int prize_num;
	public int prize_rate;
}

public class GatchaRecord
{
	public int index;
	public eBUY_CAT cost_cat;
	public int cost_amount;

	public List<GatchaData> dataList = new List<GatchaData>();

	public GatchaRecord( BinaryReader br)
	{
		index		= br.ReadInt32();
		cost_cat	= (eBUY_CAT) br.ReadInt32();
		cost_amount	= br.ReadInt32();

		int cnt = br.ReadInt32();
		for(int i = 0; i < cnt; ++i)
		{
			GatchaData data = new GatchaData();
			data.prize_cat  = br.ReadInt32();
			data.prize_num  = br.ReadInt32();
			data.prize_rate = br.ReadInt32();
			dataList.Add(data);
		}
	}

	public GatchaRecord ( Dictionary<string , string> _data)
	{
		// The record's index comes from the gatch_cat column, not from an index column.
		Converter.Convert <int> (ref index, _data, "gatch_cat");
		Converter.Convert <eBUY_CAT> (ref cost_cat, _data, "cost_cat");
		Converter.Convert <int> (ref cost_amount, _data, "cost_amount");
		// Scans prize slots 1 to 10. A slot whose prize_cat is 0 is skipped, so dataList holds
		// only the filled slots, in column order.
		for(int i = 0;  i < 10; ++i)
		{
			GatchaData data = new GatchaData();
			Converter.Convert <int> (ref data.prize_cat, _data, "prize_cat" + (i+1));
			Converter.Convert <int> (ref data.prize_num, _data, "prize_num" + (i+1));
			Converter.Convert <int> (ref data.prize_rate, _data, "prize_rate" + (i+1));

			if(0 == data.prize_cat)
				continue;
			dataList.Add (data);
		}
	}

	/// <summary>
	/// Weighted pick. For example, rates 10, 30 and 60 give a total of 100; a roll of 35 passes the
	/// running weights 10 and 40, so the second prize is returned.
	/// </summary>
	public GatchaData GetRandomGatchaData()
	{
		int total = 0;
		for(int i = 0; i < dataList.Count; ++i)
			total += dataList [i].prize_rate;

		int randValue = Random.Range (0, total);
		int weight = 0;
		for(int i = 0; i < dataList.Count; ++i)
		{
			weight += dataList [i].prize_rate;
			if (randValue < weight)
			{
				return dataList[i];
			}
		}

		// Fallback for when no running weight exceeds the roll, as when every rate is 0. It needs
		// at least one prize in dataList.
		return dataList [dataList.Count - 1];
	}

	public void Write( BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write((int)cost_cat);
		bw.Write(cost_amount);

		// The prize count comes before the triples so the BinaryReader constructor knows how many
		// to read.
		bw.Write(dataList.Count);
		for(int i = 0; i < dataList.Count; ++i)
		{
			bw.Write(dataList[i].prize_cat);
			bw.Write(dataList[i].prize_num);
			bw.Write(dataList[i].prize_rate);
		}
	}
}

public class GatchaTable
{
	SortedDictionary < int, GatchaRecord > m_recordList = new SortedDictionary<int, GatchaRecord>();

	public GatchaTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public GatchaTable(List<Dictionary < string , string > > _data)
	{
		foreach(Dictionary < string , string > data in _data)
		{
			GatchaRecord tableData = new GatchaRecord(data);
			if( m_recordList.ContainsKey(tableData.index))
			{
				continue;
			}
			m_recordList.Add(tableData.index, tableData);
		}
	}

	public SortedDictionary<int, GatchaRecord> getRecordList{get{return m_recordList;}}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			GatchaRecord tableData = new GatchaRecord(br);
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
		foreach ( KeyValuePair < int , GatchaRecord > item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	public GatchaRecord GetRecord( int _index)
	{
		if( !m_recordList.ContainsKey(_index) )
		{
			//불러올 데이터가 없음
			return null;
		}

		return m_recordList[_index];
	}
}
