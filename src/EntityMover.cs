using UnityEngine;

/// <summary>
/// Moves an entity on the ground: a TargetMover for the position, the rotation turning towards the
/// way it goes at the mover's rotation speed, the terrain's rect clamping (TerrainMgr.GetDelta, when
/// the map uses it) and Msg_MoveStopResult to the entity's FSM when it arrives or reaches the rect's
/// edge. An explicit Stop sends nothing.
/// </summary>
public class EntityMover
{
    private EntityBase      m_entity    = null;
    private TargetMover     m_mover     = new TargetMover();
    private Quaternion      m_rot       = Quaternion.identity;

    public EntityMover( EntityBase _entity )
    {
        m_entity = _entity;
    }

    public Mover getMover
    {
        get { return m_mover; }
    }

    public Vector3 getPos
    {
        get { return m_mover.getPos; }
    }

    public Quaternion getRot
    {
        get { return m_rot; }
    }

    public void SetPos( Vector3 _pos )
    {
        m_mover.SetPos( _pos );
        m_entity.transform.position = _pos;
    }

    public void SetRot( Quaternion _rot )
    {
        m_rot = _rot;
        m_entity.transform.rotation = _rot;
    }

    /// <summary>
    /// Turns at once to face the point.
    /// </summary>
    public void SetTargetRot( Vector3 _targetPos )
    {
        SetRot( Mover.GetRotateY( m_rot, _targetPos - getPos, 360f ) );
    }

    public void SetMove( Vector3 _pos )
    {
        m_mover.SetTarget( _pos );
        m_mover.Start();
    }

    public void Stop()
    {
        m_mover.Stop();
    }

    public void Update()
    {
        if ( m_mover.isStop )
        {
            return;
        }

        Vector3 oldPos = m_mover.getPos;
        m_mover.Update();

        Vector3 pos = m_mover.getPos;
        if ( null != MonoSingletonBase<TerrainMgr>.Instance )
        {
            Vector3 clampPos = MonoSingletonBase<TerrainMgr>.Instance.GetDelta( pos, m_entity.getModel.getSize );
            if ( clampPos != pos )
            {
                pos = clampPos;
                m_mover.SetPos( pos );
                m_mover.Stop();
            }
        }
        m_entity.transform.position = pos;

        // A rotation speed of 0 turns at once.
        float fRot = 0f < m_mover.getRotSpeed ? m_mover.getRotSpeed * Time.deltaTime : 360f;
        SetRot( Mover.GetRotateY( m_rot, pos - oldPos, fRot ) );

        if ( m_mover.isStop )
        {
            m_entity.getFsmMgr.SetMsg( Msg_MoveStopResult.instance );
        }
    }
}
