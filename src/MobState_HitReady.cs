/*
 * Monster state that decides whether a hit goes ahead. Entry plays the run animation at the
 * rotation speed. Each update drops back to idle if the target is dead, already hit or stunned, if
 * this monster is an item, gold, peach or gold_change category, or if the two are farther apart
 * than their reaches added together. Otherwise it enters HIT once the target passes the sight
 * check or is within the target's own reach, and turns toward the target in the meantime.
 */
using UnityEngine;

public class MobState_HitReady : MonsterFsm
{
    public MobState_HitReady(MonsterEntity _entity)
        : base(_entity)
    {
        
    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        XcSingleton<ActionMgr>.Instance.RunAction(getEntity, getEntity.rotAniSpeed);
    }

    public override void Update()
    {
        base.Update();


        if (false == EntityBase.IsLife(getEntity.getEntityAttack.getTargetEntity))
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
            return; 
        }

        // Stun counts whether it is current or queued as the next state, so a target about to be
        // stunned is left alone.
        if (true == getEntity.getEntityAttack.getTargetEntity.isHitState ||
            getEntity.getEntityAttack.getTargetEntity.getFsmMgr.getCurState == eENTITY_FSM.STUN ||
            getEntity.getEntityAttack.getTargetEntity.getFsmMgr.getNextState == eENTITY_FSM.STUN)
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
            return;
        }


        if (eMOB_CAT.item == getMonsterEntity.getMonsterRecord.mob_cat ||
            eMOB_CAT.gold == getMonsterEntity.getMonsterRecord.mob_cat ||
            eMOB_CAT.peach == getMonsterEntity.getMonsterRecord.mob_cat ||
            eMOB_CAT.gold_change == getMonsterEntity.getMonsterRecord.mob_cat)
        {
            getEntity.SetState(eENTITY_FSM.IDLE);
            return;
        }

        float distance = MathUtil.GetDistance(getEntity.getMover.getPos, getEntity.getEntityAttack.getTargetEntity.getMover.getPos);
        // The range test uses both reaches added together. With reaches 2 and 3, a distance of 5
        // still passes and 5.1 gives up.
        if ((getEntity.getEntityAttack.getTargetEntity.getAttackDistance + getEntity.getAttackDistance) < distance)
        { 
            getEntity.SetState(eENTITY_FSM.IDLE);
            return;
        }

        Vector3 vTargetDir = (getEntity.getEntityAttack.getTargetEntity.getMover.getPos - getEntity.getMover.getPos).normalized;

        if (AiBase.IsSightDetect(getEntity.getMover.getPos, getEntity.getMover.getRot, getEntity.getEntityAttack.getTargetEntity.getMover.getPos))
        {
            getEntity.SetState(eENTITY_FSM.HIT);
        }
        else
        {
            // A target out of sight but inside its own attack reach still triggers the hit, so a
            // close target beside or behind the monster is not passed over.
            if (distance <= getEntity.getEntityAttack.getTargetEntity.getAttackDistance)
            {
                getEntity.SetState(eENTITY_FSM.HIT);
                return;
            }

            // Otherwise the monster turns toward the target by a step of rotSpeed × deltaTime, and
            // the sight check is tried again on the next update.
            getEntity.getMover.SetRot(Mover.GetRotateY(getEntity.getMover.getRot, vTargetDir, getEntity.getMover.getMover.getRotSpeed * Time.deltaTime));
        }
    }

    public override void End()
    {
        base.End();
    }

    /// <summary>
    /// Empty override: this state ignores messages, including the base handling.
    /// </summary>
    public override void SetMsg(MsgBase _msg)
    {

    }
}
