/*
 * Loads and saves a binary table of scene records keyed by string index. Each record holds three
 * action lists, begin, update and end, and each action is built from a type tag read for it.
 * SceneTable passes its read and write delegates to the GarderioUtil file helpers. The file holds
 * a version Int32, a record count, then the records, and writing emits them in the dictionary's
 * sorted key order. Records can be looked up, replaced or added after loading and then written
 * back with WriteTable.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

//=================================================================
//	Name: Scene
//=================================================================
public class SceneRecord
{
	public string	index;
	public List<ActionFsmBase>	m_beginActionList	= new List<ActionFsmBase>();
	public List<ActionFsmBase>	m_updateActionList	= new List<ActionFsmBase>();
	public List<ActionFsmBase>	m_endActionList		= new List<ActionFsmBase>();
	
	public SceneRecord() { }	
	/// <summary>
	/// Reads the index, then three action lists in the order begin, update, end. Each list is an
	/// Int32 count followed by that many actions, so this order must match the file layout.
	/// </summary>
	public SceneRecord(BinaryReader br) 
	{
		index = br.ReadString();
		int cnt = br.ReadInt32();
		for (var i=0; i<cnt; i++) {
			ReadActionFsmBase(br, m_beginActionList);
		}
		
		cnt = br.ReadInt32();
		for (var i=0; i<cnt; i++) {
			ReadActionFsmBase(br, m_updateActionList);
		}
		
		cnt = br.ReadInt32();
		for (var i=0; i<cnt; i++) {
			ReadActionFsmBase(br, m_endActionList);
		}
	}
	
	/// <summary>
	/// Reads an Int32 type tag and lets the matching action constructor read the rest of that
	/// action from the stream; only scene_state_change and ui_dlg_state are built here. For a file
	/// written by Write to read back, each action's Write output has to start with that same Int32
	/// tag.
	/// </summary>
	protected void ReadActionFsmBase(BinaryReader br, List<ActionFsmBase> _list)
	{
		eACTION_FSM	_type		= (eACTION_FSM)br.ReadInt32();
		ActionFsmBase	action	= null;
		
		switch (_type) {
		case eACTION_FSM.scene_state_change:
			action	= new SceneStateChange_ActionFsm(_type, br);
			break;
		case eACTION_FSM.ui_dlg_state:
			action	= new UIDlgState_ActionFsm(_type, br);
			break;
		}
		
		_list.Add(action);
	}
	
	/// <summary>
	/// Mirrors the reading constructor: the index, then each list as its count followed by its
	/// actions, in begin, update, end order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(index);

		bw.Write(m_beginActionList.Count);
		foreach (ActionFsmBase _data in m_beginActionList) {
			_data.Write(bw);
		}
		
		bw.Write(m_updateActionList.Count);
		foreach (ActionFsmBase _data in m_updateActionList) {
			_data.Write(bw);
		}		

		bw.Write(m_endActionList.Count);
		foreach (ActionFsmBase _data in m_endActionList) {
			_data.Write(bw);
		}
	}
}

public class SceneTable
{
	/// <summary>
	/// The default of 1 lasts only until a file is read; ReadDataDelegate overwrites it, and
	/// SetVersion changes what the next write stores.
	/// </summary>
	int	m_version							= 1;
	SortedDictionary<string, SceneRecord>	m_recordList	= new SortedDictionary<string, SceneRecord>();

		
	//-----------------------------------------------------------------
	/// <summary>
	/// Constructor
	/// </summary>
	//-----------------------------------------------------------------
	public SceneTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// get
	/// </summary>
	//-----------------------------------------------------------------
	public SortedDictionary<string, SceneRecord>	getRecordList
	{
		get { return m_recordList; }
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// get
	/// </summary>
	//-----------------------------------------------------------------
	public int getVersion
	{
		get { return m_version; }
	}	
	
	//-----------------------------------------------------------------
	/// <summary>
	/// Set
	/// </summary>
	//-----------------------------------------------------------------
	public void	SetVersion(int _version)
	{
		m_version	= _version;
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
		// The version comes first in the file, ahead of the record count.
		this.m_version	= br.ReadInt32();
		int cnt = br.ReadInt32();
		for (var i=0; i<cnt; i++) {
			// The record is fully built before the duplicate check, so its bytes are consumed and
			// the next record starts at the right position; a repeated index keeps the first
			// record and drops the later one.
			SceneRecord _data	= new SceneRecord(br);
			if (m_recordList.ContainsKey(_data.index))	continue;
			m_recordList.Add(_data.index, _data);
		}
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// WriteDataDelegate
	/// </summary>
	//-----------------------------------------------------------------
	public void WriteDataDelegate(BinaryWriter bw)
	{
		bw.Write(this.m_version);
		// The count is the dictionary size, which matches the number of records written below
		// because keys are unique.
		bw.Write(m_recordList.Count);
		foreach (KeyValuePair<string, SceneRecord> item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}
	
	//-----------------------------------------------------------------
	/// <summary>
	/// GetRecord
	/// </summary>
	//-----------------------------------------------------------------
	public SceneRecord GetRecord(string _index)
	{
		// A missing index returns null instead of throwing, so callers must check the result.
		if (!m_recordList.ContainsKey(_index))	return null;
		return m_recordList[_index];
	}

	//-----------------------------------------------------------------
	/// <summary>
	/// SetRecord
	/// </summary>
	//-----------------------------------------------------------------
	public void SetRecord(SceneRecord _record)
	{
		// Null is ignored; an existing index is overwritten, otherwise the record is added, so an
		// index never holds two records.
		if (_record == null)	return;
		if (m_recordList.ContainsKey(_record.index)) {
			m_recordList[_record.index]	= _record;
		}
		else {
			m_recordList.Add(_record.index, _record);	
		}
	}
}
