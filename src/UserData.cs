/// <summary>
/// What the player keeps through a run (GameLogicMgr.userData carries it through portals).
/// </summary>
public class UserData
{
    private ExpData m_expData = new ExpData();

    public ExpData expData
    {
        get { return m_expData; }
    }
}
