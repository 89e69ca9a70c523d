using UnityEngine;

/// <summary>
/// One state of an FsmMgr. Every hook does nothing by default.
/// </summary>
public class BaseFsm
{
    public virtual void Enter(MsgBase _msg)
    {
    }

    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void End()
    {
    }

    public virtual void SetMsg(MsgBase _msg)
    {
    }

    public virtual void OnJoystickMove(Vector2 _direct, float _delta)
    {
    }

    public virtual void OnJoystickStop()
    {
    }
}
