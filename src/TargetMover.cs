using UnityEngine;

/// <summary>
/// Mover towards a target point. Without isUseY the height stays and only x and z move.
/// </summary>
public class TargetMover : Mover
{
    private bool m_isUseY = false;

    public bool isUseY
    {
        get { return m_isUseY; }
        set { m_isUseY = value; }
    }

    public override void Update()
    {
        if ( !m_isUseY )
        {
            m_target.y = m_pos.y;
        }

        base.Update();
    }
}
