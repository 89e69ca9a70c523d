/// <summary>
/// Base message carrying a type that is fixed at construction.
/// </summary>
public class MsgBase
{
    private eMSG_TYPE m_msgType;

    public MsgBase(eMSG_TYPE _msgType)
    {
        m_msgType = _msgType;
    }

    public eMSG_TYPE msgType
    {
        get { return m_msgType; }
    }
}
