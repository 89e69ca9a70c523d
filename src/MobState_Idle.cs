/*
 * Idle state for monsters that also chooses where each one wanders next. On each update,
 * RandomMove can return early (dead, TRAP or READY_HIT queued, boss outside play, expired boss
 * spawn). Otherwise it chases the player when this monster may approach and the player is within
 * look distance, or it picks a random point around the spawn position. A point more than 1 unit
 * away goes to the mover and the state switches to RUN; otherwise only the boss update runs.
 */
using UnityEngine;

public class MobState_Idle : MonsterFsm
{
    /// <summary>
    /// Seconds idled since entry; only boss-edit entities advance and check it.
    /// </summary>
    float m_idleTime = 0.0f;
    /// <summary>
    /// Threshold for m_idleTime. It is not reset on entry, so only the first wait uses the starting
    /// value.
    /// </summary>
    float m_maxIdleTime = 3.0f;

    public MobState_Idle(MonsterEntity _entity)
        : base(_entity)
    {
        // Objects get no AI. Every other category registers a hit AI that targets users.
        if (eMOB_CAT.OBJECT != getMonsterEntity.getMonsterRecord.mob_cat)
        {
            AiTargetHit_Monster ai = new AiTargetHit_Monster(_entity);
            ai.AddTargetList(eENTITY_TYPE.USER);
            AddAiLogic(ai);
        }
    }


    /// <summary>
    /// Only the idle timer restarts, so a boss-edit entity waits out m_maxIdleTime on each entry:
    /// 3 seconds at first, then the 10–30 seconds picked with its last wander point.
    /// </summary>
    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        m_idleTime = 0.0f;

        getEntity.getMover.Stop();

