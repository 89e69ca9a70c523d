/*
 * Keeps PontencyRecord entries in a map sorted by index, loaded from a binary resource file or
 * from parsed rows; both paths go through AddRecord. WriteDataDelegate writes the record count,
 * then each record in ascending index order, which is the layout ReadDataDelegate reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public  class PontencyTable
{
	private SortedDictionary<int, PontencyRecord> m_recordList = new SortedDictionary<int, PontencyRecord>();

	public PontencyTable(string _filename)
	{
		GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
	}

	public PontencyTable(List<Dictionary<string, string>> _data)
	{
		foreach (Dictionary<string, string> data in _data)
		{
			PontencyRecord tableData = new PontencyRecord(data);
			AddRecord(tableData);
		}
	}

	/// <summary>
	/// Ignores null and keeps the first record for any index, so later duplicates are dropped
	/// without notice.
	/// </summary>
	protected void AddRecord(PontencyRecord _record)
	{
		if (null == _record)
			return;

		if(m_recordList.ContainsKey(_record.index))
		{
			return;
		}

		m_recordList.Add(_record.index, _record);
	}

	public void WriteTable(string _filename)
	{
		GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
	}

	public void ReadDataDelegate(BinaryReader br)
	{
		int cnt = br.ReadInt32();
		for (int i = 0; i < cnt; ++i)
		{
			PontencyRecord tableData = new PontencyRecord(br);
			AddRecord(tableData);
		}
	}

	public void WriteDataDelegate(BinaryWriter bw)
	{
		bw.Write(m_recordList.Count);
		foreach (KeyValuePair<int, PontencyRecord> item in m_recordList)
		{
			item.Value.Write(bw);
		}
	}

	public PontencyRecord GetRecord(int _index)
	{
		if (!m_recordList.ContainsKey(_index))
		{
			return null;
		}

		return m_recordList[_index];
	}
}
