/*
 * Holds one item row. It can be built from a binary stream or from a column-name-to-text
 * dictionary, and Write emits exactly the fields the binary constructor reads, in the same order.
 * The sub type is stored as an int whose meaning depends on itemType. Display name and description
 * are looked up by index in the string table of the TableMgr singleton.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ItemRecord
{
    public int index;
    public int nameIdx, destIdx;

    public eITEM_TYPE itemType;
    public int itemSubType;
    public string iconImg, strPath, texPath;

    public int skillIdx, skillLevel;
    public float cooltime;

    /// <summary>
    /// Neither constructor nor Write sets these or maxCount, so they keep their defaults unless
    /// assigned elsewhere.
    /// </summary>
    public int needGold, buyCost, SellCost;

    public int maxCount;

    public eBUY_CAT pay_cat;
    public int rew_qua;

    /// <summary>
    /// 읽기
    /// </summary>
    public ItemRecord(BinaryReader br)
    {
        // This read order has to match Write field for field. Adding a field to only one side
        // shifts every value read after it.
        index = br.ReadInt32();
        nameIdx = br.ReadInt32();
        destIdx = br.ReadInt32();

        itemType = (eITEM_TYPE)br.ReadInt32();
        itemSubType = br.ReadInt32();
        iconImg = br.ReadString();
        strPath = br.ReadString();
        texPath = br.ReadString();
        
        skillIdx = br.ReadInt32();
        skillLevel = br.ReadInt32();
        cooltime = br.ReadSingle();

        pay_cat = (eBUY_CAT)br.ReadInt32();
        rew_qua = br.ReadInt32();
    }

    /// <summary>
    /// Tsv초기화
    /// </summary>
    /// <param name="_data"></param>
    public ItemRecord(Dictionary<string, string> _data)
    {
        // index and nameIdx are parsed directly, so a missing key throws KeyNotFoundException and
        // text that is not a number throws FormatException. The other numbers go through
        // Converter.
        index = int.Parse(_data["index"]);
        nameIdx = int.Parse(_data["nameIdx"]);

        Converter.Convert(ref destIdx, _data, "destIdx");
        itemType = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), _data["itemType"], ignoreCase: true);

        // The sub type text is parsed, ignoring case, against the enum that belongs to the item
        // type, then stored as int. Item types other than equip, use and etc leave itemSubType at
        // 0.
        switch (itemType)
        {
        case eITEM_TYPE.equip: { eEQUIP val = (eEQUIP)Enum.Parse(typeof(eEQUIP), _data["itemSubType"], ignoreCase: true); itemSubType = (int)val; } break;
        case eITEM_TYPE.use: { eUSE val = (eUSE)Enum.Parse(typeof(eUSE), _data["itemSubType"], ignoreCase: true); itemSubType = (int)val; } break;
        case eITEM_TYPE.etc: { eETC val = (eETC)Enum.Parse(typeof(eETC), _data["itemSubType"], ignoreCase: true); itemSubType = (int)val; } break;
        }

        // These three columns are read by direct indexing, so each must be present in the row.
        iconImg = _data["iconImg"];
        strPath = _data["strPath"];
        texPath = _data["texPath"];

        Converter.Convert(ref skillIdx, _data, "skillIdx");
        Converter.Convert(ref skillLevel, _data, "skillLevel");
        Converter.Convert(ref cooltime, _data, "cooltime");

        Converter.Convert(ref pay_cat, _data, "pay_cat");
        Converter.Convert(ref rew_qua, _data, "rew_qua");
    }

    /// <summary>
    /// 쓰기
    /// </summary>
    /// <param name="bw"></param>
    public virtual void Write(BinaryWriter bw)
    {
        bw.Write(index);
        bw.Write(nameIdx);
        bw.Write(destIdx);

        bw.Write((int)itemType);
        bw.Write(itemSubType);
        bw.Write(iconImg);
        bw.Write(strPath);
        bw.Write(texPath);

        bw.Write(skillIdx);
        bw.Write(skillLevel);
        bw.Write(cooltime);

        bw.Write((int)pay_cat);
        bw.Write(rew_qua);
    }

    /// <summary>
    /// This is a plain cast, so it only means an equip slot when itemType is equip.
    /// </summary>
    public eEQUIP getEquipType { get { return (eEQUIP)itemSubType; } }

    /// <summary>
    /// 설명 정보를 받아옴
    /// </summary>
    /// <returns></returns>
    public string GetDest()
    {
        // Returns an empty string while the string table has not been loaded.
        if (XcSingleton<TableMgr>.Instance.stringTable == null)
            return string.Empty;

        return XcSingleton<TableMgr>.Instance.stringTable.GetText(destIdx);
    }

    /// <summary>
    /// 이름 정보를 받아옴
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        if (XcSingleton<TableMgr>.Instance.stringTable == null)
            return string.Empty;

        return XcSingleton<TableMgr>.Instance.stringTable.GetText(nameIdx);
    }
}
