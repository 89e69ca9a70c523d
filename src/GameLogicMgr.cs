using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one stage: the logic state machine (ready, wave, play, boss, result), the player, the map,
/// the boss and the run's values (gold, play time, wave). GameLogic calls Begin once the stage
/// managers exist, then Update and LateUpdate every frame. The run's user data is kept from stage
/// to stage (portals, retry) until SetGameInit starts a new run.
/// </summary>
public class GameLogicMgr : XcSingleton<GameLogicMgr>
{
    FsmMgr<eLOGIC_STATE> m_logicMgr = new FsmMgr<eLOGIC_STATE>();
    UserEntity m_player = null;
    UserData m_userData = null;
    List<int> m_objectList = new List<int>();
    MapRecord m_mapRecord = null;

    MonsterEntity m_bossEntity = null;
    bool m_isBossAppeared = false;

    bool m_isPause = false;
    bool m_isKeyInverse = false;
    bool m_isResult = false;
    float m_playTime = 0f;
    int m_waveIdx = 0;
    int m_level = 0;
    long m_gold = 0;

    #region property
    public FsmMgr<eLOGIC_STATE> getLogicMgr
    {
        get { return m_logicMgr; }
    }

    public UserEntity getPlayer
    {
        get { return m_player; }
    }

    public UserData userData
    {
        get { return m_userData; }
        set { m_userData = value; }
    }

    /// <summary>
    /// Record indexes of the objects the player carried when it left the last stage.
    /// </summary>
    public List<int> objectList
    {
        get { return m_objectList; }
    }

    public MapRecord getMapRecord
    {
        get { return m_mapRecord; }
    }

    public EntityBase getBossEntity
    {
        get { return m_bossEntity; }
    }

    public bool isBossWave
    {
        get { return null != m_mapRecord && m_mapRecord.boss; }
    }

    public bool isBossAppeared
    {
        get { return m_isBossAppeared; }
    }

    public bool isPause
    {
        get { return m_isPause; }
    }

    public bool isKeyInverse
    {
        get { return m_isKeyInverse; }
    }

    public float getPlayTime
    {
        get { return m_playTime; }
    }

    public int getWaveIdx
    {
        get { return m_waveIdx; }
    }

    /// <summary>
    /// The gold picked up in this run; the result dialog banks it.
    /// </summary>
    public long getGold
    {
        get { return m_gold; }
    }

    bool isPlayState
    {
        get { return GameSystemMgr.eSTATE.play == XcSingleton<GameSystemMgr>.Instance.getState; }
    }

    public long getCash
    {
        get { return XcSingleton<GameInfoMgr>.Instance.gameData.getCash; }
    }
    #endregion // property

