/*
 * Death state for a monster. On entry it plays the death action, stops the mover, clears buffs and
 * sets a sink target one model size below the current height. The body does not move until an
 * ANIMATION_STOP_RESULT message arrives through SetMsg. After that, each Update lowers it and
 * deletes the entity once it reaches the target.
 */
using UnityEngine;

public class MobState_Death : MonsterFsm
{
    float   m_targetHeight = 0f;
    bool    m_isDown      = false;

    #region constructor and destructor

    public MobState_Death( MonsterEntity _entity )
        : base( _entity )
    {

    }

    #endregion // constructor and destructor

    public override void Enter( MsgBase _msg )
    {
        base.Enter( _msg );

        XcSingleton<ActionMgr>.Instance.DeathAction( getEntity );
        getEntity.getMover.Stop();
        getEntity.getBuffMgr.ClearBuffList();

        m_isDown = false;
        // For example, entering at y 0 with model size 2 gives a target of -2.
        m_targetHeight = getEntity.getMover.getPos.y - getEntity.getModel.getSize;
    }

    public override void Update()
    {
        base.Update();

        if ( m_isDown == false)
        {
            return;
        }

        Vector3 oPos = getEntity.getMover.getPos;
        // Sinks a quarter of the model size per second, so dropping one full size takes about four
        // seconds (size 2 falls 0.5 per second).
        oPos.y -= Time.deltaTime * getEntity.getModel.getSize * 0.25f;
        getEntity.getMover.SetPos( oPos );

        if ( oPos.y <= m_targetHeight )
        {
            XcSingleton<EntityMgr>.Instance.DeleteEntity( getEntity );
        }
    }

    public override void End()
    {
        base.End();
    }

    public void HitAction()
    {
        
    }

    public override void SetMsg( MsgBase _msg )
    {
        if ( _msg == null )
        {
            return;
        }

        base.SetMsg( _msg );

        if ( _msg.msgType == eMSG_TYPE.ANIMATION_STOP_RESULT )
        {
            m_isDown = true;
        }
    }
}
