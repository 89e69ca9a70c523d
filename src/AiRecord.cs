/*
 * Holds one AI table row of three ints. It is read from a binary stream or from a key-value
 * dictionary, and written back to a stream.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class AiRecord
{

    public int index;

    public eAI_TYPE type;
    public int value;

    public AiRecord(BinaryReader br)
    {
        index = br.ReadInt32();
        type = (eAI_TYPE)br.ReadInt32();
        value = br.ReadInt32();
    }

    public AiRecord(Dictionary<string, string> _data)
    {
        Converter.Convert(ref index, _data, "index");
        Converter.Convert(ref type, _data, "type");
        Converter.Convert(ref value, _data, "value");
    }

    /// <summary>
    /// Writes the three ints in the same order the stream constructor reads them, so written
    /// records read back field for field.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(index);
        bw.Write((int)type);
        bw.Write(value);
    }
}
