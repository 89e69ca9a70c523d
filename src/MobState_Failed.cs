/*
 * Failed state for a monster: entering it stops the mover and plays the failed action through
 * ActionMgr, and the other overrides just defer to the base state.
 */
using UnityEngine;

public class MobState_Failed : MonsterFsm
{
    #region constructor and destructor

    public MobState_Failed( MonsterEntity _entity )
        : base( _entity )
    {

    }

    #endregion // constructor and destructor

    public override void Enter( MsgBase _msg )
    {
        base.Enter( _msg );

        getEntity.getMover.Stop();
        XcSingleton<ActionMgr>.Instance.FailedAction( getEntity );
    }

    public override void Update()
    {
        base.Update();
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
        base.SetMsg( _msg );
    }
}
