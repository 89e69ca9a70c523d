using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates the entities, each on a new GameObject, keeps them by the GameObject's instance id and
/// deletes them. The stage is flat at height 0 (there is no terrain to stand on), so every entity is
/// placed at y = 0.
/// </summary>
public class EntityMgr : XcSingleton<EntityMgr>
{
    private Dictionary<int, EntityBase>     m_entityList    = new Dictionary<int, EntityBase>();
    private Dictionary<int, MonsterEntity>  m_monsterList   = new Dictionary<int, MonsterEntity>();
    private Dictionary<int, ObjectEntity>   m_objectList    = new Dictionary<int, ObjectEntity>();

    /// <summary>
    /// Every entity on the stage, the player too.
    /// </summary>
    public Dictionary<int, EntityBase> getEntityList
    {
        get { return m_entityList; }
    }

    public Dictionary<int, MonsterEntity> getMonsterList
    {
        get { return m_monsterList; }
    }

    public Dictionary<int, ObjectEntity> getObjectList
    {
        get { return m_objectList; }
    }

    public EntityBase GetEntityBase( int _instanceId )
    {
        if ( !m_entityList.ContainsKey( _instanceId ) )
        {
            return null;
        }

        return m_entityList[_instanceId];
    }

    /// <summary>
    /// The player, from the first monster record whose entityType is USER; null without one.
    /// </summary>
    public UserEntity AddUserEntity( UserData _data, Vector3 _pos, Quaternion _rot )
    {
        MonsterRecord record = null;
        foreach ( KeyValuePair<int, MonsterRecord> KVP in XcSingleton<TableMgr>.Instance.monsterTable.getRecordList )
        {
            if ( eENTITY_TYPE.USER == KVP.Value.entityType )
            {
                record = KVP.Value;
                break;
            }
        }

        if ( null == record )
        {
            return null;
        }

        UserEntity entity = new GameObject( "User" ).AddComponent<UserEntity>();
        entity.Init( record, null != _data ? _data : new UserData(), GetGroundPos( _pos ), _rot );
        m_entityList.Add( entity.gameObject.GetInstanceID(), entity );
        return entity;
    }

    /// <summary>
    /// Null when the monster table has no such record.
    /// </summary>
    public MonsterEntity AddMonsterEntity( MonsterData _data, Vector3 _pos, Quaternion _rot )
    {
        MonsterRecord record = XcSingleton<TableMgr>.Instance.monsterTable.GetRecord( _data.tableIndex );
        if ( null == record )
        {
            return null;
        }

        MonsterEntity entity = new GameObject( "Monster_" + record.index ).AddComponent<MonsterEntity>();
        entity.Init( record, _data, GetGroundPos( _pos ), _rot );
        m_entityList.Add( entity.gameObject.GetInstanceID(), entity );
        m_monsterList.Add( entity.gameObject.GetInstanceID(), entity );
        // The play dialog's mini map marks every monster of the run.
        if ( null != MonoSingletonBase<UIPlayDlg>.Instance )
        {
            MonoSingletonBase<UIPlayDlg>.Instance.miniMapDlg.AddMiniMapEntity( entity );
        }
        return entity;
    }

    /// <summary>
    /// Null when the object table has no such record.
    /// </summary>
    public ObjectEntity AddObjectEntity( ObjectData _data, Vector3 _pos, Quaternion _rot )
    {
        ObjectRecord record = XcSingleton<TableMgr>.Instance.objectTable.GetRecord( _data.tableIndex );
        if ( null == record )
        {
            return null;
        }

        ObjectEntity entity = new GameObject( "Object_" + record.index ).AddComponent<ObjectEntity>();
        entity.Init( record, _data, GetGroundPos( _pos ), _rot );
        m_entityList.Add( entity.gameObject.GetInstanceID(), entity );
        m_objectList.Add( entity.gameObject.GetInstanceID(), entity );
        return entity;
    }

    /// <summary>
    /// Takes the entity off the stage and destroys its GameObject (at the end of the frame).
    /// </summary>
    public void DeleteEntity( EntityBase _entity )
    {
        if ( null == _entity )
        {
            return;
        }

        RemoveEntity( _entity );
        GameObject.Destroy( _entity.gameObject );
    }

    /// <summary>
    /// An eaten object leaves the stage but is kept, hidden under the eater's object.
    /// </summary>
    public void TakeObjectEntity( ObjectEntity _entity, Transform _parent )
    {
        RemoveEntity( _entity );
        _entity.transform.SetParent( _parent );
        _entity.gameObject.SetActive( false );
    }

    /// <summary>
    /// Deletes every monster.
    /// </summary>
    public void MonsterClear()
    {
        List<MonsterEntity> list = new List<MonsterEntity>( m_monsterList.Values );
        for ( int i = 0; i < list.Count; i++ )
        {
            DeleteEntity( list[i] );
        }
    }

    /// <summary>
    /// Deletes every entity.
    /// </summary>
    public void Clear()
    {
        List<EntityBase> list = new List<EntityBase>( m_entityList.Values );
        for ( int i = 0; i < list.Count; i++ )
        {
            DeleteEntity( list[i] );
        }

        m_entityList.Clear();
        m_monsterList.Clear();
        m_objectList.Clear();
    }

    /// <summary>
    /// Is an item monster alive on the stage?
    /// </summary>
    public bool IsHaveMonster_item()
    {
        foreach ( KeyValuePair<int, MonsterEntity> KVP in m_monsterList )
        {
            if ( EntityBase.IsLife( KVP.Value ) && eMOB_CAT.item == KVP.Value.getMonsterRecord.mob_cat )
            {
                return true;
            }
        }

        return false;
    }

    private void RemoveEntity( EntityBase _entity )
    {
        int id = _entity.gameObject.GetInstanceID();
        m_entityList.Remove( id );
        m_monsterList.Remove( id );
        m_objectList.Remove( id );
        _entity.SetDelete();
    }

    private Vector3 GetGroundPos( Vector3 _pos )
    {
        _pos.y = 0f;
        return _pos;
    }
}
