/*
 * Monster action state: entry stops the mover and plays the action animation, and the
 * animation-stop message returns the monster to idle.
 */
using UnityEngine;

public class MonState_Action : MonsterFsm
{
    public MonState_Action(MonsterEntity _entity)
        : base(_entity)
    {
        
    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        getEntity.getMover.Stop();

        XcSingleton<ActionMgr>.Instance.ActionAction(getEntity);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }

    public override void SetMsg(MsgBase _msg)
    {
        // Null messages are dropped before they reach the base handler.
        if (null == _msg)
            return;

        base.SetMsg(_msg);

        if (_msg.msgType == eMSG_TYPE.ANIMATION_STOP_RESULT)
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
        }
    }
}
