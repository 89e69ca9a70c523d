/// <summary>
/// The entity's values; HP starts at the record's hp.
/// </summary>
public class EntityInfo
{
    private IntValue m_hp = null;

    public EntityInfo( EntityRecord _record )
    {
        m_hp = new IntValue( _record.hp );
    }

    public IntValue getHp
    {
        get { return m_hp; }
    }
}
