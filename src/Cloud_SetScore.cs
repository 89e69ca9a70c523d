/*
 * Cloud state that holds a score captured at construction and submits it to the cloud backend when
 * run.
 */
using UnityEngine;

public class Cloud_SetScore : CloudState
{
    public long     score = 0;

    public Cloud_SetScore(long _score)
    {
        score = _score;
    }

	public override void ActionLogic()
	{
		CloudMgr.Instance.getCloudBase.SetScore(score);
	}
}
