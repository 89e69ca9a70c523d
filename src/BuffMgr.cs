using System.Collections.Generic;

/// <summary>
/// The entity's buffs: the skills whose effect lasts on it. ClearBuffList ends them all (a new wave,
/// death). The game's data holds no lasting skill yet, so the list stays empty in play.
/// </summary>
public class BuffMgr
{
    private List<Skill> m_buffList = new List<Skill>();

    public void ClearBuffList()
    {
        m_buffList.Clear();
    }
}
