using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the monster states (MobState_/MonState_). The AI added to a state runs each frame while
/// the state runs and starts afresh when the state is entered.
/// </summary>
public class MonsterFsm : BaseFsm
{
    /// <summary>
    /// Seconds between the boss's minion spawns.
    /// </summary>
    public const float bossMobDelay = 5f;

    private MonsterEntity   m_entity    = null;
    private List<AiBase>    m_aiList    = new List<AiBase>();

    public MonsterFsm( MonsterEntity _entity )
    {
        m_entity = _entity;
    }

    public EntityBase getEntity
    {
        get { return m_entity; }
    }

    public MonsterEntity getMonsterEntity
    {
        get { return m_entity; }
    }

    public void AddAiLogic( AiBase _ai )
    {
        m_aiList.Add( _ai );
    }

    public override void Enter( MsgBase _msg )
    {
        base.Enter( _msg );

        for ( int i = 0; i < m_aiList.Count; i++ )
        {
            m_aiList[i].Reset();
        }
    }

    /// <summary>
    /// An AI that changes the state stops the others for this frame.
    /// </summary>
    public override void Update()
    {
        base.Update();

        for ( int i = 0; i < m_aiList.Count; i++ )
        {
            if ( this != m_entity.getFsmMgr.getCurFsm )
            {
                return;
            }
            m_aiList[i].Update();
        }
    }

    /// <summary>
    /// During the fight (logic state play) the boss spawns minions of its monster group near itself
    /// every bossMobDelay seconds through the stage spawner.
    /// </summary>
    public void Update_Boss()
    {
        if ( !m_entity.isBoss )
        {
            return;
        }

        if ( eLOGIC_STATE.play != XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState )
        {
            return;
        }

        if ( null == MonoSingletonBase<SpawnManager>.Instance || null == MonoSingletonBase<SpawnManager>.Instance.stageSpawn )
        {
            return;
        }

        if ( m_entity.spawnTime < m_entity.bossMobTime )
        {
            return;
        }
        m_entity.bossMobTime = m_entity.spawnTime + bossMobDelay;

        Vector3 pos = m_entity.getMover.getPos + ( Quaternion.AngleAxis( Random.Range( 0f, 360f ), Vector3.up ) * Vector3.right * m_entity.getModel.getSize * 2f );
        MonoSingletonBase<SpawnManager>.Instance.stageSpawn.SpawnBossMob( m_entity.getMonsterRecord.mobGroupIdx, pos );
    }

    /// <summary>
    /// The shadow mark warns of a monster bigger than the player.
    /// </summary>
    public void CheckShadow()
    {
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        if ( !EntityBase.IsLife( player ) )
        {
            m_entity.getModel.SetShowShadow( false );
            return;
        }

        m_entity.getModel.SetShowShadow( m_entity.getModel.getSize > player.getModel.getSize );
    }
}
