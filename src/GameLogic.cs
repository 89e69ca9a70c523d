/*
 * Per-frame driver for in-game logic. It stays idle unless the state was play when it started.
 * Each frame it also waits until the SpawnManager, TerrainMgr and UIPlayDlg singletons exist. On
 * the first frame they all exist it calls GameLogicMgr.Begin once, then it forwards Update and
 * LateUpdate to GameLogicMgr.
 */
using UnityEngine;

#region Header
/**
 * 名称：游戏中逻辑
 
 * 日期：2016.04.23
 * 描述：游戏中逻辑
 **/
#endregion

public class GameLogic : MonoBehaviour {

    public bool isInit = false;
    bool m_isPause = false;
    void Start()
    {
        // The pause flag is set only here, so a component started outside the play state never
        // runs the logic.
        m_isPause = !(XcSingleton<GameSystemMgr>.Instance.getState == GameSystemMgr.eSTATE.play);
    }

    void Update()
    {
        if( m_isPause )
        {
            return;
        }

        if (null == MonoSingletonBase<SpawnManager>.Instance)
        {
            return;
        }
        if (null == MonoSingletonBase<TerrainMgr>.Instance)
        {
            return;
        }
        if (null == MonoSingletonBase<UIPlayDlg>.Instance)
        {
            return;
        }

        // isInit makes Begin run once per component, on the first frame the three singletons are
        // all present.
        if (!isInit)
        {
            XcSingleton<GameLogicMgr>.Instance.Begin();
            isInit = true;
        }
        //调用逻辑的update函数
        XcSingleton<GameLogicMgr>.Instance.Update();
    }

    /// <summary>
    /// LateUpdate checks the same three singletons but neither the pause flag nor isInit, so
    /// GameLogicMgr.LateUpdate can run before Begin or while paused.
    /// </summary>
    void LateUpdate()
    {
        if (null == MonoSingletonBase<SpawnManager>.Instance)
        {
            return;
        }
        if (null == MonoSingletonBase<TerrainMgr>.Instance)
        {
            return;
        }
        if (null == MonoSingletonBase<UIPlayDlg>.Instance)
        {
            return;
        }

        XcSingleton<GameLogicMgr>.Instance.LateUpdate();
    }
}
