/*
 * Serializes FSM action descriptors in binary. The base class writes its eACTION_FSM as an Int32,
 * and each subclass writes its own fields after calling base.Write. Each subclass reads those
 * fields back in the same order in its BinaryReader constructor. The base reader constructor reads
 * nothing, so the leading type value must already have been read and passed in as _actionFsm
 * before the right subclass is built. ActionStart is the per-type hook, and the bodies shown only
 * call base.
 */
using UnityEngine;
using System;
using System.IO;

public class ActionFsmBase
{
	public eACTION_FSM actionFsm;

	public ActionFsmBase(eACTION_FSM _actionFsm)
	{
		actionFsm = _actionFsm;
	}

	/// <summary>
	/// Reads nothing from br. The type that Write put first in the stream has already been read and
	/// arrives as _actionFsm.
	/// </summary>
	public ActionFsmBase(eACTION_FSM _actionFsm, BinaryReader br)
	{
		actionFsm = _actionFsm;
	}

	public virtual void Write(BinaryWriter bw)
	{
		bw.Write((Int32)actionFsm);
	}

	//여기서 타입별로 액션을 해준다
	public virtual void ActionStart()
	{
	}
}

public class SceneStateChange_ActionFsm : ActionFsmBase
{
	public string changeFsmState;

	public SceneStateChange_ActionFsm(eACTION_FSM _actionFsm) : base(_actionFsm)
	{
		
	}

	public SceneStateChange_ActionFsm(eACTION_FSM _actionFsm, BinaryReader br) : base(_actionFsm, br)
	{
		// Must mirror Write: the string follows the type Int32 in the stream.
		changeFsmState = br.ReadString();
	}

	public override void Write(BinaryWriter bw)
	{
		base.Write(bw);
		bw.Write(changeFsmState);
	}

	//여기서 타입별로 액션을 해준다
	public override void ActionStart()
	{
		base.ActionStart();
	}
}

public class UIDlgState_ActionFsm : ActionFsmBase
{
	public eUIDLG					uidlgType;
	public eACTION_EVENT			actionEvent;

	public UIDlgState_ActionFsm(eACTION_FSM _actionFsm) : base(_actionFsm)
	{
		
	}

	public UIDlgState_ActionFsm(eACTION_FSM _actionFsm, BinaryReader br) : base(_actionFsm, br)
	{
		// Must match the order in Write: dialog type, then event, both stored as Int32.
		uidlgType = (eUIDLG)br.ReadInt32();
		actionEvent = (eACTION_EVENT)br.ReadInt32();
	}

	public override void Write(BinaryWriter bw)
	{
		base.Write(bw);
		bw.Write((Int32)uidlgType);
		bw.Write((Int32)actionEvent);
	}

	//여기서 타입별로 액션을 해준다
	public override void ActionStart()
	{
		base.ActionStart();
	}

	public enum eACTION_EVENT
	{
		OPEN,
		CLOSE,
	}
}
