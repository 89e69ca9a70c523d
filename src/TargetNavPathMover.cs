/*
 * Walks a list of waypoints in order at getMoveSpeed, snapping onto each point once it is within
 * one frame's reach and stopping after the last; in the editor each waypoint is drawn as a yellow
 * sphere.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetNavPathMover : Mover {
    // Attribute...
    protected List < Vector3 > m_path;
    private  int           m_iPathIndex = 0;

    // Operation...
    public override void SetTarget( Vector3 _target )
    {
        base.SetTarget( _target );

        m_iPathIndex = 0;
        // m_path must hold at least one point once base.SetTarget returns; an empty list throws
        // here.
        m_target = m_path[0];
    }
    // Update is called once per frame
    public override void Update () {
        if( isStop == true )
            return ;

        float moveDist = getMoveSpeed * Time.deltaTime;

        Vector3 vDir = m_target - getPos;
        if( moveDist < vDir.magnitude )
        {
            m_delta = vDir.normalized * moveDist;
            SetPos( ( getPos + m_delta ) );
        }
        else
        {
            m_delta = vDir;
            SetPos( ( getPos + vDir ) );
            ++m_iPathIndex;
            // Past the final point Stop is called, and later frames return early while isStop is
            // set.
            if( m_path.Count > m_iPathIndex )
                m_target = m_path[m_iPathIndex];
            else
                Stop();
        }
    }

    public void OnDrawGizmos()
    {
        if( m_path != null )
            foreach( Vector3 v3Path in m_path )
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere( v3Path, 1.0f );
            }
    }
}
