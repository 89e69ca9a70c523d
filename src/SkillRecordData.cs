/*
 * A serializable pair that holds a skill index and a skill level.
 */
using System;
using UnityEngine;
using System.IO.Compression;
using System.Security.Cryptography;

[Serializable]
public class SkillRecordData
{
    public int skillIdx;
    public int skillLevel;

    public SkillRecordData(int _skillIdx, int _skillLevel)
    {
        skillIdx = _skillIdx;
        skillLevel = _skillLevel;
    }
}
