/*
 * Moves along a curved path: SetTarget samples ten points, and Update walks to each in turn at
 * getMoveSpeed, stopping after the last.
 */
using UnityEngine;

public class TargetCurveMover : Mover {
    // Attribute...
    private Vector3[]     m_path = null;
    private int         m_iPathIndex = 0;


    // Operation...
    public override void SetTarget( Vector3 _target )
    {
        m_target = _target;
        m_iPathIndex = 0;

        m_path = new Vector3[10];
        Vector3 vPoint = ( getPos + m_target ) * 0.5f;

        Vector3 vAxis;
        vAxis =     ( m_target - getPos ).normalized;
        Vector3 vNormal;
        vNormal =   Vector3.Cross( vAxis, Vector3.down );
        Vector3 vCurve;
        // vCurve lies at right angles to the travel axis in the vertical plane; from (0,0,0) to
        // (10,0,0) it is (0,1,0), putting the control point at (5,2,0), while straight up or down
        // travel gives zero and no bend.
        vCurve =    Vector3.Cross( ( m_target - getPos ).normalized, vNormal );

        vCurve *= 2.0f;

        vPoint += vCurve;

        for( int i = 0; i < 10; ++i )
        {
            // Samples use t = 0.1, 0.2 … 1.0, skipping t = 0.
            m_path[i] = MathUtil.GetBezier3( getPos, vPoint, m_target, ( i+1 ) * 0.1f );
        }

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
            // On reaching a point, the rest of this frame's distance is not carried over to the
            // next point.
            m_delta = vDir;

            SetPos( ( getPos + m_delta ) );
            ++m_iPathIndex;
            if( m_path.Length > m_iPathIndex )
                m_target = m_path[m_iPathIndex];
            else
                Stop();
        }
    }
}