    /// <summary>
    /// A new run (main menu Start): score, gold, play time, retries, the user data and the boss
    /// are reset.
    /// </summary>
    public void SetGameInit()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetScore( 0 );
        XcSingleton<GameInfoMgr>.Instance.getReStartCount = 0;
        m_gold = 0;
        m_playTime = 0f;
        m_userData = null;
        m_objectList.Clear();
        m_isResult = false;
        m_isPause = false;
        ResetBoss();
    }

    public void SetMapRecord( int _mapIdx )
    {
        m_mapRecord = XcSingleton<TableMgr>.Instance.mapTable.GetRecord( _mapIdx );
        ResetBoss();
    }

    /// <summary>
    /// Builds the logic states, creates the player with the run's user data at the map's player
    /// position, hands the play dialog's joystick to the logic states and starts at ready.
    /// </summary>
    public void Begin()
    {
        ResetBoss();
        m_isPause = false;
        // The last stage ended in the result dialog, which banked the run's gold.
        if ( m_isResult )
        {
            m_gold = 0;
            m_isResult = false;
        }

        m_logicMgr = new FsmMgr<eLOGIC_STATE>();
        m_logicMgr.AddFsm( eLOGIC_STATE.ready, new GameLogicReady() );
        m_logicMgr.AddFsm( eLOGIC_STATE.wave, new GameLogicWave() );
        m_logicMgr.AddFsm( eLOGIC_STATE.play, new GameLogicPlay() );
        m_logicMgr.AddFsm( eLOGIC_STATE.boss, new GameLogicWave_Boss() );
        m_logicMgr.AddFsm( eLOGIC_STATE.result, new GameLogicResult() );

        if ( null == m_userData )
        {
            m_userData = new UserData();
        }
        m_player = XcSingleton<EntityMgr>.Instance.AddUserEntity( m_userData, TerrainMgr.GetPlayerPos( m_mapRecord.spawnIdx ), Quaternion.identity );
        // The objects the player carried out of the last stage come along, hidden under it.
        for ( int i = 0; i < m_objectList.Count; i++ )
        {
            ObjectData objData = new ObjectData();
            objData.tableIndex = m_objectList[i];
            ObjectEntity obj = XcSingleton<EntityMgr>.Instance.AddObjectEntity( objData, m_player.getMover.getPos, Quaternion.identity );
            if ( null != obj )
            {
                XcSingleton<EntityMgr>.Instance.TakeObjectEntity( obj, m_player.transform );
                m_player.getObjList.Add( obj );
            }
        }
        m_level = m_userData.expData.getLevel;
        SetWaveIdx( m_userData.expData.getLevelRecord.mapname );
        if ( null != MonoSingletonBase<CameraMgr>.Instance )
        {
            MonoSingletonBase<CameraMgr>.Instance.SetSize( m_userData.expData.getLevelRecord.cameraSize );
        }

        UIJoystick joystick = MonoSingletonBase<UIPlayDlg>.Instance.joystick;
        if ( null != joystick )
        {
            joystick.SetOnJoystickMove( OnJoystickMove );
            joystick.SetOnJoystickStop( OnJoystickStop );
        }

        m_logicMgr.SetState( eLOGIC_STATE.ready );
    }

    /// <summary>
    /// The stage's logic runs only while the game is in its play state (a menu stops it). A change
    /// of the player's level during play starts a wave and recolours the mini map.
    /// </summary>
    public void Update()
    {
        if ( !isPlayState )
        {
            return;
        }
        m_logicMgr.Update();
        UpdateBoss();

        if ( m_logicMgr.getCurState == eLOGIC_STATE.play && EntityBase.IsLife( m_player ) )
        {
            int level = m_player.getUserData.expData.getLevel;
            if ( m_level != level )
            {
                m_level = level;
                MonoSingletonBase<UIPlayDlg>.Instance.miniMapDlg.ResetPlayerLevelUp();
                m_logicMgr.SetState( eLOGIC_STATE.wave );
            }
        }
    }

    public void LateUpdate()
    {
        if ( !isPlayState )
        {
            return;
        }
        m_logicMgr.LateUpdate();
    }

    #region boss
    /// <summary>
    /// The boss has appeared on this stage.
    /// </summary>
    public void SetBossEntity( MonsterEntity _boss )
    {
        m_bossEntity = _boss;
        m_isBossAppeared = true;
    }

    /// <summary>
    /// A boss that dies (eaten: DEATH) is added to the boss list and saved, which unlocks the main
    /// menu's boss button. A boss removed without dying (a wave clears the monsters) has not been
    /// beaten: the boss slot spawns it again.
    /// </summary>
    void UpdateBoss()
    {
        if ( ReferenceEquals( null, m_bossEntity ) || EntityBase.IsLife( m_bossEntity ) )
        {
            return;
        }

        if ( null != m_bossEntity && m_bossEntity.IsCurState( eENTITY_FSM.DEATH ) )
        {
            GameData gameData = XcSingleton<GameInfoMgr>.Instance.gameData;
            int index = m_bossEntity.getMonsterRecord.index;
            if ( !gameData.bossList.Contains( index ) )
            {
                gameData.bossList.Add( index );
            }
            gameData.SaveFile();
        }
        else
        {
            m_isBossAppeared = false;
        }
        m_bossEntity = null;
    }

    void ResetBoss()
    {
        m_bossEntity = null;
        m_isBossAppeared = false;
    }
    #endregion // boss

    #region joystick
    void OnJoystickMove( Vector2 _direct, float _delta )
    {
        if ( m_isPause || null == m_logicMgr.getCurFsm )
        {
            return;
        }
        m_logicMgr.getCurFsm.OnJoystickMove( _direct, _delta );
    }

    void OnJoystickStop()
    {
        if ( null == m_logicMgr.getCurFsm )
        {
            return;
        }
        m_logicMgr.getCurFsm.OnJoystickStop();
    }
    #endregion // joystick

    public void SetPause( bool _pause )
    {
        m_isPause = _pause;
    }

    public void SetKeyInverse( bool _inverse )
    {
        m_isKeyInverse = _inverse;
    }

    /// <summary>
    /// The run has ended; the result state opens the result dialog.
    /// </summary>
    public void SetResult( bool _isWin )
    {
        m_isResult = true;
    }

    public void SetPlayTime( float _time )
    {
        m_playTime = _time;
    }

    public void SetWaveIdx( int _idx )
    {
        m_waveIdx = _idx;
    }

    public void AddGold( long _gold )
    {
        m_gold += _gold;
    }
}
