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
        bool flag = null != MonoSingletonBase<UIPlayDlg>.Instance;
        if (flag)
        {
            MonoSingletonBase<UIPlayDlg>.Instance.UpdateJoystick();
        }
        bool flag2 = !EntityBase.IsLife(XcSingleton<GameLogicMgr>.Instance.getPlayer);
        if (flag2)
        {
            XcSingleton<GameLogicMgr>.Instance.SetResult(false);
            XcSingleton<GameLogicMgr>.Instance.getLogicMgr.SetState(eLOGIC_STATE.result);
        }
        XcSingleton<GameLogicMgr>.Instance.SetPlayTime(XcSingleton<GameLogicMgr>.Instance.getPlayTime + UnityEngine.Time.deltaTime);
    }

    public override void End()
    {
        base.End();
    }

    public override void OnJoystickMove(UnityEngine.Vector2 _direct, float _delta)
    {
        base.OnJoystickMove(_direct, _delta);
        bool flag = _delta <= 0.2f;
        if (flag)
        {
            this.OnJoystickStop();
        }
        else
        {
            UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
            bool flag2 = !EntityBase.IsLife(player);
            if (!flag2)
            {
                bool flag3 = player.getFsmMgr.getNextState == eENTITY_FSM.BE_HIT;
                if (!flag3)
                {
                    bool flag4 = player.IsCurState(eENTITY_FSM.IDLE) || player.IsCurState(eENTITY_FSM.RUN) || player.isHitState;
                    if (flag4)
                    {
                        UnityEngine.Vector3 b = UnityEngine.Camera.main.transform.rotation * new UnityEngine.Vector3(_direct.x, 0f, _direct.y);
                        bool isKeyInverse = XcSingleton<GameLogicMgr>.Instance.isKeyInverse;
                        if (isKeyInverse)
                        {
                            b *= -1f;
                        }
                        b.y = 0f;
                        b.Normalize();
                        UnityEngine.Vector3 pos = player.getMover.getPos + b * UnityEngine.Time.deltaTime * (player.getMover.getMover.getMoveSpeed * _delta);
                        bool flag5 = player.getFsmMgr.getNextState != eENTITY_FSM.RUN && player.getFsmMgr.getCurState != eENTITY_FSM.RUN && !player.isHitState;
                        if (flag5)
                        {
                            player.SetState(eENTITY_FSM.RUN, null);
                        }
                        bool flag6 = _delta >= 1f;
                        if (flag6)
                        {
                            player.getModel.SetShowDust(true);
                        }
                        else
                        {
                            player.getModel.SetShowDust(false);
                        }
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
        bool flag = !EntityBase.IsLife(player);
        if (!flag)
        {
            player.getModel.SetShowDust(false);
            bool flag2 = player.getFsmMgr.getCurState == eENTITY_FSM.RUN;
            if (flag2)
            {
                player.getFsmMgr.SetState(eENTITY_FSM.IDLE);
            }
        }
    }
}
