/*
 * Running state for monsters. Entry starts the run animation and dust and records the position.
 * Each update may aim the mover at the player and counts down a 3-second trick window that skips
 * the player check. If the monster has barely moved for over a second, it backs away 3 units.
 * Reaching the goal returns it to idle unless READY_HIT is queued, and End turns the dust off.
 */
using UnityEngine;

public class MobState_Run : MonsterFsm
{
    /// <summary>
    /// Seconds the monster has stayed within 0.01 of m_position.
    /// </summary>
    protected float m_time = 0.0f;
    /// <summary>
    /// Seconds left in the trick window, which starts at 3.
    /// </summary>
    protected float m_trickTime = 0.0f;
    /// <summary>
    /// While true the player check is skipped, so a goal set toward the player or a back-off is not
    /// replaced every frame.
    /// </summary>
    protected bool m_isTrick = false;
    /// <summary>
    /// Reference point for the stuck test, refreshed whenever the monster moves 0.01 or more.
    /// </summary>
    protected Vector3 m_position = Vector3.zero;

    public MobState_Run(MonsterEntity _entity)
        : base(_entity)
    {
        if (eMOB_CAT.OBJECT != getMonsterEntity.getMonsterRecord.mob_cat)
        {
            AiTargetHit_Monster ai = new AiTargetHit_Monster(_entity);
            ai.AddTargetList(eENTITY_TYPE.USER);
            AddAiLogic(ai);
        }
    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        XcSingleton<ActionMgr>.Instance.RunAction(getEntity, getEntity.moveAniSpeed);

        getEntity.getModel.SetShowDust(true);

        m_time = 0.0f;
        m_position = getEntity.getMover.getPos;

        m_isTrick = false;
        m_trickTime = 0.0f;
    }


    public override void Update()
    {
        base.Update();

        if(getMonsterEntity.isBossSpawn)
        {
            if(25.0f <= getMonsterEntity.spawnTime)
            {
                getMonsterEntity.SetState(eENTITY_FSM.DEATH);
                return;
            }
        }

        if (null != XcSingleton<GameLogicMgr>.Instance.getPlayer && false == m_isTrick)
        {
            // A stunned player is not chased further. Monsters already within attack distance go
            // idle, and the others keep their current move.
            if (XcSingleton<GameLogicMgr>.Instance.getPlayer.getFsmMgr.getCurState == eENTITY_FSM.STUN)
            {
                if (MathUtil.IsInDistance(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos, getEntity.getMover.getPos, getEntity.getAttackDistance))
                    getEntity.SetState(eENTITY_FSM.IDLE);

                return;
            }


            bool bMove = false;
            if (getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.trap)
            {
                bMove = true;
            }
            else if (getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.portal ||
                getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.boss_portal)
            {
                bMove = true;
            }
            else if (getEntity.getModel.getSize > XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getSize)
            {
                bMove = true;
            }

            if (bMove)
            {
                // The goal is the player's x and z at the monster's height, pulled back by the
                // full attack distance (Idle uses 70%). For example, attack distance 2 stops 2
                // units short.
                if (MathUtil.IsInDistance(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos, getEntity.getMover.getPos, getEntity.getLookDistance))
                {
                    Vector3 vGoalPos = getEntity.getMover.getPos;
                    vGoalPos.x = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.x;
                    vGoalPos.z = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.z;

                    Vector3 vMyPos = getEntity.getMover.getPos;
                    vGoalPos -= ((vGoalPos - vMyPos).normalized * getEntity.getAttackDistance);
                    getEntity.getMover.SetMove(vGoalPos);

                    bool bPortal = getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.portal ||
                        getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.boss_portal;

                    // Portals close in without the attack display, and every other approaching
                    // category shows it.
                    if (false == bPortal)
                    {
                        getEntity.getModel.SetShowAttack(true);
                    }

                    m_isTrick = true;
                    m_trickTime = 3.0f;
                    m_time = 0.0f;
                }
                else
                {
                    getEntity.getModel.SetShowAttack(false);
                }
            }
            else
            { 
                getEntity.getModel.SetShowAttack(false);
            }
        }


        if(m_isTrick)
        {
            m_trickTime -= Time.deltaTime;
            if(0.0f >= m_trickTime)
            {
                m_isTrick = false;
                m_trickTime = 0.0f;
            }
        }

        // Staying within 0.01 of the reference point for over 1 second sends the monster 3 units
        // backward along its facing. The trick window starts too, so the player check cannot
        // override the back-off.
        if(0.01f > MathUtil.GetDistance(getEntity.getMover.getPos, m_position))
        {
            m_time += Time.deltaTime;

            if (1.0f < m_time)
            {
                m_isTrick = true;
                m_trickTime = 3.0f;
                m_time = 0.0f;

                getEntity.getMover.SetMove(getEntity.getMover.getPos + getEntity.getMover.getRot * Vector3.back * 3.0f);

            }
        }
        else
        {
            m_time = 0.0f;
            m_position = getEntity.getMover.getPos;
        }

        // Reached on every update except the expired-boss-spawn and stunned-player returns.
        CheckShadow();

        Update_Boss();
    }

    public override void End()
    {
        base.End();

        getEntity.getModel.SetShowDust(false);
    }
    public override void SetMsg(MsgBase _msg)
    {
        base.SetMsg(_msg);

        if (null == _msg)
            return;

        // Reaching the goal ends the run, unless READY_HIT is already queued; in that case IDLE is
        // not set, so the queued state is kept.
        if (_msg.msgType == eMSG_TYPE.MOVE_STOP_RESULT)
        {
            if (getEntity.getFsmMgr.getNextState != eENTITY_FSM.READY_HIT)
            {
                getEntity.SetState(eENTITY_FSM.IDLE);
            }
        }
    }
}
