/// <summary>
/// The player's experience; the level record is the level table's record for it
/// (LevelTable.GetRecord_exp), so 0 experience is level 1.
/// </summary>
public class ExpData
{
    private float m_exp = 0f;

    public float getExp
    {
        get { return m_exp; }
    }

    public LevelRecord getLevelRecord
    {
        get { return XcSingleton<TableMgr>.Instance.levelTable.GetRecord_exp( m_exp ); }
    }

    public int getLevel
    {
        get { return getLevelRecord.level; }
    }

    public void AddExp( float _exp )
    {
        m_exp += _exp;
    }
}
