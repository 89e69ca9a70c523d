/*
 * Scene singleton that gates spawning and removes distant monsters. isSpawnEnable is true only
 * when spawning is not paused and the terrain manager, game logic manager and player all exist;
 * SpawnStage checks it every frame. Update deletes at most one monster per frame whose distance
 * from the player exceeds 18 times the player's original model size. That cull is skipped while
 * the player is dead, being hit or about to be hit, during a boss wave, or on a boss map.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnManager : MonoSingletonBase<SpawnManager>
{
    private bool m_isPause = false;

    public SpawnPlayerAround playerAroundSpawn;
    public SpawnStage       stageSpawn;

    public void SetPause( bool _isPause )
    {
        m_isPause = _isPause;
    }

    public bool isPause
    {
        get
        {
            return m_isPause;
        }
    }

    public bool isSpawnEnable
    {
        get
        {
            if ( m_isPause )
            {
                return false;
            }

            if ( null == MonoSingletonBase<TerrainMgr>.Instance )
            {
                return false;
            }

            if ( XcSingleton<GameLogicMgr>.Instance == null )
            {
                return false;
            }

            if ( null == XcSingleton<GameLogicMgr>.Instance.getPlayer )
            {
                return false;
            }

            return true;
        }
    }

    public override void Awake()
    {
        base.Awake();

        // The stage spawner is added only when none is assigned and the game system is in its play
        // state.
        if ( null == stageSpawn && XcSingleton<GameSystemMgr>.Instance.getState == GameSystemMgr.eSTATE.play )
        {
            stageSpawn = gameObject.AddComponent<SpawnStage>();
        }
    }

    void Start ()
    {

    }
	
	void Update ()
    {
        if ( !EntityBase.IsLife( XcSingleton<GameLogicMgr>.Instance.getPlayer ) )
        {
            return;
        }

        if ( XcSingleton<GameLogicMgr>.Instance.getPlayer.getFsmMgr.getCurState == eENTITY_FSM.BE_HIT
            || XcSingleton<GameLogicMgr>.Instance.getPlayer.getFsmMgr.getNextState == eENTITY_FSM.BE_HIT )
        {
            return;
        }

        if ( XcSingleton<GameLogicMgr>.Instance.isBossWave )
        {
            return;
        }
        

        // 멀리 떨어진 몬스터 삭제
        foreach ( KeyValuePair<int, MonsterEntity> KVP in XcSingleton<EntityMgr>.Instance.getMonsterList )
        {
            if ( null == KVP.Value )
            {
                continue;
            }
            // On a boss map the loop returns at the first non-null monster, so nothing is culled.
            if ( null != XcSingleton<GameLogicMgr>.Instance.getMapRecord && XcSingleton<GameLogicMgr>.Instance.getMapRecord.boss )
            {
                return;
            }
            // An original size below 1 is raised to 1, so the cull radius is never under 18; a
            // size of 1.5 gives 27.
            float size = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getOrgSize;
            if ( size < 1f )
            {
                size = 1f;
            }

            float dis = size * 18f;
            Vector3 playerPos = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos;
            Vector3 pos = KVP.Value.getMover.getPos;

            float mobdistance = MathUtil.GetDistance( playerPos, pos );
            if ( mobdistance > dis )
            {
                // A timer of float.MaxValue already exceeds any appearTime, so in SpawnStage this
                // slot passes the timer check as soon as its other conditions allow.
                if ( null != KVP.Value && KVP.Value.spawnData != null )
                {
                    KVP.Value.spawnData.time = float.MaxValue;
                }
                XcSingleton<EntityMgr>.Instance.DeleteEntity( KVP.Value );
                // Returning right after the delete stops enumerating the monster dictionary, so
                // only one monster goes per frame.
                return;
            }
        }
	}
}
