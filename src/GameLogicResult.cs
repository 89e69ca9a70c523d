/// <summary>
/// Result phase that pauses spawning on Enter and opens the result dialog only if its GameObject is
/// not already active, so re-entering does not run the dialog's Open and Reset again.
/// </summary>
public class GameLogicResult : BaseFsm
{
    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        if (!MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.isOpenDlg)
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
