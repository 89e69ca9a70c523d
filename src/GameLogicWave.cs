using System.Collections.Generic;

public class GameLogicWave : BaseFsm
{
    public enum eSTATE
    {
        change_terrain,
        boss
    }

    private FsmMgr<GameLogicWave.eSTATE> m_logicMgr = new FsmMgr<GameLogicWave.eSTATE>();

    public GameLogicWave()
    {
        this.m_logicMgr.AddFsm(GameLogicWave.eSTATE.change_terrain, new GameLogicWave_ChangeTerrain(this));
    }

    public FsmMgr<GameLogicWave.eSTATE> getLogicMgr
    {
        get
        {
            return this.m_logicMgr;
        }
    }

    public void ObjectSize()
    {
        float num = (float)(XcSingleton<GameLogicMgr>.Instance.getWaveIdx + XcSingleton<GameLogicMgr>.Instance.getMapRecord.objectStartSize);
        if (0f >= num)
        {
            num = 1f;
        }
        else
        {
            num = (float)XcSingleton<TableMgr>.Instance.levelTable.maxSize * num;
        }
        List<EntityBase> list = new List<EntityBase>();
        foreach (KeyValuePair<int, ObjectEntity> keyValuePair in XcSingleton<EntityMgr>.Instance.getObjectList)
        {
            if (EntityBase.IsLife(keyValuePair.Value))
            {
                float num2 = keyValuePair.Value.getRecord.scale / num;
                if (num2 < 0.2f)
                {
                    list.Add(keyValuePair.Value);
                }
                else
                {
                    keyValuePair.Value.getModel.SetOrgSize(keyValuePair.Value.getRecord.scale / num);
                }
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            XcSingleton<EntityMgr>.Instance.DeleteEntity(list[i]);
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
        this.m_logicMgr.SetState(GameLogicWave.eSTATE.change_terrain);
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
