/*
 * Turns Unity's Awake, Start, Update and LateUpdate messages into protected virtual hooks, so
 * subclasses override AwakeLogic and the other hooks instead of declaring the Unity methods
 * themselves.
 */
using UnityEngine;

#region Header
/**
 * 名称：游戏中物体基类
 
 * 日期：2016.04.23
 * 描述：
 **/
#endregion

public class MonoBase : MonoBehaviour {

    protected virtual void AwakeLogic()
    {
    }
    protected virtual void StartLogic()
    {
    }
    protected virtual void UpdateLogic()
    {
    }
    protected virtual void LateUpdateLogic()
    {
    }
    protected virtual void DrawGizmosLogic()
    {
    }

    void Awake()
	{
        AwakeLogic();
	}


	void Start()
	{
        StartLogic();
	}


	void Update()
	{
        UpdateLogic();
	}

    void LateUpdate()
    {
        LateUpdateLogic();
    }

    void OnDrawGizmos()
    {
    }
}
