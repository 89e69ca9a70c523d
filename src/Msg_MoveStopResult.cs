/// <summary>
/// A MOVE_STOP_RESULT message with no payload, with one shared static instance.
/// </summary>
public class Msg_MoveStopResult : MsgBase
{
    public Msg_MoveStopResult()
        : base(eMSG_TYPE.MOVE_STOP_RESULT)
    {
    }

    public static Msg_MoveStopResult instance = new Msg_MoveStopResult();
}
