/// <summary>
/// The entity's buffs. No buff exists in the game's data, so there is never one to clear.
/// </summary>
public class BuffMgr
{
    public void ClearBuffList()
    {
    }
}
