/// <summary>
/// What a spawner asks EntityMgr.AddObjectEntity for: the object table index and the size (0 or less
/// means the record's scale).
/// </summary>
public class ObjectData
{
    public int      tableIndex  = 0;
    public float    size        = 0f;
}
