/*
 * Describes one spawn entry. The first group of fields is persisted through the binary constructor
 * and Write, in matching order. The second group is runtime state that is never written.
 */
using System.IO;
using UnityEngine;

public class SpawnData
{
    public eENTITY_TYPE entityType;
    public int entityIdx;

    public Vector3 pos;

    public float appearTime;
    public bool isAppearTime;
    public bool isBoss;

    public EntityBase spawnEntity;
    public float time;
    public bool isSpawn;
    public bool isLock;

    public SpawnData()
    {
    }
    public SpawnData(BinaryReader br)
    {
        entityType = (eENTITY_TYPE)br.ReadInt32();
        entityIdx = br.ReadInt32();

        // The position is stored as three separate floats, in x, y, z order, the same order Write
        // uses.
        pos.x = br.ReadSingle();
        pos.y = br.ReadSingle();
        pos.z = br.ReadSingle();

        appearTime = br.ReadSingle();
        isAppearTime = br.ReadBoolean();
        isBoss = br.ReadBoolean();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write((int)entityType);
        bw.Write(entityIdx);
        bw.Write(pos.x);
        bw.Write(pos.y);
        bw.Write(pos.z);

        bw.Write(appearTime);
        bw.Write(isAppearTime);
        bw.Write(isBoss);
    }
}