         XcSingleton<ActionMgr>.Instance.IdleAction(getEntity);  

    }


    public override void Update()
    {
        base.Update();

        RandomMove();
    }

    public override void End()
    {
        base.End();
    }

    public override void SetMsg(MsgBase _msg)
    {
    }

    protected void RandomMove()
    {
        // No wandering while dead or while a TRAP or READY_HIT transition is queued, so this pick
        // cannot overwrite that next state.
        if (false == EntityBase.IsLife(getEntity))
            return;
        else if (eENTITY_FSM.TRAP == getEntity.getFsmMgr.getNextState ||
                eENTITY_FSM.READY_HIT == getEntity.getFsmMgr.getNextState)
            return;


        // Bosses stay put until the logic manager is in its play state. Boss-spawned monsters die
        // once spawnTime reaches 25, the same cutoff RUN uses.
        if (getMonsterEntity.isBoss)
        {
            if (XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState != eLOGIC_STATE.play)
                return;
        }
        else if (getMonsterEntity.isBossSpawn)
        {
            if(25.0f <= getMonsterEntity.spawnTime)
            {
                getMonsterEntity.SetState(eENTITY_FSM.DEATH);
                return;
            }
        }

        Vector3 vRandPos = getEntity.getSpawnPosition;
        // Default wander radius, redrawn on every call. Boss-edit entities replace it with a value
        // from 2 to 3.
        float fradius = UnityEngine.Random.Range(5.0f, 10.0f);

        bool bMove = false;

        // bMove marks monsters allowed to approach the player: traps, portals, boss portals, and
        // any monster whose model is bigger than the player's.
        if (getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.trap)
        {
            bMove = true;
        }
        else if (getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.portal ||
            getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.boss_portal)
        {
            bMove = true;
        }
        else if (null != XcSingleton<GameLogicMgr>.Instance.getPlayer &&
            getEntity.getModel.getSize > XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getSize)
        {
            bMove = true;
        }

        // Boss-edit entities ignore the player. They pick a new point within ±radius of the spawn
        // on both x and z only when the idle timer runs out.
        if (getMonsterEntity.isBossEdit)
        {
            m_idleTime += Time.deltaTime;

            if (m_idleTime < m_maxIdleTime)
                return;

            m_maxIdleTime = UnityEngine.Random.Range(10.0f, 30.0f);
            m_idleTime = 0.0f;

            fradius = UnityEngine.Random.Range(2.0f, 3.0f);

            vRandPos.x = UnityEngine.Random.Range(getEntity.getSpawnPosition.x - fradius, getEntity.getSpawnPosition.x + fradius);
            vRandPos.z = UnityEngine.Random.Range(getEntity.getSpawnPosition.z - fradius, getEntity.getSpawnPosition.z + fradius);
        }
        else if (null != XcSingleton<GameLogicMgr>.Instance.getPlayer && bMove)
        {
            // Within look distance the goal is the player's x and z at the monster's own height,
            // pulled back by 70% of the attack distance. For example, with the player 10 units
            // away and attack distance 2, the goal is 1.4 short of the player and 8.6 from the
            // monster.
            if (MathUtil.IsInDistance(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos, getEntity.getMover.getPos, getEntity.getLookDistance))
            {
                vRandPos = getEntity.getMover.getPos;
                vRandPos.x = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.x;
                vRandPos.z = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.z;

                Vector3 vMyPos = getEntity.getMover.getPos;
                vRandPos -= ((vRandPos - vMyPos).normalized * getEntity.getAttackDistance * 0.7f);
                getEntity.getMover.SetMove(vRandPos);
                // RUN is entered directly here, bypassing the 1-unit minimum check at the end.
                getEntity.SetState(eENTITY_FSM.RUN);
                return;
            }
            else
            {
                // The int overload of Random.Range(1, 6) yields 1 to 5. Case 1 moves on x only, 2
                // on z only, 3 and 4 along the two diagonals, and 5 on both axes. No axis offset
                // exceeds the radius.
                int rand = UnityEngine.Random.Range(1, 6);
                switch (rand)
                {
                    case 1:
                        vRandPos.x = UnityEngine.Random.Range(getEntity.getSpawnPosition.x - fradius, getEntity.getSpawnPosition.x + fradius);
                        break;
                    case 2:
                        vRandPos.z = UnityEngine.Random.Range(getEntity.getSpawnPosition.z - fradius, getEntity.getSpawnPosition.z + fradius);
                        break;
                    case 3:
                        // The diagonal offset uses a signed random length, so one case covers both
                        // directions of its diagonal. y is reset to the spawn height.
                        Vector3 newPos = getEntity.getSpawnPosition + new Vector3(1, 0, 1);
                        Vector3 vTemp = newPos - getEntity.getSpawnPosition;
                        vRandPos = getEntity.getSpawnPosition + vTemp.normalized * UnityEngine.Random.Range(-fradius, fradius);
                        vRandPos.y = getEntity.getSpawnPosition.y;
                        break;
                    case 4:
                        Vector3 newPos1 = getEntity.getSpawnPosition + new Vector3(-1, 0, 1);
                        Vector3 vTemp1 = newPos1 - getEntity.getSpawnPosition;
                        vRandPos = getEntity.getSpawnPosition + vTemp1.normalized * UnityEngine.Random.Range(-fradius, fradius);
                        vRandPos.y = getEntity.getSpawnPosition.y;
                        break;
                    case 5:
                    default:
                        vRandPos.x = UnityEngine.Random.Range(getEntity.getSpawnPosition.x - fradius, getEntity.getSpawnPosition.x + fradius);
                        vRandPos.z = UnityEngine.Random.Range(getEntity.getSpawnPosition.z - fradius, getEntity.getSpawnPosition.z + fradius);
                        break;
                }
            }
        }
        else
        {
            // Same five-way pick as above, used when there is no player or this monster may not
            // approach.
            int rand = UnityEngine.Random.Range(1, 6);
            switch (rand)
            {
                case 1:
                    vRandPos.x = UnityEngine.Random.Range(getEntity.getSpawnPosition.x - fradius, getEntity.getSpawnPosition.x + fradius);
                    break;
                case 2:
                    vRandPos.z = UnityEngine.Random.Range(getEntity.getSpawnPosition.z - fradius, getEntity.getSpawnPosition.z + fradius);
                    break;
                case 3:
                    Vector3 newPos = getEntity.getSpawnPosition + new Vector3(1, 0, 1);
                    Vector3 vTemp = newPos - getEntity.getSpawnPosition;
                    vRandPos = getEntity.getSpawnPosition + vTemp.normalized * UnityEngine.Random.Range(-fradius, fradius);
                    vRandPos.y = getEntity.getSpawnPosition.y;
                    break;
                case 4:
                    Vector3 newPos1 = getEntity.getSpawnPosition + new Vector3(-1, 0, 1);
                    Vector3 vTemp1 = newPos1 - getEntity.getSpawnPosition;
                    vRandPos = getEntity.getSpawnPosition + vTemp1.normalized * UnityEngine.Random.Range(-fradius, fradius);
                    vRandPos.y = getEntity.getSpawnPosition.y;
                    break;
                case 5:
                default:
                    vRandPos.x = UnityEngine.Random.Range(getEntity.getSpawnPosition.x - fradius, getEntity.getSpawnPosition.x + fradius);
                    vRandPos.z = UnityEngine.Random.Range(getEntity.getSpawnPosition.z - fradius, getEntity.getSpawnPosition.z + fradius);
                    break;
            }
        }

        // A point within 1 unit of the current position is not worth a move, so the monster stays
        // idle and only the boss update runs.
        if (MathUtil.IsInDistance(getEntity.getMover.getPos, vRandPos, 1.0f))
        {
            Update_Boss();
            return;
        }

        // Otherwise the mover takes the point and the state becomes RUN, which returns to idle
        // once the move-stop message arrives.
        getEntity.getMover.SetMove(vRandPos);
        getEntity.SetState(eENTITY_FSM.RUN);
    }
}
