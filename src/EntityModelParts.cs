/// <summary>
/// The parts worn on an entity's model. This base takes no item itself: SetItem answers false, so
/// a subclass (EntityModelSkinParts) places the item, and ResetItems rebuilds the model from them.
/// </summary>
public class EntityModelParts
{
    protected EntityBase m_entity;

    public EntityModelParts(EntityBase _entity)
    {
        m_entity = _entity;
    }

    public virtual bool SetItem(Item _item)
    {
        return false;
    }

    public virtual void ResetItems()
    {
    }
}
