/// <summary>
/// The states of GameLogicMgr's state machine, one for each logic state class.
/// </summary>
public enum eLOGIC_STATE
{
    ready = 0,
    wave,
    play,
    boss,
    result,
}
