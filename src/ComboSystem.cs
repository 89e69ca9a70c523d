/// <summary>
/// Tracks a combo count and turns it into a percent damage multiplier: 100 plus 10 for each full
/// three hits, so 7 hits gives 120.
/// </summary>
public class ComboSystem
{
    public int m_comboCount;

    public ComboSystem()
    {
    }

    public void Clear()
    {
        SetComboCount(0);
    }

    public void SetComboCount(int _combo)
    {
        m_comboCount = _combo;
    }

    public int getComboCount { get { return m_comboCount; } }

    public int GetDamage()
    {
        return 100 + m_comboCount / 3 * 10;
    }
}
