/*
 * Plays the boss intro camera sequence, stepped from LateUpdate by m_state. After half a second of
 * show_ui, the camera pans from the player to the boss over 0.7 seconds and waits for the boss to
 * be IDLE before putting it into BOSS_SPAWN. When that state ends, the camera pans back to the
 * player over 0.9 seconds and the logic state switches to play. m_targetX and m_targetZ carry the
 * pan as two separately eased coordinates, while the camera height follows the player. Enter
 * unpauses spawning and logic and restarts at show_ui.
 */
using UnityEngine;

public class GameLogicWave_Boss : BaseFsm
{
    public enum eSTATE
    {
        show_ui,
        move_camera_boss,
        look_camera_boss,
        move_camera_player
    }

    /// <summary>
    /// Enter overwrites this with show_ui, so the initialiser only matters if LateUpdate runs
    /// before Enter.
    /// </summary>
    private eSTATE m_state = eSTATE.move_camera_boss;
    private TargetValue m_targetX = new TargetValue();
    private TargetValue m_targetZ = new TargetValue();
    private float m_lookTime;
    private float m_time;

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(false);
        XcSingleton<GameLogicMgr>.Instance.SetPause(false);
        this.m_lookTime = 0f;
        this.m_time = 0f;
        this.m_state = eSTATE.show_ui;
    }

    private void UpdateShowUI()
    {
        if (null == XcSingleton<GameLogicMgr>.Instance.getPlayer)
        {
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
        }
        else
        {
            this.m_time += Time.deltaTime;
            // With no boss the targets are left untouched; move_camera_boss then sees the null
            // boss on the next frame and hands over to play.
            if (this.m_time >= 0.5f)
            {
                this.m_state = eSTATE.move_camera_boss;
                EntityBase boss = XcSingleton<GameLogicMgr>.Instance.getBossEntity;
                if (null != boss)
                {
                    this.m_targetX.SetValue(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.x);
                    this.m_targetX.SetTarget(boss.getMover.getPos.x);
                    this.m_targetZ.SetValue(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.z);
                    this.m_targetZ.SetTarget(boss.getMover.getPos.z);
                    this.m_targetX.SetTime(0.7f);
                    this.m_targetZ.SetTime(0.7f);
                }
            }
        }
    }

    private void UpdateMoveCameraBoss()
    {
        // A missing player or a missing boss ends the intro early by going straight to play.
        if (null == XcSingleton<GameLogicMgr>.Instance.getPlayer)
        {
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
        }
        else if (null == XcSingleton<GameLogicMgr>.Instance.getBossEntity)
        {
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
        }
        else if (null != Camera.main)
        {
            this.m_targetX.Update();
            this.m_targetZ.Update();
            MonoSingletonBase<CameraMgr>.Instance.SetBossCameraPosition(new Vector3(this.m_targetX.getValue, XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.y, this.m_targetZ.getValue));
            // The boss is switched only once both axes have arrived and it is IDLE; until then the
            // camera keeps being placed at the pan's end position every frame.
            if (!this.m_targetX.isMoving && !this.m_targetZ.isMoving)
            {
                if (XcSingleton<GameLogicMgr>.Instance.getBossEntity.IsCurState(eENTITY_FSM.IDLE))
                {
                    this.m_state = eSTATE.look_camera_boss;
                    XcSingleton<GameLogicMgr>.Instance.getBossEntity.SetState(eENTITY_FSM.BOSS_SPAWN, null);
                }
            }
        }
    }

    private void UpdateMoveCameraPlayer()
    {
        this.m_targetX.Update();
        this.m_targetZ.Update();
        MonoSingletonBase<CameraMgr>.Instance.SetBossCameraPosition(new Vector3(this.m_targetX.getValue, XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.y, this.m_targetZ.getValue));
        if (!this.m_targetX.isMoving && !this.m_targetZ.isMoving)
        {
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.play);
        }
    }

    private void UpdateLookCameraBoss()
    {
        // Waits for as long as the boss stays in BOSS_SPAWN, then starts the return pan from the
        // boss's current position.
        if (!XcSingleton<GameLogicMgr>.Instance.getBossEntity.IsCurState(eENTITY_FSM.BOSS_SPAWN))
        {
            this.m_targetX.SetValue(XcSingleton<GameLogicMgr>.Instance.getBossEntity.getMover.getPos.x);
            this.m_targetX.SetTarget(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.x);
            this.m_targetZ.SetValue(XcSingleton<GameLogicMgr>.Instance.getBossEntity.getMover.getPos.z);
            this.m_targetZ.SetTarget(XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos.z);
            this.m_targetX.SetTime(0.9f);
            this.m_targetZ.SetTime(0.9f);
            this.m_state = eSTATE.move_camera_player;
        }
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        switch (this.m_state)
        {
            case eSTATE.show_ui:
                this.UpdateShowUI();
                break;
            case eSTATE.move_camera_boss:
                this.UpdateMoveCameraBoss();
                break;
            case eSTATE.look_camera_boss:
                this.UpdateLookCameraBoss();
                break;
            case eSTATE.move_camera_player:
                this.UpdateMoveCameraPlayer();
                break;
        }
    }

    public override void End()
    {
        base.End();
    }
}
