/*
 * Hit bookkeeping for one weapon. IsCheckEnable decides whether a hit on an entity counts, and
 * stores struck entities as AttackedEntity wrappers so repeat contacts are refused. In one-attack
 * mode nothing is stored, and isNeedDelete turns true after the first hit.
 */
using UnityEngine;
using System.Collections.Generic;


public class AttackedEntity
{
    /// <summary>
    /// Keeps the struck entity so a later null check can tell whether it is gone.
    /// </summary>
    private EntityBase                  m_entity;

    public AttackedEntity( EntityBase _entity )
    {
        m_entity = _entity;
    }

    public EntityBase entity
    {
        get
        {
            return m_entity;
        }
    }
}

/// <summary>
/// Tracks hits for one weapon. In one-attack mode every hit is counted. Otherwise each entity is hit
/// once, keyed by entity instance ID.
/// </summary>
public class WeaponEnemyType
{
    SortedDictionary<int,AttackedEntity>    m_attackedEntityList = new SortedDictionary<int,AttackedEntity>();
    readonly bool                           m_isOneAttack;
    /// <summary>
    /// Only incremented in one-attack mode; in the other mode it stays 0.
    /// </summary>
    int                                     m_iAttackCount;

    public WeaponEnemyType( bool _isOneAttack )
    {
        m_isOneAttack = _isOneAttack;
    }

    public int getAttackCount
    {
        get
        {
            return m_iAttackCount;
        }
    }

    public bool isNeedDelete
    {
        get
        {
            if( true == m_isOneAttack 
            &&  1 <= m_iAttackCount )
                return true;
            return false;
        }
    }

    public bool IsCheckEnable( EntityBase _entity )
    {
        // Every call counts here, including repeated calls for the same entity or for a null one.
        if( m_isOneAttack )
        {
            m_iAttackCount++;
            return true;
        }

        // First contact with an entity records it and returns true. Every later contact returns
        // false while the entity stays recorded.
        if( false == IsAttackedEntity( _entity ) )
        {
            AddAttackedEntity( _entity );
            return true;
        }

        return false;
    }

    //------------------------------------
    #region check
    private bool IsAttackedEntity( EntityBase _entity )
    {
        if( null == _entity )
            return false;

        if( m_attackedEntityList == null )
            return false;

        if( false == m_attackedEntityList.ContainsKey( _entity.GetInstanceID() ) )
            return false;
     
        // A stored wrapper whose entity now reads null is dropped, so its ID no longer blocks a
        // hit.
        if( null == m_attackedEntityList[_entity.GetInstanceID()].entity )
        {//null이면 제거
            m_attackedEntityList.Remove( _entity.GetInstanceID() );
            return false;
        }

        return true;
    }
    #endregion 

    //------------------------------------
    #region add / remove entity
    private void AddAttackedEntity( EntityBase _entity )
    {
        if( false == _entity )
            return;

        if( m_attackedEntityList.ContainsKey( _entity.GetInstanceID() ) )
            return;

        m_attackedEntityList.Add( _entity.GetInstanceID(), new AttackedEntity( _entity ) );
    }
    #endregion
}
