/*
 * Sets up a wave. Enter resets the player by clearing buffs, moving it to the map record's spawn
 * point and setting IDLE with dust hidden. It then starts the nested state machine at
 * change_terrain, which Update drives each frame. ObjectSize rescales every living world object
 * for the current wave and removes objects that end up too small.
 */
using System.Collections.Generic;

public class GameLogicWave : BaseFsm
{
    public enum eSTATE
    {
        change_terrain,
        boss
    }

    private FsmMgr<eSTATE> m_logicMgr = new FsmMgr<eSTATE>();

    public GameLogicWave()
    {
        // Only change_terrain is registered, and the sub-state receives this instance so it can
        // reach getLogicMgr.
        this.m_logicMgr.AddFsm(eSTATE.change_terrain, new GameLogicWave_ChangeTerrain(this));
    }

    public FsmMgr<eSTATE> getLogicMgr
    {
        get
        {
            return this.m_logicMgr;
        }
    }

    public void ObjectSize()
    {
        // Higher waves raise the divisor and shrink objects. With waveIdx 2, objectStartSize 3 and
        // maxSize 0.5, the divisor is 2.5, so scale 1 becomes 0.4 and scale 0.4 becomes 0.16,
        // which is under 0.2 and gets deleted. A sum of zero or less becomes 1 with no maxSize
        // factor.
        float divisor = (float)(XcSingleton<GameLogicMgr>.Instance.getWaveIdx + XcSingleton<GameLogicMgr>.Instance.getMapRecord.objectStartSize);
        if (0f >= divisor)
        {
            divisor = 1f;
        }
        else
        {
            divisor = XcSingleton<TableMgr>.Instance.levelTable.maxSize * divisor;
        }
        // Deletions are collected and run after the loop so the object list is not changed while
        // it is being enumerated.
        List<EntityBase> toDelete = new List<EntityBase>();
        foreach (KeyValuePair<int, ObjectEntity> pair in XcSingleton<EntityMgr>.Instance.getObjectList)
        {
            if (EntityBase.IsLife(pair.Value))
            {
                float newSize = pair.Value.getRecord.scale / divisor;
                if (newSize < 0.2f)
                {
                    toDelete.Add(pair.Value);
                }
                else
                {
                    pair.Value.getModel.SetOrgSize(newSize);
                }
            }
        }
        for (int i = 0; i < toDelete.Count; i++)
        {
            XcSingleton<EntityMgr>.Instance.DeleteEntity(toDelete[i]);
        }
    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        if (null != XcSingleton<GameLogicMgr>.Instance.getPlayer)
        {
            XcSingleton<GameLogicMgr>.Instance.getPlayer.getBuffMgr.ClearBuffList();
            XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.SetPos(TerrainMgr.GetPlayerPos(XcSingleton<GameLogicMgr>.Instance.getMapRecord.spawnIdx));
            XcSingleton<GameLogicMgr>.Instance.getPlayer.SetState(eENTITY_FSM.IDLE, null);
            XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.SetShowDust(false);
        }
        this.m_logicMgr.SetState(eSTATE.change_terrain);
    }

    public override void Update()
    {
        base.Update();
        this.m_logicMgr.Update();
    }

    public override void End()
    {
        base.End();
    }
}
