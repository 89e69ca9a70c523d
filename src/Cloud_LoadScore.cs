/*
 * Cloud state whose action loads the score list through the cloud backend.
 */
using UnityEngine;

public class Cloud_LoadScore : CloudState
{
	public override void ActionLogic()
	{
		CloudMgr.Instance.getCloudBase.LoadScoreList();
	}
}
