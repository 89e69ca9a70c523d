/*
 * Monster state that spawns another monster on the side away from its target. On entry it stops,
 * plays the bite action and turns toward a point one look distance away from the target. When the
 * animation-stop message arrives, it spawns a monster from its group at that point with its own
 * size, then returns to idle.
 */
using UnityEngine;

public class MobState_Spawn : MonsterFsm
{
    /// <summary>
    /// Non-null after a spawn that returned a monster. Enter then skips the bite, and Update
    /// returns to idle at once.
    /// </summary>
    EntityBase m_createEntity = null;

    public MobState_Spawn(MonsterEntity _entity)
        : base(_entity)
    {
        
    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        getEntity.getMover.Stop();

        if ( null == m_createEntity)
        {
            XcSingleton<ActionMgr>.Instance.BiteAction(getEntity);

            // Mirrors the target across this monster. For example, with the target 4 units east
            // and look distance 6, the point is 6 units west.
            Vector3 vTemp = getEntity.getMover.getPos - getEntity.getEntityAttack.getTargetEntity.getMover.getPos;
            vTemp = getEntity.getMover.getPos + (vTemp.normalized * getEntity.getLookDistance);

            getEntity.getMover.SetTargetRot(vTemp);
        }
    }


    public override void Update()
    {
        base.Update();

        if(null != m_createEntity)
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
        }
    }

    public override void End()
    {
        base.End();
    }

    public override void SetMsg(MsgBase _msg)
    {
        base.SetMsg(_msg);

        if (_msg.msgType == eMSG_TYPE.ANIMATION_STOP_RESULT)
        {
            if (null != getEntity.getEntityAttack.getTargetEntity)
            {
                Vector3 vTemp = getEntity.getMover.getPos - getEntity.getEntityAttack.getTargetEntity.getMover.getPos;
                vTemp = getEntity.getMover.getPos + (vTemp.normalized * getEntity.getLookDistance);

                m_createEntity = MonoSingletonBase<SpawnManager>.Instance.playerAroundSpawn.SpawnMonster(getMonsterEntity.getMonsterRecord.mobGroupIdx, vTemp, getEntity.getModel.getSize);

                getEntity.getMover.SetTargetRot(vTemp);
            }

            getEntity.SetState(eENTITY_FSM.IDLE);
        }
    }
}
