/*
 * Stores a map group's index, gold cost and name-string index. The binary reader and Write share
 * that field order, and getName resolves nameIdx through the string table on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MapGroupRecord
{
	public int index;
	public int needGold;
	public int nameIdx;

	public MapGroupRecord(BinaryReader br)
	{
		index = br.ReadInt32();
		needGold = br.ReadInt32();
		nameIdx = br.ReadInt32();
	}

	public MapGroupRecord(Dictionary<string, string> _data)
	{
		index = System.Int32.Parse(_data["index"]);
		Converter.Convert <int>(ref needGold, _data, "needGold");
		nameIdx = System.Int32.Parse(_data["nameIdx"]);
	}

	public string getName{get{return TableMgr.Instance.stringTable.GetText(nameIdx);}}

	public void Write(BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write(needGold);
		bw.Write(nameIdx);
	}
}
