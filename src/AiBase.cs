using UnityEngine;

/// <summary>
/// An AI logic that a monster state runs each frame (MonsterFsm.AddAiLogic).
/// </summary>
public class AiBase
{
    /// <summary>
    /// Half the angle of the sight cone, in degrees.
    /// </summary>
    public const float sightAngle = 45f;

    private EntityBase m_entity = null;

    public AiBase( EntityBase _entity )
    {
        m_entity = _entity;
    }

    public EntityBase getEntity
    {
        get { return m_entity; }
    }

    /// <summary>
    /// The state is entered again.
    /// </summary>
    public virtual void Reset()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Is the target, seen flat, within sightAngle of the way _rot faces? A target on the spot is.
    /// </summary>
    public static bool IsSightDetect( Vector3 _pos, Quaternion _rot, Vector3 _targetPos )
    {
        Vector3 vDir = _targetPos - _pos;
        vDir.y = 0f;
        if ( 0.0001f > vDir.magnitude )
        {
            return true;
        }

        Vector3 forward = _rot * Vector3.forward;
        forward.y = 0f;
        forward = forward.normalized;
        vDir = vDir.normalized;

        float fDot = forward.x * vDir.x + forward.z * vDir.z;
        return fDot >= Mathf.Cos( sightAngle * Mathf.PI / 180f );
    }
}
