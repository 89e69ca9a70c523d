/*
 * Stores a record's index, type, applied value and duration. Write and the binary constructor
 * share one field order: index, type as Int32, applyValue, durationTime. In the row constructor, a
 * missing column or non-numeric text throws for the three fields read with Int32.Parse.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

[Serializable]
public class PontencyRecord 
{
	public int index;
	public ePONTENCY_TYPE type;
	public int applyValue;
	public int durationTime;

	public PontencyRecord(BinaryReader br)
	{
		index = br.ReadInt32();
		type = (ePONTENCY_TYPE) br.ReadInt32();
		applyValue = br.ReadInt32();
		durationTime = br.ReadInt32();
	}

	public PontencyRecord(Dictionary<string, string> _data)
	{
		index = System.Int32.Parse(_data["index"]);
		Converter.Convert <ePONTENCY_TYPE>(ref type, _data, "type");
		applyValue = System.Int32.Parse(_data["applyValue"]);
		durationTime = System.Int32.Parse(_data["durationTime"]);
	}

	public void Write(BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write((Int32)type);
		bw.Write(applyValue);
		bw.Write(durationTime);
	}
}
