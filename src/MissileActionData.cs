/*
 * Extends ActionData with a speed and a list of blast actions, which are serialized after the base
 * fields. Before each blast entry, the reader takes one Int32 as its eACTION_TYPE. It then
 * rebuilds every blast as a plain ActionData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MissileActionData : ActionData
{
	public float								speed = 1f;
	public List<ActionData>						blastList = new List<ActionData>();

	public MissileActionData(eACTION_TYPE _actionType) : base(_actionType)
	{
		
	}

	public MissileActionData(eACTION_TYPE _actionType, BinaryReader br) : base(_actionType, br)
	{
		speed = br.ReadSingle();
		int cnt = br.ReadInt32();
		for(int i = 0;i < cnt; ++i)
		{
			blastList.Add(new ActionData((eACTION_TYPE)br.ReadInt32(), br));
		}
	}

	public override void Write(BinaryWriter bw)
	{
		base.Write(bw);
		bw.Write(speed);
		bw.Write(blastList.Count);
		foreach(ActionData data in blastList)
		{
			data.Write(bw);
		}
	}
}
