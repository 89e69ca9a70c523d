/*
 * Holds a weapon's table index and level as two public fields.
 */
using UnityEngine;

public class WeaponData
{
    public int tableIndex;
    public int level;
}
