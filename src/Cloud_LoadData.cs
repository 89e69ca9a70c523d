/*
 * Cloud state whose action asks the cloud backend to read saved data.
 */
using UnityEngine;

public class Cloud_LoadData : CloudState
{
	public override void ActionLogic()
	{
		CloudMgr.Instance.getCloudBase.ReadData();
	}
}
