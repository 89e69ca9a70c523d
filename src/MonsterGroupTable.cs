/*
 * Defines groups of entries, each holding an entity type, a table index and a rate;
 * MonsterGroupTable keys the groups by index. Groups load from a binary stream or from a row with
 * up to twenty mob, type and rate column sets. Both random pickers pass a rate list to
 * GameDefine.GetRandomRate and use the returned position. GetRandomIdx_no_item first drops entries
 * whose monster record is missing or in the item category, so its positions refer to the filtered
 * list. The table keeps the first group for each index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PrizeData
{
	public int again_prize_cat;	// 해당 등급의 프리젠트 
	public int again_prize_num; // 몇개 있는지
	public int again_quan; // 몇개 있는지
	public int again_rate; // 나올 확률	 낮은 쪽이 레어
}

public class MonsterGroupData
{
	public eENTITY_TYPE entityType;	//몬스터 or 근성
	public int tableIdx;	// 테이블 인덱스
	public int rate;	//해당 인덱스 나올 확률
}

public class MonsterGroupRecord
{
	public int						index;
	public List<MonsterGroupData>	monsterList = new List<MonsterGroupData>();

	public MonsterGroupRecord(BinaryReader br)
	{
		index = br.ReadInt32();
		int cnt = br.ReadInt32();
		monsterList.Clear();
		for (int i = 0; i < cnt; ++i)
		{
			MonsterGroupData data = new MonsterGroupData();
			data.entityType = (eENTITY_TYPE)br.ReadInt32();
			data.tableIdx	= br.ReadInt32();
			data.rate		= br.ReadInt32();
			monsterList.Add(data);
		}
	}

	public MonsterGroupRecord(Dictionary<string, string> _data)
	{
		// The group key comes from the group_code column.
		index = int.Parse(_data["group_code"]);
		// Scans slots 1 to 20. A slot whose mob column yields 0 is skipped, so monsterList holds
		// only the filled slots, in column order.
		for (int i = 1; i <= 20; ++i)
		{
			int idx = 0;
			Converter.Convert<int>(ref idx, _data, string.Format("mob{0}", i));

			if (0 == idx)
				continue;

			MonsterGroupData data = new MonsterGroupData();
			data.tableIdx = idx;
			Converter.Convert<eENTITY_TYPE>(ref data.entityType, _data, string.Format("type{0}", i));
			Converter.Convert<int>(ref data.rate, _data, string.Format("rate{0}", i));

			
			monsterList.Add(data);
		}
	}

	public MonsterGroupData	GetRandomIdx_no_item()
	{
		if (0 == monsterList.Count)
			return null;

		// These two lists stay aligned: position k in popRateList is the rate of
		// pop_monsterList[k]. That alignment is what lets the returned position be used as an
		// index.
		List<MonsterGroupData> pop_monsterList = new List<MonsterGroupData>();
		List<int> popRateList = new List<int>();
		for (int i = 0; i < monsterList.Count; i++)
		{
			MonsterRecord mon = TableMgr.Instance.monsterTable.GetRecord(monsterList[i].tableIdx);
			if (mon == null)
				continue;

			if (mon.mob_cat == eMOB_CAT.item)
				continue;

			pop_monsterList.Add(monsterList[i]);
			popRateList.Add(monsterList[i].rate);
		}

		int random	= GameDefine.GetRandomRate(popRateList);
		// Any returned position past the end of the filtered list gives no result.
		if (pop_monsterList.Count <= random)
			return null;

		return pop_monsterList [random];
	}

	public MonsterGroupData	GetRandomIdx()
	{
		if (0 == monsterList.Count)
			return null;

		List<int> rateList = new List<int>();
		for (int i = 0; i < monsterList.Count; i++)
		{
			rateList.Add(monsterList[i].rate);
		}

		int random	= GameDefine.GetRandomRate(rateList);
		// Same bounds check as above, applied to the unfiltered monsterList.
		if (monsterList.Count <= random)
			return null;

		return monsterList [random];
	}

	public void Write(BinaryWriter bw)
	{
		bw.Write(index);
		// The count is written before the entries so the reader knows how many triples follow; the
		// entity type is stored as its int value.
		bw.Write(monsterList.Count);
		for (int i = 0; i < monsterList.Count; i++)
		{
			bw.Write((int)monsterList[i].entityType);
			bw.Write(monsterList[i].tableIdx);
			bw.Write(monsterList[i].rate);
		}
	}
}

public class MonsterGroupTable
{
	SortedDictionary < int, MonsterGroupRecord > m_recordList = new SortedDictionary<int, MonsterGroupRecord>();

	public MonsterGroupTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public MonsterGroupTable(List<Dictionary < string , string > > _data)
	{
		foreach(Dictionary < string , string > data in _data)
		{
			MonsterGroupRecord tableData = new MonsterGroupRecord(data);
			if( m_recordList.ContainsKey(tableData.index))
			{
				continue;
			}
			m_recordList.Add(tableData.index, tableData);
		}
	}

	public SortedDictionary<int, MonsterGroupRecord> getRecordList{get{return m_recordList;}}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			MonsterGroupRecord tableData = new MonsterGroupRecord(br);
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
		foreach ( KeyValuePair < int , MonsterGroupRecord > item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	public MonsterGroupRecord GetRecord( int _index)
	{
		if( !m_recordList.ContainsKey(_index) )
		{
			//불러올 데이터가 없음
			return null;
		}

		return m_recordList[_index];
	}
}
