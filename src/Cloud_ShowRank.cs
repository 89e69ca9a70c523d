/*
 * Cloud state whose action asks CloudMgr to show the ranking display.
 */
using UnityEngine;

public class Cloud_ShowRank : CloudState
{
	public override void ActionLogic()
	{
        CloudMgr.Instance.ShowRanking();
	}
}
