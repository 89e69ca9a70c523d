/*
 * A one-step monster state: after the base update it switches the entity straight back to idle, so
 * the hit ends on the first update after entry.
 */
using UnityEngine;

public class MobState_HitEnd : MonsterFsm
{
    public MobState_HitEnd(MonsterEntity _entity)
        : base(_entity)
    {

    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
    }

    public override void Update()
    {
        base.Update();

        getEntity.SetState(eENTITY_FSM.IDLE);
    }

    public override void SetMsg(MsgBase _msg)
    {
        base.SetMsg(_msg);
    }
}
