/*
 * Tracks the top-level game state and starts the matching flow when it changes. Main and select
 * hand off to the base system, and play loads the selected map record and opens its stage scene.
 * SetPortal and SetBossPortal load a map the same way without touching the state: one picks a map
 * at random, the other uses the fixed boss map.
 */
using UnityEngine;

public class GameSystemMgr : XcSingleton<GameSystemMgr> 
{

    public enum eSTATE
    {
        intro = 0,
        main,
        play,
        select,
    }

    eSTATE m_state = eSTATE.intro;
    public eSTATE getState
    {
        get { return m_state; }
    }
	
    public void SetState(eSTATE _state)
    {
        // The state is stored before the switch, so getState already reports the new value while
        // the start routines run. Intro only stores it.
        m_state = _state;
        switch (_state)
        {
            case eSTATE.intro:
                break;
            case eSTATE.main:
                MonoSingletonBase<GameBaseSystem>.Instance.Start_Main();
                break;
            case eSTATE.play:
                Init_play();
                break;
            case eSTATE.select:
                MonoSingletonBase<GameBaseSystem>.Instance.Start_Select();
                break;
        }
    }

    void Init_play()
    {
        // The selected-user index is used as the map index for both the map record and the stage
        // scene. The record is set before the scene opens.
        XcSingleton<GameLogicMgr>.Instance.SetMapRecord(XcSingleton<GameInfoMgr>.Instance.userData.getSelectUserIdx);
        GameBaseMgr.Instance.OpenStageScene(XcSingleton<GameInfoMgr>.Instance.userData.getSelectUserIdx);
        AnalyticsMgr.Instance.SendEvent_GamePlay();
    }

    public void SetPortal()
    {
        System.Collections.Generic.List<int> _list = new System.Collections.Generic.List<int>();
        // Candidates are every map except the one keyed by the selected index and any boss map.
        // One is drawn uniformly; for example, 4 candidates give Random.Range(0, 4), which returns
        // 0 to 3.
        foreach (var item in XcSingleton<TableMgr>.Instance.mapTable.getRecordList)
        {
            if (item.Key == XcSingleton<GameInfoMgr>.Instance.userData.getSelectUserIdx)
                continue;

            if (true == item.Value.boss)
                continue;

            _list.Add(item.Key);
        }

        int index = Random.Range(0, _list.Count);
        int _mapIdx = _list[index];

        XcSingleton<GameLogicMgr>.Instance.SetMapRecord(_mapIdx);
        GameBaseMgr.Instance.OpenStageScene(_mapIdx);
    }

    /// <summary>
    /// The boss stage is always the boss map, GameBaseMgr.BOSS_MAP_IDX.
    /// </summary>
    public void SetBossPortal()
    {
        XcSingleton<GameLogicMgr>.Instance.SetMapRecord(GameBaseMgr.BOSS_MAP_IDX);
        GameBaseMgr.Instance.OpenStageScene(GameBaseMgr.BOSS_MAP_IDX);
    }

}
