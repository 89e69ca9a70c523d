using UnityEngine;

/// <summary>
/// A monster (monster table). Its states are the MobState_ and MonState_ classes; it starts in IDLE
/// with the player as its target.
/// </summary>
public class MonsterEntity : EntityBase
{
    private bool        m_isBoss        = false;
    private bool        m_isBossSpawn   = false;
    private bool        m_isBossEdit    = false;
    private float       m_spawnTime     = 0f;
    private float       m_bossMobTime   = MonsterFsm.bossMobDelay;
    private SpawnData   m_spawnData     = null;

    public MonsterRecord getMonsterRecord
    {
        get { return m_record as MonsterRecord; }
    }

    public bool isBoss
    {
        get { return m_isBoss; }
        set { m_isBoss = value; }
    }

    /// <summary>
    /// A minion the boss spawned.
    /// </summary>
    public bool isBossSpawn
    {
        get { return m_isBossSpawn; }
        set { m_isBossSpawn = value; }
    }

    /// <summary>
    /// A boss placed for editing waits between short moves; no monster of the game is one.
    /// </summary>
    public bool isBossEdit
    {
        get { return m_isBossEdit; }
    }

    /// <summary>
    /// Seconds on the stage (paused time not counted).
    /// </summary>
    public float spawnTime
    {
        get { return m_spawnTime; }
    }

    /// <summary>
    /// The spawnTime at which the boss spawns its next minions (MonsterFsm.Update_Boss).
    /// </summary>
    public float bossMobTime
    {
        get { return m_bossMobTime; }
        set { m_bossMobTime = value; }
    }

    /// <summary>
    /// The spawn slot it came from, if any.
    /// </summary>
    public SpawnData spawnData
    {
        get { return m_spawnData; }
        set { m_spawnData = value; }
    }

    /// <summary>
    /// Size: the data's, else the record's scale. Speed: the record's plus the data's addSpeed.
    /// </summary>
    public void Init( MonsterRecord _record, MonsterData _data, Vector3 _pos, Quaternion _rot )
    {
        base.Init( _record, _pos, _rot, 0f < _data.size ? _data.size : _record.scale );
        m_mover.getMover.SetOrgMoveSpeed( _record.moveSpeed + _data.addSpeed );
        m_entityAttack.SetTargetEntity( XcSingleton<GameLogicMgr>.Instance.getPlayer );

        m_fsmMgr.AddFsm( eENTITY_FSM.IDLE, new MobState_Idle( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.RUN, new MobState_Run( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.READY_HIT, new MobState_HitReady( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.HIT, new MobState_Hit( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.END_HIT, new MobState_HitEnd( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.BE_HIT, new MobState_BeHit( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.DEATH, new MobState_Death( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.BOSS_SPAWN, new MobState_Spawn( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.FAILED, new MobState_Failed( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.VICTORY, new MobState_Vectory( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.ACTION, new MonState_Action( this ) );
        m_fsmMgr.AddFsm( eENTITY_FSM.MYTURN, new MonState_MyTurn( this ) );
        SetState( eENTITY_FSM.IDLE );
    }

    protected override void UpdateLogic()
    {
        m_spawnTime += Time.deltaTime;
    }
}
