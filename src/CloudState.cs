/*
 * Steps for CloudMgr's queue: the base ActionLogic does nothing, and each subclass starts one
 * provider or manager call whose callback later advances the queue.
 */
using UnityEngine;

public class CloudState {

    public CloudState()
    { }

    public virtual void ActionLogic()
    {
    }
}

public class Cloud_login : CloudState
{
    public override void ActionLogic()
    {
        CloudMgr.Instance.getCloudBase.Login();
    }
}
public class Cloud_LoadAchievement : CloudState
{
    public override void ActionLogic()
    {
        CloudMgr.Instance.LoadAchievements();
    }
}
public class Cloud_SaveData : CloudState
{
    public override void ActionLogic()
    {
        CloudMgr.Instance.getCloudBase.WriteData();
    }
}
