/// <summary>
/// Plays an action record on an entity over time (the bite of MobState_Hit).
/// </summary>
public class ActionLogic
{
    private EntityBase      m_entity    = null;
    private ActionRecord    m_record    = null;
    private float           m_time      = 0f;

    public ActionLogic( EntityBase _entity )
    {
        m_entity = _entity;
    }

    public ActionRecord getRecord
    {
        get { return m_record; }
    }

    public void Begin( ActionRecord _record )
    {
        m_record = _record;
        m_time = 0f;
        XcSingleton<ActionMgr>.Instance.PlayAction( m_entity, _record, false, 1f );
    }

    /// <summary>
    /// Advances the action's clock; until _attackTime the entity keeps facing its target.
    /// </summary>
    public void Update( float _attackTime )
    {
        if ( null == m_record )
        {
            return;
        }

        m_time += UnityEngine.Time.deltaTime;
        if ( m_time >= _attackTime )
        {
            return;
        }

        EntityBase target = m_entity.getEntityAttack.getTargetEntity;
        if ( EntityBase.IsLife( target ) )
        {
            m_entity.getMover.SetTargetRot( target.getMover.getPos );
        }
    }
}
