/*
 * Decides once per bite whether it lands: after Reset, Update counts time until the hit time, then
 * checks the target's life and distance, latching either isHit (and calling the hit action) or
 * isMiss. Both flags stay set until Reset or SetHitTime starts a new bite.
 */
using UnityEngine;

/// <summary>
/// The bite's hit: at the hit time it fires the hit action if the target is alive and within both
/// attack distances (isHit), else the bite misses (isMiss).
/// </summary>
public class AiHit : AiBase
{
    private System.Action   m_hitAction = null;
    /// <summary>
    /// Seconds after Reset at which the hit is judged.
    /// </summary>
    private float           m_hitTime   = 0f;
    private float           m_time      = 0f;
    private bool            m_isHit   = false;
    private bool            m_isMiss    = false;

    public AiHit( EntityBase _entity )
        : base( _entity )
    {
    }

    public bool isHit
    {
        get { return m_isHit; }
    }

    public bool isMiss
    {
        get { return m_isMiss; }
    }

    public void SetHitAction( System.Action _action )
    {
        m_hitAction = _action;
    }

    public void SetHitTime( float _time )
    {
        m_hitTime = _time;
        // Setting a new hit time also clears the clock and both flags, so a new bite starts fresh.
        Reset();
    }

    public override void Reset()
    {
        m_time = 0f;
        m_isHit = false;
        m_isMiss = false;
    }

    public override void Update()
    {
        // Once the hit or the miss is latched, later frames do nothing, so the hit action runs at
        // most once per bite.
        if ( m_isHit || m_isMiss )
        {
            return;
        }

        m_time += Time.deltaTime;
        if ( m_time < m_hitTime )
        {
            return;
        }

        EntityBase target = getEntity.getEntityAttack.getTargetEntity;
        // The reach is the sum of both attack distances: with 1.5 and 2 the bite lands at 3.5 or
        // less and misses at 3.6.
        if ( !EntityBase.IsLife( target ) ||
            MathUtil.GetDistance( getEntity.getMover.getPos, target.getMover.getPos ) > target.getAttackDistance + getEntity.getAttackDistance )
        {
            m_isMiss = true;
            return;
        }

        // With no hit action set, the bite still counts as a hit.
        m_isHit = true;
        if ( null != m_hitAction )
        {
            m_hitAction();
        }
    }
}
