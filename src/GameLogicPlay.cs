/*
 * Runs the in-play phase of the game logic. Enter unpauses spawning and the game logic. Each
 * Update refreshes the joystick UI, adds the frame time to the play timer and, once the player is
 * no longer alive, records a loss and switches to result. The joystick callbacks turn stick input
 * into camera-relative player movement, toggling RUN and IDLE and scaling speed and dust by how
 * far the stick is pushed.
 */
using UnityEngine;

public class GameLogicPlay : BaseFsm
{
    public override void Enter(MsgBase _msg)
    {
        base.SetMsg(_msg);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(false);
        XcSingleton<GameLogicMgr>.Instance.SetPause(false);
    }

    public override void Update()
    {
        base.Update();
        if (null != MonoSingletonBase<UIPlayDlg>.Instance)
        {
            MonoSingletonBase<UIPlayDlg>.Instance.UpdateJoystick();
        }
        // This is checked every frame, so result is entered on the first Update after the player
        // dies, and that frame's time is still added below.
        if (!EntityBase.IsLife(XcSingleton<GameLogicMgr>.Instance.getPlayer))
        {
            XcSingleton<GameLogicMgr>.Instance.SetResult(false);
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.result);
        }
        XcSingleton<GameLogicMgr>.Instance.SetPlayTime(XcSingleton<GameLogicMgr>.Instance.getPlayTime + Time.deltaTime);
    }

    public override void End()
    {
        base.End();
    }

    public override void OnJoystickMove(Vector2 _direct, float _delta)
    {
        base.OnJoystickMove(_direct, _delta);
        // Deflections up to 0.2 form a dead zone that is handled exactly like releasing the stick.
        if (_delta <= 0.2f)
        {
            this.OnJoystickStop();
        }
        else
        {
            UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
            if (EntityBase.IsLife(player))
            {
                // Input is ignored while a BE_HIT transition is queued, so movement cannot
                // override an incoming hit.
                if (player.getFsmMgr.getNextState != eENTITY_FSM.BE_HIT)
                {
                    if (player.IsCurState(eENTITY_FSM.IDLE) || player.IsCurState(eENTITY_FSM.RUN) || player.isHitState)
                    {
                        // Rotating by the camera makes stick-up mean away from the camera. The y
                        // component is then zeroed and the vector renormalised so a tilted camera
                        // does not slow ground movement, and a zero vector stays zero.
                        Vector3 moveDir = Camera.main.transform.rotation * new Vector3(_direct.x, 0f, _direct.y);
                        if (XcSingleton<GameLogicMgr>.Instance.isKeyInverse)
                        {
                            moveDir *= -1f;
                        }
                        moveDir.y = 0f;
                        moveDir.Normalize();
                        Vector3 pos = player.getMover.getPos + moveDir * Time.deltaTime * (player.getMover.getMover.getMoveSpeed * _delta);
                        // RUN is requested only when it is neither current nor queued and the
                        // player is not in a hit state, so holding the stick does not restart the
                        // run state every frame.
                        if (player.getFsmMgr.getNextState != eENTITY_FSM.RUN && player.getFsmMgr.getCurState != eENTITY_FSM.RUN && !player.isHitState)
                        {
                            player.SetState(eENTITY_FSM.RUN, null);
                        }
                        // Dust appears only at full deflection, a value of 1 or more.
                        if (_delta >= 1f)
                        {
                            player.getModel.SetShowDust(true);
                        }
                        else
                        {
                            player.getModel.SetShowDust(false);
                        }
                        // Speed scales linearly with deflection: moveSpeed 4, chaspeedrate 1.5 and
                        // _delta 0.5 give 3.
                        player.getMover.getMover.SetOrgMoveSpeed(player.getRecord.moveSpeed * player.getUserData.expData.getLevelRecord.chaspeedrate * _delta);
                        player.getAnimation.SetAniSpeed(player.moveAniSpeed);
                        player.getMover.SetMove(pos);
                    }
                }
            }
        }
    }

    public override void OnJoystickStop()
    {
        base.OnJoystickStop();
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        if (EntityBase.IsLife(player))
        {
            player.getModel.SetShowDust(false);
            if (player.getFsmMgr.getCurState == eENTITY_FSM.RUN)
            {
                player.getFsmMgr.SetState(eENTITY_FSM.IDLE);
            }
        }
    }
}
