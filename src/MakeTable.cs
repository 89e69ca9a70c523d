/*
 * Describes records that pair a result item with required materials, gold amounts and a time, and
 * a MakeTable that keys them by index. The binary layout is seven scalar fields, a material count,
 * then an item index and a count for each material. Material and description lookups go through
 * TableMgr.Instance, so its item and string tables must be loaded first. The table keeps the first
 * record for each index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MakeMatData
{
	public int itemIdx;
	public int itemCount;

	/// <summary>
	/// Looks up this material's item in the global item table. The result depends on that table
	/// holding itemIdx.
	/// </summary>
	public ItemRecord GetItemRecord()
	{
		return TableMgr.Instance.itemTable.GetRecord(itemIdx);
	}
}

public class MakeRecord
{
	public int index;
	public int destIdx;
	public int resultItem;
	public int needGold;
	public int buyGold;
	public int sellGold;
	public float makeTime;

	public List<MakeMatData> needItemList = new List<MakeMatData>();

	public MakeRecord(BinaryReader br)
	{
		index			= br.ReadInt32();
		destIdx			= br.ReadInt32();
		resultItem		= br.ReadInt32();
		needGold		= br.ReadInt32();
		// sellGold is read before buyGold, the reverse of declaration order. Write uses the same
		// order, so the two must always change together.
		sellGold		= br.ReadInt32();
		buyGold			= br.ReadInt32();
		makeTime		= br.ReadSingle();

		int cnt = br.ReadInt32();
		for(int i = 0; i < cnt; ++i)
		{
			MakeMatData data = new MakeMatData();
			data.itemIdx  = br.ReadInt32();
			data.itemCount  = br.ReadInt32();
			needItemList.Add(data);
		}
	}

	public MakeRecord ( Dictionary<string , string> _data)
	{
		Converter.Convert <int> (ref index, _data, "index");
		Converter.Convert <int> (ref destIdx, _data, "destIdx");
		Converter.Convert <int> (ref resultItem, _data, "resultItem");
		Converter.Convert <int> (ref needGold, _data, "needGold");
		Converter.Convert <int> (ref sellGold, _data, "sellGold");
		Converter.Convert <int> (ref buyGold, _data, "buyGold");
		Converter.Convert <float> (ref makeTime, _data, "makeTime");
		// Exactly two material slots are read, from needItem_1/needCount_1 and
		// needItem_2/needCount_2. Both are added even when their index is 0, so a row with one
		// material still yields two entries.
		for(int i = 0;  i < 2; ++i)
		{
			MakeMatData data = new MakeMatData();
			Converter.Convert <int> (ref data.itemIdx, _data, "needItem_" + (i+1));
			Converter.Convert <int> (ref data.itemCount, _data, "needCount_" + (i+1));
			needItemList.Add (data);
		}
	}

	/// <summary>
	/// Resolves destIdx to text through the string table on every access; nothing is cached.
	/// </summary>
	public string getDest{get{return TableMgr.Instance.stringTable.GetText(destIdx);}}
	public void Write( BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write(destIdx);
		bw.Write(resultItem);
		bw.Write(needGold);
		bw.Write(sellGold);
		bw.Write(buyGold);
		bw.Write(makeTime);

		// The count written here lets the reader rebuild needItemList, however many entries it
		// holds.
		bw.Write(needItemList.Count);
		for(int i = 0 ; i < needItemList.Count; ++i)
		{
			bw.Write(needItemList[i].itemIdx);
			bw.Write(needItemList[i].itemCount);
		}
	}
}

public class MakeTable
{
	SortedDictionary < int, MakeRecord > m_recordList = new SortedDictionary<int, MakeRecord>();

	public MakeTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public MakeTable(List<Dictionary < string , string > > _data)
	{
		foreach(Dictionary < string , string > data in _data)
		{
			MakeRecord tableData = new MakeRecord(data);
			if( m_recordList.ContainsKey(tableData.index))
			{
				continue;
			}
			m_recordList.Add(tableData.index, tableData);
		}
	}

	public SortedDictionary<int, MakeRecord> getRecordList{get{return m_recordList;}}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			MakeRecord tableData = new MakeRecord(br);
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
		foreach ( KeyValuePair < int , MakeRecord > item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	public MakeRecord GetRecord( int _index)
	{
		if( !m_recordList.ContainsKey(_index) )
		{
			//불러올 데이터가 없음
			return null;
		}

		return m_recordList[_index];
	}
}
