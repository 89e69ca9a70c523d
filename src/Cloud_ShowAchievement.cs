/*
 * Cloud state that opens the achievement display and then ends its own action immediately through
 * CloudMgr.
 */
using UnityEngine;

public class Cloud_ShowAchievement : CloudState
{

	public override void ActionLogic()
	{
        CloudMgr.Instance.ShowAchievement();
        CloudMgr.Instance.EndAction();
	}
}
