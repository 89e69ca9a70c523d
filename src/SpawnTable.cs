/*
 * Loads and saves a binary table of spawn records keyed by int index. Each record holds a player
 * position and a list of SpawnData entries. SpawnTable hands its read and write delegates to
 * GarderioUtil. The file is a record count followed by the records, written in ascending index
 * order, and records can be fetched or replaced between loading and writing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

//=================================================================
//	Name: Spawn
//=================================================================
public class SpawnRecord
{
	public int	index;
	public Vector3	playerPos	= Vector3.zero;
	public List<SpawnData>	spawnList	= new List<SpawnData>();
	
	public SpawnRecord() { }	
	public SpawnRecord(BinaryReader br) 
	{
		// Layout: Int32 index, three floats for the player position x, y, z, an Int32 spawn count,
		// then that many SpawnData entries; Write emits the same order.
		index			= br.ReadInt32();
		playerPos.x		= br.ReadSingle();
		playerPos.y		= br.ReadSingle();
		playerPos.z		= br.ReadSingle();
		
		int cnt = br.ReadInt32();
		spawnList.Clear();
		
		for (var i=0; i<cnt; i++) {
			spawnList.Add(new SpawnData(br));
		}
	}
	
	public void Write(BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write(playerPos.x);
		bw.Write(playerPos.y);
		bw.Write(playerPos.z);
		bw.Write(spawnList.Count);
		for (var i=0; i<spawnList.Count; i++) {
			spawnList[i].Write(bw);
		}
	}
}

public class SpawnTable
{
	SortedDictionary<int, SpawnRecord>	m_recordList	= new SortedDictionary<int, SpawnRecord>();

		
	//-----------------------------------------------------------------
	/// <summary>
	/// Constructor
	/// </summary>
	//-----------------------------------------------------------------
	public SpawnTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// write table
	/// </summary>
	//-----------------------------------------------------------------
	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// ReadDataDelegate
	/// </summary>
	//-----------------------------------------------------------------
	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for (var i=0; i<cnt; i++) {
			// Each record is fully read before the duplicate check, which keeps the stream
			// aligned; a repeated index keeps the first record.
			SpawnRecord record	= new SpawnRecord(br);
			if (m_recordList.ContainsKey(record.index))	continue;
			m_recordList.Add(record.index, record);
		}
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// WriteDataDelegate
	/// </summary>
	//-----------------------------------------------------------------
	public void WriteDataDelegate(BinaryWriter bw)
	{
		// Unlike SceneTable there is no version field, so the file starts directly with the count.
		bw.Write(m_recordList.Count);
		foreach (KeyValuePair<int, SpawnRecord> item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// GetRecord
	/// </summary>
	//-----------------------------------------------------------------
	public SpawnRecord GetRecord(int _index)
	{
		// Returns null when the index is absent.
		if (!m_recordList.ContainsKey(_index))	return null;
		return m_recordList[_index];
	}

	//-----------------------------------------------------------------
	/// <summary>
	/// SetRecord
	/// </summary>
	//-----------------------------------------------------------------
	public void SetRecord(SpawnRecord _record)
	{
		// Null input is ignored; an existing index is replaced and a new one is added.
		if (_record == null)	return;
		if (m_recordList.ContainsKey(_record.index)) {
			m_recordList[_record.index]	= _record;
		}
		else {
			m_recordList.Add(_record.index, _record);	
		}
	}
}
