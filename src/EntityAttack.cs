using System.Collections.Generic;

/// <summary>
/// The entity's attack: its target, its skills (the skill table's level-1 record of the record's
/// skillIdx), the skill in use and the entity that landed the last hit (null until one lands on the
/// current target).
/// </summary>
public class EntityAttack
{
    public const int skillLevel = 1;

    private EntityBase  m_targetEntity  = null;
    private EntityBase  m_hitEntity     = null;
    private Skill       m_curSkill      = null;
    private List<Skill> m_skillList     = new List<Skill>();

    public EntityAttack( EntityRecord _record )
    {
        SkillRecord record = XcSingleton<TableMgr>.Instance.skillTable.GetRecord( _record.skillIdx, skillLevel );
        if ( null != record )
        {
            m_skillList.Add( new Skill( record ) );
        }
    }

    public EntityBase getEntity
    {
        get { return m_hitEntity; }
    }

    public EntityBase getTargetEntity
    {
        get { return m_targetEntity; }
    }

    public List<Skill> getSkillList
    {
        get { return m_skillList; }
    }

    public Skill getCurSkill
    {
        get { return m_curSkill; }
    }

    public void SetTargetEntity( EntityBase _entity )
    {
        if ( m_targetEntity != _entity )
        {
            m_hitEntity = null;
        }
        m_targetEntity = _entity;
    }

    public void SetHitEntity( EntityBase _entity )
    {
        m_hitEntity = _entity;
    }

    public void SetCurSkill( Skill _skill )
    {
        m_curSkill = _skill;
    }
}
