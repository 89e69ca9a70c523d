/*
 * Runs the spawn slots of the current map's SpawnRecord. The first eligible frame loads the record
 * and resets every slot. On later frames, a change in player level re-rolls the locks on empty
 * slots. Each free slot that passes the boss-map rules, or the lock and distance rules,
 * accumulates time until its appearTime; it is then marked isSpawn, and a coroutine creates its
 * monster or object one frame later. SpawnBossMob and CreateBossEntity are separate entry points
 * for boss minions and the boss itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnStage : MonoBehaviour
{
    /// <summary>
    /// Stays null until Update loads it from the map record's spawnIdx.
    /// </summary>
    private SpawnRecord     m_spawnRecord   = null;

    /// <summary>
    /// Last player level seen. Starting at 1 means a level-1 player triggers no lock roll.
    /// </summary>
    private int             m_currentLevel      = 1;

    private int             m_maxSpawnCount     = 10;        // 스텐식스 몬스터 최대 숫자

    private int             m_small_count   = 0;
    private int             m_big_count     = 0;
    /// <summary>
    /// Percent thresholds read in Start from global table entries 202 and 203. At player level 2 or
    /// 3 a slot stays unlocked when a roll of 0 to 99 is not above the matching value.
    /// </summary>
    int                     m_spawn_level_2   = 0;
    int                     m_spawn_level_3   = 0;

    public SpawnRecord getSpawnRecord
    {
        get
        {
            return m_spawnRecord;
        }
    }

    private int             m_spawnIndex    = 0;

    /// <summary>
    /// Looks up the record and resets each slot. Slots with isAppearTime start their timer at 0;
    /// all others start at float.MaxValue so they pass the appearTime check once eligible. Every
    /// slot's entity link is cleared. An unknown index leaves m_spawnRecord null, so Update tries
    /// again each frame.
    /// </summary>
    public void SetSpawnRecord( int _index )
    {
        m_spawnRecord = XcSingleton<TableMgr>.Instance.spawnTable.GetRecord( _index );
        if ( m_spawnRecord == null )
        {
            return;
        }

        foreach ( SpawnData data in m_spawnRecord.spawnList )
        {
            if ( !data.isAppearTime )
            {
                data.time = float.MaxValue;
            }
            else
            {
                data.time = 0.0f;
            }
            data.spawnEntity = null;
        }
    }

    void Start ()
    {
        m_spawn_level_2     = XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 202 );
        m_spawn_level_3     = XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 203 );
    }

    void Update ()
    {
        // A missing manager, a pause or a missing player ends the frame here. isSpawnEnable
        // repeats the pause and player checks and adds the terrain and logic-manager checks.
        if ( null == MonoSingletonBase<SpawnManager>.Instance )
        {
            return;
        }
       
        if ( MonoSingletonBase<SpawnManager>.Instance.isPause )
        {
            return;
        }

        if ( null == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            return;
        }

        if ( !MonoSingletonBase<SpawnManager>.Instance.isSpawnEnable )
        {
            return;
        }


        // The frame that loads the record only loads it; spawning starts on the next frame.
        if ( getSpawnRecord == null )
        {
            SetSpawnRecord( XcSingleton<GameLogicMgr>.Instance.getMapRecord.spawnIdx );
            return;
        }

        // Player level drives both the lock roll below and the size tables in Create_monster.
        int a_player_level = 1;
        if ( null != XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            a_player_level = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData.expData.getLevel;
        }

        bool isLevelChange = false;
        if ( m_currentLevel != a_player_level )
        {
            m_currentLevel = a_player_level;
            isLevelChange = true;
        }

        
        // On a level change, every empty slot is first unlocked. At levels 2 and 3 it is locked
        // again when Random.Range(0, 100) exceeds the threshold: with a threshold of 70, rolls 71
        // to 99 lock, so about 29% of slots lock. Other levels leave every slot unlocked, and
        // slots holding an entity keep their lock.
        if ( isLevelChange )
        {
            for ( int i = 0; i < m_spawnRecord.spawnList.Count; i++ )
            {
                SpawnData data = m_spawnRecord.spawnList[i];
                if ( null != data.spawnEntity )
                {
                    continue;
                }

                data.isLock = false;
                if ( a_player_level == 2 )
                {
                    if ( UnityEngine.Random.Range( 0, 100 ) > m_spawn_level_2  )
                    {
                        data.isLock = true;
                    }
                }
                else if ( a_player_level == 3 )
                {
                    if ( UnityEngine.Random.Range( 0, 100 ) > m_spawn_level_3 )
                    {
                        data.isLock = true;
                    }
                }
            }
        }

        // A slot is skipped while it still holds an entity or while its creation coroutine is
        // pending (isSpawn).
        for ( int i = 0; i < m_spawnRecord.spawnList.Count; i++ )
        {
            SpawnData data = m_spawnRecord.spawnList[i];
            if ( null != data.spawnEntity )
            {
                continue;
            }

            if ( data.isSpawn )
            {
                continue;
            }

            // On a boss map, only boss slots run before the boss has appeared. After it has
            // appeared, only non-boss slots run, and only while no boss entity is registered.
            if ( null != XcSingleton<GameLogicMgr>.Instance.getMapRecord && XcSingleton<GameLogicMgr>.Instance.getMapRecord.boss )
            {
                // 보스 맵일 경우
                if ( data.isBoss && XcSingleton<GameLogicMgr>.Instance.isBossAppeared )
                {
                    continue;
                }

                if ( !data.isBoss && !XcSingleton<GameLogicMgr>.Instance.isBossAppeared )
                {
                    continue;
                }

                if ( !data.isBoss && (null != XcSingleton<GameLogicMgr>.Instance.getBossEntity) )
                {
                    continue;
                }
            }
            else
            {
                // Elsewhere, a locked slot is skipped only above level 1. A slot farther than
                // eight times the player's current model size is also skipped, measured in 3D;
                // size 1.5 gives 12 units.
                if ( 1 < a_player_level && data.isLock )
                {
                    continue;
                }

                float dis = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getSize * 8f;
                if ( Vector3.Distance( XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos, data.pos ) > dis )
                {
                    continue;
                }
            }

            // The timer only grows on frames where the slot passed every check, so time spent out
            // of range or locked does not count.
            data.time += Time.deltaTime;

            if ( data.time < data.appearTime )
            {
                continue;
            }

            // isSpawn is set before the coroutine starts so the same slot is not queued again on
            // the next frame.
            data.isSpawn = true;

            StartCoroutine( CreateMonster( data ) );
        }
	}

    /// <summary>
    /// Waits one frame, then, unless paused, draws a random entry from the slot's monster group and
    /// creates a monster or an object. Other entity types or missing records create nothing. Either
    /// way, the slot's timer returns to 0 and isSpawn is cleared, so a slot that created nothing
    /// becomes eligible again after appearTime.
    /// </summary>
    public IEnumerator CreateMonster( SpawnData _data )
    {
        yield return null;

        if ( false == MonoSingletonBase<SpawnManager>.Instance.isPause )
        {
            MonsterGroupRecord monsterGroupRecord = XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord( _data.entityIdx );
            if ( monsterGroupRecord != null )
            {
                MonsterGroupData groupData = monsterGroupRecord.GetRandomIdx();
                if ( groupData != null )
                {
                    if ( groupData.entityType == eENTITY_TYPE.MONSTER )
                    {
                        Create_monster( _data, groupData );
                    }
                    else if ( groupData.entityType == eENTITY_TYPE.OBJECT )
                    {
                        Create_object( _data, groupData );
                    }
                }
            }
        }

        _data.time = 0.0f;
        _data.isSpawn = false;

        yield return null;
    }

    /// <summary>
    /// Size by category: gold, item and peach get 0.65, trap uses the record's scale, and
    /// gold_change gets 0.7.
    /// </summary>
    void Create_monster( SpawnData _data, MonsterGroupData _mobGroupData )
    {
        MonsterData mobdata = new MonsterData();
        mobdata.tableIndex = _mobGroupData.tableIdx;

        MonsterRecord record = XcSingleton<TableMgr>.Instance.monsterTable.GetRecord( mobdata.tableIndex );
        if ( record != null )
        {
            int                     a_level     = 1;
            if ( null != XcSingleton<GameLogicMgr>.Instance.getPlayer )
            {
                a_level     = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData.expData.getLevel;
            }
            
            float size = 1f;
            if ( record.mob_cat == eMOB_CAT.gold || 
                 record.mob_cat == eMOB_CAT.item ||
                 record.mob_cat == eMOB_CAT.peach )
            {
                size = 0.65f;
            }
            else if ( record.mob_cat == eMOB_CAT.trap )
            {
                size = record.scale;
            }
            else if ( record.mob_cat == eMOB_CAT.gold_change )
            {
                size = 0.7f;
            }

            else
            {
                // Every other category picks index 0 or 1 using weights from global entries 200
                // and 201. A roll from 0 to sum-1 takes the first index whose running total
                // exceeds it. With weights 60 and 40, rolls 0 to 59 give index 0 and 60 to 99 give
                // index 1. If both weights are 0 the roll is 0, no total exceeds it, and index 0
                // stays.
                List<int>   a_mobRatio      = new List<int>();

                a_mobRatio.Add( XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 200 ) );
                a_mobRatio.Add( XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 201 ) );

                int ratio_count = 0;
                for ( int i = 0 ; i < a_mobRatio.Count ; i++  )
                {
                    ratio_count += a_mobRatio[i];
                }

                int a_select_ratio = UnityEngine.Random.Range( 0, ratio_count );
                int a_select_mob = 0;

                ratio_count = 0;
                for ( int i = 0 ; i < a_mobRatio.Count ; i++  )
                {
                    ratio_count += a_mobRatio[i];
                    if ( ratio_count > a_select_ratio )
                    {
                        a_select_mob = i;
                        break;
                    }
                }

                // Index 0 sizes player levels 1, 2 and 3 as 0.7, 1.3 and 2.2; index 1 as 1.3, 2.2
                // and 3.71. Any other level keeps size 1.
                if ( a_select_mob == 0 )          // 작은 적
                {
                    if ( a_level == 1 )
                    {
                        size = 0.7f;
                    }
                    else if ( a_level == 2 )
                    {
                        size = 1.3f;
                    }
                    else if ( a_level == 3 )
                    {
                        size = 2.2f;
                    }
                }
                else
                {
                    if ( a_level == 1 )
                    {
                        size = 1.3f;
                    }
                    else if ( a_level == 2 )
                    {
                        size = 2.2f;
                    }
                    else if ( a_level == 3 )
                    {
                        size = 3.71f;
                    }
                }

                // 점수에 따라 이속을 붙이기 .
                float delta_speed = (float)XcSingleton<GameInfoMgr>.Instance.gameData.getScore / 
                                                        XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 21 ) * 
                                                        XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 20 );

                // The bonus is the score divided by entry 21 and multiplied by entry 20, in float,
                // then capped at entry 22. A score of 500 with entry 21 at 100 and entry 20 at 0.1
                // gives 0.5 unless the cap is lower. Only this branch sets addSpeed.
                if ( delta_speed > XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 22 ) )
                {
                    delta_speed = XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 22 );
                }

                mobdata.addSpeed = delta_speed;
            }

            // These overrides apply after the category sizing: OBJECT gets 0.7, portal and
            // boss_portal use the record's scale, and a boss slot gets 3.71 whatever its category.
            if ( record.mob_cat == eMOB_CAT.OBJECT )
            {
                size = 0.7f;
            }
            else if ( record.mob_cat == eMOB_CAT.portal ||
                      record.mob_cat == eMOB_CAT.boss_portal )
            {
                size = record.scale;
            }

            if ( _data.isBoss )
            {
                size = 3.71f;
            }

            mobdata.size = size;
            // Slot monsters spawn turned 180 degrees about the up axis.
            MonsterEntity monster = XcSingleton<EntityMgr>.Instance.AddMonsterEntity( mobdata, _data.pos, Quaternion.AngleAxis( 180, Vector3.up ) );
            if ( null != monster )
            {
                // The two-way link keeps the slot skipped while the monster exists and lets
                // SpawnManager reach the slot when it culls the monster.
                _data.spawnEntity = monster;

                monster.spawnData = _data;
                monster.isBoss = _data.isBoss;
                // A boss also becomes GameLogicMgr's boss entity, turns on TerrainMgr's rectangle
                // clamp and switches the logic state to boss.
                if ( monster.isBoss )
                {
                    XcSingleton<GameLogicMgr>.Instance.SetBossEntity( monster );
                    MonoSingletonBase<TerrainMgr>.Instance.isUseRect = true;
                    XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState( eLOGIC_STATE.boss );
                }
            }
        }
    }

    /// <summary>
    /// Objects get a fixed size of 0.7 and identity rotation. Only the slot is linked to the
    /// entity, not the other way round.
    /// </summary>
    void Create_object( SpawnData _data, MonsterGroupData _mobGroupData )
    {
        ObjectData objData = new ObjectData();
        objData.tableIndex = _mobGroupData.tableIdx;

        ObjectRecord record = XcSingleton<TableMgr>.Instance.objectTable.GetRecord( objData.tableIndex );
        if ( record != null )
        {
            objData.size = 0.7f;
            ObjectEntity entity = XcSingleton<EntityMgr>.Instance.AddObjectEntity( objData, _data.pos, Quaternion.identity );
            if ( null != entity )
            {
                _data.spawnEntity = entity;
            }
        }
    }

    /// <summary>
    /// Ignored while paused; otherwise CreateBossSpawn does the creation one frame later.
    /// </summary>
    public void SpawnBossMob( int groupIdx, Vector3 pos )
    {
        if ( MonoSingletonBase<SpawnManager>.Instance.isPause )
        {
            return;
        }

        StartCoroutine( CreateBossSpawn( groupIdx, pos ) );
    }

    public IEnumerator CreateBossSpawn( int groupIdx, Vector3 pos )
    {
        yield return null;

        if (false == MonoSingletonBase<SpawnManager>.Instance.isPause)
        {
            MonsterGroupRecord monsterGroupRecord = XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord(groupIdx);
            if (monsterGroupRecord != null)
            {
                MonsterGroupData groupData = null;
               
                // Outside the play state, or while an item monster already exists, the draw
                // excludes item entries. Only MONSTER entries are created.
                if (XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState != eLOGIC_STATE.play)
                {
                    groupData = monsterGroupRecord.GetRandomIdx_no_item();
                }
                else  if (XcSingleton<EntityMgr>.Instance.IsHaveMonster_item())
                {
                    groupData = monsterGroupRecord.GetRandomIdx_no_item();
                }
                else
                {
                    groupData = monsterGroupRecord.GetRandomIdx();
                }

                if (groupData != null)
                {
                    if (groupData.entityType == eENTITY_TYPE.MONSTER)
                    {
                        Create_monster_boss( groupData, pos );
                    }
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Same sizing as Create_monster, except the weights come from entries 204 and 205 and there is
    /// no boss-slot override. The monster gets identity rotation and no spawn slot, and is flagged
    /// isBossSpawn.
    /// </summary>
    void Create_monster_boss( MonsterGroupData _mobGroupData, Vector3 _pos )
    {
        MonsterData mobdata = new MonsterData();
        mobdata.tableIndex  = _mobGroupData.tableIdx;

        MonsterRecord record = XcSingleton<TableMgr>.Instance.monsterTable.GetRecord( mobdata.tableIndex );
        if ( record != null )
        {
            int   a_level   = 1;
            if ( null != XcSingleton<GameLogicMgr>.Instance.getPlayer )
            {
                a_level     = XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData.expData.getLevel;
            }

            float size = 1f;
            if ( record.mob_cat == eMOB_CAT.gold || 
                 record.mob_cat == eMOB_CAT.item ||
                 record.mob_cat == eMOB_CAT.peach )
            {
                size = 0.65f;
            }
            else if ( record.mob_cat == eMOB_CAT.trap )
            {
                size = record.scale;
            }
            else if ( record.mob_cat == eMOB_CAT.gold_change )
            {
                size = 0.7f;
            }

            else
            {
                List<int>   a_mobRatio      = new List<int>();

                a_mobRatio.Add( XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 204 ) );
                a_mobRatio.Add( XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 205 ) );

                int ratio_count = 0;
                for ( int i = 0 ; i < a_mobRatio.Count ; i++  )
                {
                    ratio_count += a_mobRatio[i];
                }

                int a_select_ratio = UnityEngine.Random.Range( 0, ratio_count );
                int a_select_mob = 0;

                ratio_count = 0;
                for ( int i = 0 ; i < a_mobRatio.Count ; i++  )
                {
                    ratio_count += a_mobRatio[i];
                    if ( ratio_count > a_select_ratio )
                    {
                        a_select_mob = i;
                        break;
                    }
                }

                if ( a_select_mob == 0 )          // 작은 적
                {
                    if ( a_level == 1 )
                    {
                        size = 0.7f;
                    }
                    else if ( a_level == 2 )
                    {
                        size = 1.3f;
                    }
                    else if ( a_level == 3 )
                    {
                        size = 2.2f;
                    }
                }
                else
                {
                    if ( a_level == 1 )
                    {
                        size = 1.3f;
                    }
                    else if ( a_level == 2 )
                    {
                        size = 2.2f;
                    }
                    else if ( a_level == 3 )
                    {
                        size = 3.71f;
                    }
                }

                // 점수에 따라 이속을 붙이기 .
                float delta_speed = (float)XcSingleton<GameInfoMgr>.Instance.gameData.getScore / 
                                                        XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int( 21 ) * 
                                                        XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 20 );

                if ( delta_speed > XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 22 ) )
                {
                    delta_speed = XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float( 22 );
                }

                mobdata.addSpeed = delta_speed;
            }

            if ( record.mob_cat == eMOB_CAT.OBJECT )
            {
                size = 0.7f;
            }
            else if ( record.mob_cat == eMOB_CAT.portal ||
                      record.mob_cat == eMOB_CAT.boss_portal )
            {
                size = record.scale;
            }

            mobdata.size = size;
            MonsterEntity monster = XcSingleton<EntityMgr>.Instance.AddMonsterEntity( mobdata, _pos, Quaternion.identity );
            if ( null != monster )
            {
                monster.isBossSpawn = true;
            }
        }
    }

    /// <summary>
    /// Creates the boss from the first boss slot that is empty, not pending and has a group record.
    /// The boss is twice the player's original model size and is linked to the slot. Unlike
    /// Create_monster, it sets neither the monster's spawnData nor its boss registration. Returns
    /// null with no record, no player or no such slot.
    /// </summary>
    public MonsterEntity CreateBossEntity()
    {
        if ( m_spawnRecord == null )
        {
            return null;
        }

        if ( null == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            return null;
        }

        foreach ( SpawnData data in m_spawnRecord.spawnList )
        {
            if ( null != data.spawnEntity )
            {
                continue;
            }

            if ( data.isBoss == false )
            {
                continue;
            }

            if ( data.isSpawn )
            {
                continue;
            }

            data.isSpawn = true;

            MonsterGroupRecord monsterGroupRecord = XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord( data.entityIdx );
            if ( monsterGroupRecord != null )
            {
                MonsterData mobdata = new MonsterData();
                mobdata.tableIndex = monsterGroupRecord.GetRandomIdx().tableIdx;

                mobdata.size = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getOrgSize * 2.0f;
                MonsterEntity monster = XcSingleton<EntityMgr>.Instance.AddMonsterEntity( mobdata, data.pos, Quaternion.AngleAxis( 180, Vector3.up ) );
                data.spawnEntity = monster;
                data.time = 0.0f;
                data.isSpawn = false;
                return monster;
            }
        }

        return null;
    }
}
