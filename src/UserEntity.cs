using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player. Its size and speed rate come from the level record of its experience. It eats what
/// is smaller: a live monster or object within its attack distance whose size is below its own
/// (traps and portals are never eaten). Eating gives the record's experience, score and gold and the
/// eat counters; an eaten monster goes to DEATH, an eaten object leaves the stage into getObjList.
/// </summary>
public class UserEntity : EntityBase
{
    private UserData            m_userData  = null;
    private List<ObjectEntity>  m_objList   = new List<ObjectEntity>();
    private List<EntityBase>    m_eatList   = new List<EntityBase>();

    public UserData getUserData
    {
        get { return m_userData; }
    }

    public List<ObjectEntity> getObjList
    {
        get { return m_objList; }
    }

    public void Init( EntityRecord _record, UserData _userData, Vector3 _pos, Quaternion _rot )
    {
        m_userData = _userData;
        LevelRecord level = m_userData.expData.getLevelRecord;

        base.Init( _record, _pos, _rot, level.size );
        m_mover.getMover.SetOrgMoveSpeed( _record.moveSpeed * level.chaspeedrate );

        m_fsmMgr.AddFsm( eENTITY_FSM.IDLE, new UserFsm( this, eENTITY_FSM.IDLE ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.RUN, new UserFsm( this, eENTITY_FSM.RUN ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.BE_HIT, new UserFsm( this, eENTITY_FSM.BE_HIT ) );
        SetState( eENTITY_FSM.IDLE );
    }

    /// <summary>
    /// Can the player eat it now: alive, not a trap or portal, smaller, within the attack distance.
    /// </summary>
    private bool IsEat( EntityBase _entity )
    {
        if ( !IsLife( _entity ) || this == _entity )
        {
            return false;
        }

        MonsterRecord mobRecord = _entity.getRecord as MonsterRecord;
        if ( null != mobRecord &&
            ( eMOB_CAT.trap == mobRecord.mob_cat ||
              eMOB_CAT.portal == mobRecord.mob_cat ||
              eMOB_CAT.boss_portal == mobRecord.mob_cat ) )
        {
            return false;
        }

        if ( _entity.getModel.getSize >= getModel.getSize )
        {
            return false;
        }

        return MathUtil.GetDistance( getMover.getPos, _entity.getMover.getPos ) <= getAttackDistance;
    }

    private void Eat( EntityBase _entity )
    {
        EntityRecord record = _entity.getRecord;
        GameData gameData = XcSingleton<GameInfoMgr>.Instance.gameData;

        m_userData.expData.AddExp( record.exp );
        gameData.AddScore( record.score );
        if ( 0 < record.gold )
        {
            XcSingleton<GameLogicMgr>.Instance.AddGold( record.gold );
        }

        ObjectEntity objEntity = _entity as ObjectEntity;
        if ( null != objEntity )
        {
            XcSingleton<EntityMgr>.Instance.TakeObjectEntity( objEntity, transform );
            m_objList.Add( objEntity );
        }
        else
        {
            MonsterRecord mobRecord = record as MonsterRecord;
            if ( eMOB_CAT.peach == mobRecord.mob_cat )
            {
                gameData.eat_peach++;
            }
            else if ( eMOB_CAT.mushroom == mobRecord.mob_cat )
            {
                gameData.eat_mushroom++;
            }
            else if ( eMOB_CAT.gold == mobRecord.mob_cat )
            {
                gameData.eat_gold++;
            }
            _entity.SetState( eENTITY_FSM.DEATH );
        }

        getModel.SetOrgSize( m_userData.expData.getLevelRecord.size );
    }

    /// <summary>
    /// Eats everything it can this frame, unless it is being bitten.
    /// </summary>
    protected override void UpdateLogic()
    {
        if ( IsCurState( eENTITY_FSM.BE_HIT ) )
        {
            return;
        }

        m_eatList.Clear();
        foreach ( KeyValuePair<int, MonsterEntity> KVP in XcSingleton<EntityMgr>.Instance.getMonsterList )
        {
            if ( IsEat( KVP.Value ) )
            {
                m_eatList.Add( KVP.Value );
            }
        }
        foreach ( KeyValuePair<int, ObjectEntity> KVP in XcSingleton<EntityMgr>.Instance.getObjectList )
        {
            if ( IsEat( KVP.Value ) )
            {
                m_eatList.Add( KVP.Value );
            }
        }

        for ( int i = 0; i < m_eatList.Count; i++ )
        {
            Eat( m_eatList[i] );
        }
    }
}
