using UnityEngine;

/// <summary>
/// Plays the entity's actions: the animation name on the model's Animation when the art has one,
/// and the action's length. An action played once sends ANIMATION_STOP_RESULT to the entity's FSM
/// when its length has passed at the animation speed; a looping one never ends.
/// </summary>
public class EntityAnimation
{
    private static MsgBase m_stopMsg = new MsgBase( eMSG_TYPE.ANIMATION_STOP_RESULT );

    private EntityBase  m_entity    = null;
    private Animation   m_animation = null;
    private float       m_length    = 0f;
    private float       m_time      = 0f;
    private float       m_speed     = 1f;
    private bool        m_isLoop    = true;
    private bool        m_isPlay    = false;

    public EntityAnimation( EntityBase _entity, GameObject _model )
    {
        m_entity = _entity;
        m_animation = _model.GetComponentInChildren<Animation>();
    }

    public void SetAniSpeed( float _speed )
    {
        m_speed = _speed;
    }

    public void Play( string _aniName, float _length, bool _isLoop )
    {
        m_length = _length;
        m_isLoop = _isLoop;
        m_time = 0f;
        m_isPlay = true;

        if ( null != m_animation && !string.IsNullOrEmpty( _aniName ) )
        {
            m_animation.Play( _aniName );
        }
    }

    public void Update()
    {
        if ( !m_isPlay || m_isLoop )
        {
            return;
        }

        m_time += Time.deltaTime * m_speed;
        if ( m_time < m_length )
        {
            return;
        }

        m_isPlay = false;
        m_entity.getFsmMgr.SetMsg( m_stopMsg );
    }
}
