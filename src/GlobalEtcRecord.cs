/*
 * Holds one setting value of type data_type together with its index and a TypeCode tag. The
 * constructors and Write handle only Int32, float, bool or string values: they check data_type at
 * runtime and cast through object. Write emits the TypeCode, then the index, then the value. The
 * reader constructor starts at the index, so the tag must be read first and passed in as _type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class GlobalEtcRecord < data_type >
{
	public int		index;
	public TypeCode type;
	public data_type data;

	public GlobalEtcRecord(TypeCode _type, BinaryReader br)
	{
		index = br.ReadInt32();
		type = _type;

		// If data_type is none of the four handled types, no branch matches and data keeps its
		// default value.
		if (typeof(Int32) == typeof(data_type))
		{
			data = (data_type)(object) br.ReadInt32();
		}
		else if (typeof(float) == typeof(data_type))
		{
			data = (data_type)(object) br.ReadSingle();
		}
		else if (typeof(bool) == typeof(data_type))
		{
			data = (data_type)(object) br.ReadBoolean();
		}
		else if (typeof(string) == typeof(data_type))
		{
			data = (data_type)(object) br.ReadString();
		}
	}

	public GlobalEtcRecord(TypeCode _type, Dictionary<string, string> _data)
	{
		index = System.Int32.Parse(_data["index"]);
		type = _type;

		if (typeof(Int32) == typeof(data_type))
		{
			data = (data_type)(object)System.Int32.Parse(_data["data"]);
		}
		else if (typeof(float) == typeof(data_type))
		{
			data = (data_type)(object)System.Single.Parse(_data["data"]);
		}
		else if (typeof(bool) == typeof(data_type))
		{
			data = (data_type)(object)System.Boolean.Parse(_data["data"]);
		}
		else if (typeof(string) == typeof(data_type))
		{
			data = (data_type)(object)_data["data"];
		}
	}

	public void Write(BinaryWriter bw)
	{
		bw.Write((Int32)type);
		bw.Write(index);

		if (typeof(Int32) == typeof(data_type))
		{
			bw.Write((Int32)(object)data);
		}
		else if (typeof(float) == typeof(data_type))
		{
			bw.Write((float)(object)data);
		}
		else if (typeof(bool) == typeof(data_type))
		{
			bw.Write((bool)(object)data);
		}
		else if (typeof(string) == typeof(data_type))
		{
			bw.Write((string)(object)data);
		}
	}
}
