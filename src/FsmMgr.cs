using System.Collections.Generic;

/// <summary>
/// State machine keyed by an enum. SetState ends the current state and enters the next one;
/// getNextState is the state asked for until it has been entered. A key that was never added
/// is not entered and the current state stays.
/// </summary>
public class FsmMgr<T>
{
    private Dictionary<T, BaseFsm> m_fsmList = new Dictionary<T, BaseFsm>();
    private T m_curState;
    private T m_nextState;
    private BaseFsm m_curFsm = null;

    public T getCurState
    {
        get { return m_curState; }
    }

    public T getNextState
    {
        get { return m_nextState; }
    }

    public BaseFsm getCurFsm
    {
        get { return m_curFsm; }
    }

    public void AddFsm(T _state, BaseFsm _fsm)
    {
        m_fsmList[_state] = _fsm;
    }

    public void SetState(T _state)
    {
        SetState(_state, null);
    }

    public void SetState(T _state, MsgBase _msg)
    {
        if (!m_fsmList.ContainsKey(_state))
        {
            return;
        }

        m_nextState = _state;
        if (null != m_curFsm)
        {
            m_curFsm.End();
        }

        m_curState = _state;
        m_curFsm = m_fsmList[_state];
        m_curFsm.Enter(_msg);
    }

    public void SetMsg(MsgBase _msg)
    {
        if (null != m_curFsm)
        {
            m_curFsm.SetMsg(_msg);
        }
    }

    public void Update()
    {
        if (null != m_curFsm)
        {
            m_curFsm.Update();
        }
    }

    public void LateUpdate()
    {
        if (null != m_curFsm)
        {
            m_curFsm.LateUpdate();
        }
    }
}
