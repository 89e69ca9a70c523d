/*
 * Ready phase that resets m_time on Enter and switches the logic state to play from Update;
 * because m_time starts at 0 and only grows, the check already passes on the first Update.
 */
using UnityEngine;

public class GameLogicReady : BaseFsm
{
    private float m_time;

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        this.m_time = 0f;
    }

    public override void Update()
    {
        base.Update();
        this.m_time += Time.deltaTime;
        if (this.m_time >= 0f)
        {
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
        }
    }

    public override void End()
    {
        base.End();
    }
}
