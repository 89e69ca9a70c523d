using System.Collections.Generic;

/// <summary>
/// A monster picks the nearest entity of its target types within its look distance that it can bite
/// as its target, and goes READY_HIT once that target is within both attack distances (chasing is
/// the Idle/Run states' part).
/// </summary>
public class AiTargetHit_Monster : AiBase
{
    private MonsterEntity       m_monster       = null;
    private List<eENTITY_TYPE>  m_targetList    = new List<eENTITY_TYPE>();

    public AiTargetHit_Monster( MonsterEntity _entity )
        : base( _entity )
    {
        m_monster = _entity;
    }

    public void AddTargetList( eENTITY_TYPE _type )
    {
        if ( !m_targetList.Contains( _type ) )
        {
            m_targetList.Add( _type );
        }
    }

    /// <summary>
    /// Pickups (item, gold, peach, gold_change) and monsters without a skill never bite; traps and
    /// portals bite whatever their size; any other monster bites what is smaller than itself.
    /// </summary>
    public bool IsBite( EntityBase _target )
    {
        if ( !EntityBase.IsLife( _target ) )
        {
            return false;
        }

        if ( 0 == m_monster.getEntityAttack.getSkillList.Count )
        {
            return false;
        }

        switch ( m_monster.getMonsterRecord.mob_cat )
        {
            case eMOB_CAT.item:
            case eMOB_CAT.gold:
            case eMOB_CAT.peach:
            case eMOB_CAT.gold_change:
                return false;
            case eMOB_CAT.trap:
            case eMOB_CAT.portal:
            case eMOB_CAT.boss_portal:
                return true;
        }

        return m_monster.getModel.getSize > _target.getModel.getSize;
    }

    /// <summary>
    /// Only while the logic plays: a boss shown by the boss wave does not bite yet.
    /// </summary>
    public override void Update()
    {
        if ( !EntityBase.IsLife( m_monster ) )
        {
            return;
        }

        if ( eLOGIC_STATE.play != XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState )
        {
            return;
        }

        EntityBase target = null;
        float fMinDistance = float.MaxValue;
        foreach ( KeyValuePair<int, EntityBase> KVP in XcSingleton<EntityMgr>.Instance.getEntityList )
        {
            if ( null == KVP.Value || KVP.Value == m_monster )
            {
                continue;
            }

            if ( !m_targetList.Contains( KVP.Value.getRecord.entityType ) || !IsBite( KVP.Value ) )
            {
                continue;
            }

            float fDistance = MathUtil.GetDistance( m_monster.getMover.getPos, KVP.Value.getMover.getPos );
            if ( fDistance <= m_monster.getLookDistance && fDistance < fMinDistance )
            {
                target = KVP.Value;
                fMinDistance = fDistance;
            }
        }

        if ( null == target )
        {
            return;
        }

        m_monster.getEntityAttack.SetTargetEntity( target );
        if ( fMinDistance <= target.getAttackDistance + m_monster.getAttackDistance )
        {
            m_monster.SetState( eENTITY_FSM.READY_HIT );
        }
    }
}
