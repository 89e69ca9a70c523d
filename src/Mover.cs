using UnityEngine;

/// <summary>
/// Moves a position towards its target at the move speed and stops on arrival. The subclasses change
/// the way (direction, curve, path).
/// </summary>
public class Mover
{
    protected Vector3   m_pos           = Vector3.zero;
    protected Vector3   m_target        = Vector3.zero;
    protected Vector3   m_delta         = Vector3.zero;
    protected bool      m_isStop        = true;
    protected float     m_moveSpeed     = 0f;
    protected float     m_rotSpeed      = 0f;

    public Vector3 getPos
    {
        get { return m_pos; }
    }

    public bool isStop
    {
        get { return m_isStop; }
    }

    public float getMoveSpeed
    {
        get { return m_moveSpeed; }
    }

    /// <summary>
    /// Degrees a second.
    /// </summary>
    public float getRotSpeed
    {
        get { return m_rotSpeed; }
    }

    public void SetPos( Vector3 _pos )
    {
        m_pos = _pos;
    }

    public void SetOrgMoveSpeed( float _speed )
    {
        m_moveSpeed = _speed;
    }

    public void SetRotSpeed( float _speed )
    {
        m_rotSpeed = _speed;
    }

    public virtual void SetTarget( Vector3 _target )
    {
        m_target = _target;
    }

    public void Start()
    {
        m_isStop = false;
    }

    public void Stop()
    {
        m_isStop = true;
    }

    /// <summary>
    /// A step that would reach or pass the target lands on it and stops the mover.
    /// </summary>
    public virtual void Update()
    {
        if ( m_isStop )
        {
            return;
        }

        float moveDist = getMoveSpeed * Time.deltaTime;
        Vector3 vDir = m_target - m_pos;
        if ( moveDist < vDir.magnitude )
        {
            m_delta = vDir.normalized * moveDist;
            SetPos( m_pos + m_delta );
        }
        else
        {
            m_delta = vDir;
            SetPos( m_target );
            Stop();
        }
    }

    /// <summary>
    /// Turns _rot about the Y axis towards the flat direction _dir by at most _speed degrees. A
    /// direction without length keeps the rotation.
    /// </summary>
    public static Quaternion GetRotateY( Quaternion _rot, Vector3 _dir, float _speed )
    {
        if ( 0.000001f > _dir.x * _dir.x + _dir.z * _dir.z )
        {
            return _rot;
        }

        Vector3 forward = _rot * Vector3.forward;
        float fCur = Mathf.Atan2( forward.x, forward.z ) * 180f / Mathf.PI;
        float fTarget = Mathf.Atan2( _dir.x, _dir.z ) * 180f / Mathf.PI;

        float fDelta = fTarget - fCur;
        while ( 180f < fDelta )
        {
            fDelta -= 360f;
        }
        while ( -180f > fDelta )
        {
            fDelta += 360f;
        }

        if ( _speed < Mathf.Abs( fDelta ) )
        {
            fDelta = 0f < fDelta ? _speed : -_speed;
        }

        return Quaternion.AngleAxis( fCur + fDelta, Vector3.up );
    }
}
