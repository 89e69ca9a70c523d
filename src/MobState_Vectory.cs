/*
 * Monster victory state: entry plays the victory action. Update, End and message handling only
 * call the base, and HitAction does nothing.
 */
using UnityEngine;

public class MobState_Vectory : MonsterFsm
{
    public MobState_Vectory(MonsterEntity _entity)
        : base(_entity)
    {

    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);

        XcSingleton<ActionMgr>.Instance.VictoryAction(getEntity);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }

    public void HitAction()
    {
    }

    public override void SetMsg(MsgBase _msg)
    {
        base.SetMsg(_msg);
    }
}
