/// <summary>
/// A state of the player: IDLE stops and plays idle, RUN plays run at the move's speed (GameLogicPlay
/// moves the player), BE_HIT (bitten) stops and plays failed. Messages change nothing.
/// </summary>
public class UserFsm : BaseFsm
{
    private UserEntity  m_entity    = null;
    private eENTITY_FSM m_state     = eENTITY_FSM.IDLE;

    public UserFsm( UserEntity _entity, eENTITY_FSM _state )
    {
        m_entity = _entity;
        m_state = _state;
    }

    public override void Enter( MsgBase _msg )
    {
        base.Enter( _msg );

        switch ( m_state )
        {
            case eENTITY_FSM.IDLE:
                m_entity.getMover.Stop();
                XcSingleton<ActionMgr>.Instance.IdleAction( m_entity );
                break;
            case eENTITY_FSM.RUN:
                XcSingleton<ActionMgr>.Instance.RunAction( m_entity, m_entity.moveAniSpeed );
                break;
            case eENTITY_FSM.BE_HIT:
                m_entity.getMover.Stop();
                XcSingleton<ActionMgr>.Instance.FailedAction( m_entity );
                break;
        }
    }
}
