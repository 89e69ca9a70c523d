/// <summary>
/// One skill of an entity, read from the skill table.
/// </summary>
public class Skill
{
    private SkillRecord m_record = null;

    public Skill( SkillRecord _record )
    {
        m_record = _record;
    }

    public SkillRecord getRecord
    {
        get { return m_record; }
    }
}
