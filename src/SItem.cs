/*
 * Holder for one item instance's six integer fields; the full constructor copies each argument to
 * its field, and a second constructor hands a BinaryReader to ReadDataDelegate.
 */
using UnityEngine;
using System.IO;

public class SItem{
    public int index = 0;
    public int tableIdx = 0;
    public int count = 0;
    public int option_1 = 0;
    public int strength_level = 0;
    public int enchantIdx = 0;

    public SItem(int _index, int _tableIdx, int _count, int _option_1, int _strength_level, int _enchantIdx)
    {
        index = _index;
        tableIdx = _tableIdx;
        count = _count;
        option_1 = _option_1;
        strength_level = _strength_level;
        enchantIdx = _enchantIdx;
    }
    public SItem( BinaryReader br )
    {
        ReadDataDelegate( br );
    }
    public void ReadDataDelegate(BinaryReader br)
    {
        
    }
    public void WriteDataDelegate(BinaryWriter bw)
    {
        
    }
}
