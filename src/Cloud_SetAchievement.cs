/*
 * Cloud state that stores an achievement key and a progress percent, which defaults to 100, and
 * hands both to CloudMgr.SetAchievement when run.
 */
using UnityEngine;

public class Cloud_SetAchievement : CloudState
{
    public string key;
    public float m_percent = 100.0f;

    public Cloud_SetAchievement(string _key, float _percent=100)
    {
        key = _key;
        m_percent = _percent;
    }

    public override void ActionLogic()
	{
        CloudMgr.Instance.SetAchievement(key, m_percent);
	}
}
