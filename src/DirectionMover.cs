/*
 * Moves a Mover on each unstopped frame along a stored direction at getMoveSpeed units per second.
 */
using UnityEngine;

public class DirectionMover : Mover {
    // Attribute...
    protected Vector3 m_direction = Vector3.zero;

    // Operation...
    public override void SetTarget( Vector3 pos )
    {
        m_direction = ( pos - getPos ).normalized;
    }
    /// <summary>
    /// Stored as given, so a vector of length 2 doubles the speed, unlike SetTarget's unit vector.
    /// </summary>
    public void SetDirection( Vector3 dir )
    {
        m_direction = dir;
    }

    // Update is called once per frame
    public override void Update () {
        if( isStop == true )
            return ;

        m_delta = m_direction * getMoveSpeed * Time.deltaTime;
        SetPos( ( getPos + m_delta ) );
    }
}
