using UnityEngine;

/// <summary>
/// The monster has been hit: it stops, and on its next update it dies when no HP is left, else it
/// goes back to IDLE.
/// </summary>
public class MobState_BeHit : MonsterFsm
{
    public MobState_BeHit(MonsterEntity _entity)
        : base(_entity)
    {

    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        getEntity.getMover.Stop();
    }

    public override void Update()
    {
        base.Update();

        if (0 >= getEntity.getEntityInfo.getHp.getValue)
        {
            getEntity.SetState(eENTITY_FSM.DEATH);
        }
        else
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
        }
    }
}
