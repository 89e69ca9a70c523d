/*
 * Attack state for a monster that strikes its target. The constructor registers an AiHit whose
 * callback puts the target into BE_HIT. Enter starts the hit action of the first skill and hands
 * that action's attackTime to AiHit as the hit time. An ANIMATION_STOP_RESULT message moves the
 * monster to END_HIT. If the hit landed, End either saves the player's data and carried objects
 * before a portal transition, or deletes the target.
 */
using UnityEngine;

public class MobState_Hit : MonsterFsm
{
    /// <summary>
    /// Created once in the constructor and reused on every Enter to drive the hit action record.
    /// </summary>
    protected ActionLogic   m_actionLogic   = null;

    #region AI

    private AiHit m_aiHit;

    #endregion // AI

    #region constructor and destructor

    public MobState_Hit( MonsterEntity _entity )
        : base( _entity )
    {
        // Hit
        m_aiHit = new AiHit( getEntity );
        m_aiHit.SetHitAction( HitAction );
        AddAiLogic( m_aiHit );

        m_actionLogic = new ActionLogic( getEntity );
    }

    #endregion // constructor and destructor

    /// <summary>
    /// AiHit calls this when the hit lands: the target goes to BE_HIT with no message, and the
    /// attack component records this monster as the hitting entity.
    /// </summary>
    public void HitAction()
    {
        getEntity.getEntityAttack.getTargetEntity.SetState( eENTITY_FSM.BE_HIT, null );
        getEntity.getEntityAttack.SetHitEntity( getEntity );
    }

    public override void Enter( MsgBase _msg )
    {
        base.Enter( _msg );

        // With a dead or missing target, no action starts and no hit time is set.
        if ( !EntityBase.IsLife( getEntity.getEntityAttack.getTargetEntity ) )
        {
            return;
        }
     
        // Uses the first entry of the skill list. Its record's hitActionIdx picks the action
        // record, whose attackTime also becomes AiHit's hit time.
        getEntity.getEntityAttack.SetCurSkill( getEntity.getEntityAttack.getSkillList[0] );

        m_actionLogic.Begin( XcSingleton<TableMgr>.Instance.actionTable.GetRecord( getEntity.getEntityAttack.getCurSkill.getRecord.hitActionIdx ) );
        m_aiHit.SetHitTime( m_actionLogic.getRecord.attackTime );
    }

    public override void Update()
    {
        base.Update();

        // The action advances only while AiHit has not registered a miss.
        if ( !m_aiHit.isMiss && m_actionLogic != null )
        {
            m_actionLogic.Update( m_actionLogic.getRecord.attackTime );
        }
    }

    public override void End()
    {
        base.End();

        // End does nothing further unless AiHit reports a hit.
        if ( !m_aiHit.isHit )
        {
            return;
        }

        // When a portal monster hits the player, the player's user data and the table index of
        // each non-null carried object are copied into GameLogicMgr (its object list is cleared
        // first), then SetPortal runs. The player is not deleted on this path.
        if ( this.getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.portal && 
             getEntity.getEntityAttack.getTargetEntity == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            XcSingleton<GameLogicMgr>.Instance.userData = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData;
            XcSingleton<GameLogicMgr>.Instance.objectList.Clear();
            for ( int i = 0 ; i < XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList.Count ; i++ )
            {
                ObjectEntity ts = XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList[i];
                if ( null == ts )
                {
                    continue;
                }

                XcSingleton<GameLogicMgr>.Instance.objectList.Add( ts.getRecord.index );
            }

            XcSingleton<GameSystemMgr>.Instance.SetPortal();
        }
        else if ( this.getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.boss_portal &&
            getEntity.getEntityAttack.getTargetEntity == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            // A boss portal copies the same data but calls SetBossPortal instead.
            XcSingleton<GameLogicMgr>.Instance.userData = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData;
            XcSingleton<GameLogicMgr>.Instance.objectList.Clear();
            for ( int i = 0 ; i < XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList.Count ; i++ )
            {
                ObjectEntity ts = XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList[i];
                if ( null == ts )
                {
                    continue;
                }

                XcSingleton<GameLogicMgr>.Instance.objectList.Add( ts.getRecord.index );
            }

            XcSingleton<GameSystemMgr>.Instance.SetBossPortal();
        }
        else  if ( ( this.getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.boss_portal ||
                   this.getMonsterEntity.getMonsterRecord.mob_cat == eMOB_CAT.portal ) &&
            getEntity.getEntityAttack.getTargetEntity == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
                // portal 때문에 이곳에서 막음
        }

        else if ( getEntity.getEntityAttack.getTargetEntity == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            // A non-portal monster that hits the player copies the same data, then deletes the
            // player entity if the attack component's entity is set.
            XcSingleton<GameLogicMgr>.Instance.userData = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData;
            XcSingleton<GameLogicMgr>.Instance.objectList.Clear();
            for ( int i = 0 ; i < XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList.Count ; i++ )
            {
                ObjectEntity ts = XcSingleton<GameLogicMgr>.Instance.getPlayer.getObjList[i];
                if ( null == ts )
                {
                    continue;
                }

                XcSingleton<GameLogicMgr>.Instance.objectList.Add( ts.getRecord.index );
            }

            if ( null != this.getEntity.getEntityAttack.getEntity )
            {
                XcSingleton<EntityMgr>.Instance.DeleteEntity( getEntity.getEntityAttack.getTargetEntity );
            }
        }
        else
        {
            // Any other target is deleted without saving anything.
            if ( null != this.getEntity.getEntityAttack.getEntity )
            {
                XcSingleton<EntityMgr>.Instance.DeleteEntity( getEntity.getEntityAttack.getTargetEntity );
            }
        }
    }

    public override void SetMsg( MsgBase _msg )
    {
        // Only ANIMATION_STOP_RESULT is handled, moving this monster to END_HIT. Other messages
        // are ignored and base.SetMsg is not called.
        if ( _msg.msgType == eMSG_TYPE.ANIMATION_STOP_RESULT )
        {
            getEntity.SetState( eENTITY_FSM.END_HIT, null );
        }
    }
}
