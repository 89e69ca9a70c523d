/*
 * Cloud state whose action calls the cloud backend's LoadScore with no arguments.
 */
using UnityEngine;

public class Cloud_PlayerLoadScore : CloudState
{
	public override void ActionLogic()
	{
		CloudMgr.Instance.getCloudBase.LoadScore( );
	}
}
