/*
 * A state of the wave state machine that handles moving to a new terrain. Enter pauses spawning
 * and game logic, removes monsters and effects, and applies the map and camera size from the
 * player's level record. Update waits three seconds, then resumes logic and moves to the boss
 * state, or resumes spawning and moves to play. The owning GameLogicWave is passed in so that
 * Enter can call its ObjectSize.
 */
using UnityEngine;

#region Header
/**
 * 名称：游戏过关场景流程模块
 
 * 日期：2016.08.26
 * 描述：用于管理游戏的过关场景流程状态
 **/
#endregion

public class GameLogicWave_ChangeTerrain : BaseFsm {
    float m_time;
    GameLogicWave m_gameLogicWave;
    public GameLogicWave_ChangeTerrain( GameLogicWave _logicWave)
    {
        m_gameLogicWave = _logicWave;
    }

    public override void Enter(MsgBase _msg) {
        base.Enter(_msg);
        // Without a spawner nothing is paused or reset, and m_time keeps its previous value.
        if(null == MonoSingletonBase<SpawnManager>.Instance)
        {
            return;
        }
        // The timer restarts on each entry, so every terrain change lasts the full delay.
        m_time = 0;

        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        XcSingleton<GameLogicMgr>.Instance.SetPause(true);
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        XcSingleton<EffectMgr>.Instance.Clear();

        XcSingleton<GameLogicMgr>.Instance.SetWaveIdx(XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData.expData.getLevelRecord.mapname);
        MonoSingletonBase<CameraMgr>.Instance.SetSize(XcSingleton<GameLogicMgr>.Instance.getPlayer.getUserData.expData.getLevelRecord.cameraSize);

        m_gameLogicWave.ObjectSize();
    }

    public override void Update() {
        base.Update();

        if(null == XcSingleton<GameLogicMgr>.Instance.getPlayer)
        {
            return;
        }
        m_time += Time.deltaTime;
        // Frame times add up to 3 seconds; at 60 frames per second that is about 180 frames.
        if (m_time >= 3.0f)
        {
            XcSingleton<GameLogicMgr>.Instance.SetPause(false);
            // The boss state needs both the wave and the map record to mark a boss; spawning stays
            // paused there, while the play branch resumes it.
            if (XcSingleton<GameLogicMgr>.Instance.isBossWave&&XcSingleton<GameLogicMgr>.Instance.getMapRecord.boss)
            {
                XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.boss);
            }
            else
            {
                MonoSingletonBase<SpawnManager>.Instance.SetPause(false);
                XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
            }
        }
    }

    public override void End() {
        base.End();
    }
}
