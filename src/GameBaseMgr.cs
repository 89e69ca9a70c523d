using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the game's scenes: the main menu scene, a map's stage scene (the map record's strPath) and
/// the boss map's scene.
/// </summary>
public class GameBaseMgr : XcSingleton<GameBaseMgr>
{
    public const string MAIN_SCENE = "Main";
    public const int BOSS_MAP_IDX = 100;

    bool m_isBossRun = false;

    public void OpenMainScene()
    {
        SceneManager.LoadScene( MAIN_SCENE );
    }

    /// <summary>
    /// During OpenBossScene the boss map is opened in place of the map asked for.
    /// </summary>
    public void OpenStageScene( int _mapIdx )
    {
        if ( m_isBossRun )
        {
            _mapIdx = BOSS_MAP_IDX;
            XcSingleton<GameLogicMgr>.Instance.SetMapRecord( _mapIdx );
        }

        MapRecord record = XcSingleton<TableMgr>.Instance.mapTable.GetRecord( _mapIdx );
        if ( null == record )
        {
            Debug.LogError( "GameBaseMgr: no map record " + _mapIdx );
            return;
        }

        SceneManager.LoadScene( record.strPath );
    }

    /// <summary>
    /// The main menu's boss button: a new run, started as the Start button starts one (play state),
    /// on the boss map.
    /// </summary>
    public void OpenBossScene()
    {
        XcSingleton<GameLogicMgr>.Instance.SetGameInit();
        m_isBossRun = true;
        XcSingleton<GameSystemMgr>.Instance.SetState( GameSystemMgr.eSTATE.play );
        m_isBossRun = false;
    }
}
