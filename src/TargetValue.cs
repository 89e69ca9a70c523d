using UnityEngine;

/// <summary>
/// A float that moves from its value to a target in a set time. SetTarget starts the move from the
/// current value; Update advances it by the frame time.
/// </summary>
public class TargetValue
{
    float m_value = 0f;
    float m_startValue = 0f;
    float m_target = 0f;
    float m_time = 0f;
    float m_curTime = 0f;
    bool m_isMoving = false;

    public float getValue
    {
        get { return m_value; }
    }

    public bool isMoving
    {
        get { return m_isMoving; }
    }

    public void SetValue( float _value )
    {
        m_value = _value;
        m_startValue = _value;
        m_curTime = 0f;
    }

    public void SetTarget( float _target )
    {
        m_startValue = m_value;
        m_target = _target;
        m_curTime = 0f;
        m_isMoving = true;
    }

    public void SetTime( float _time )
    {
        m_time = _time;
    }

    /// <summary>
    /// A time of zero or less reaches the target on the first update.
    /// </summary>
    public void Update()
    {
        if ( !m_isMoving )
        {
            return;
        }

        m_curTime += Time.deltaTime;
        if ( m_time <= 0f || m_curTime >= m_time )
        {
            m_value = m_target;
            m_isMoving = false;
            return;
        }

        m_value = Mathf.Lerp( m_startValue, m_target, m_curTime / m_time );
    }
}
