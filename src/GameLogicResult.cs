public class GameLogicResult : BaseFsm
{
    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        bool flag = !MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.isOpenDlg;
        if (flag)
        {
            MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.Open();
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }
}
