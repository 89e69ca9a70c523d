/// <summary>
/// An item that an entity holds or wears, given by its item table record.
/// </summary>
public class Item
{
    ItemRecord m_record;

    public Item(ItemRecord _record)
    {
        m_record = _record;
    }

    public ItemRecord getRecord { get { return m_record; } }
}
