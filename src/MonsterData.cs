/// <summary>
/// What a spawner asks EntityMgr.AddMonsterEntity for: the monster table index, the size (0 or less
/// means the record's scale) and a speed added to the record's move speed.
/// </summary>
public class MonsterData
{
    public int      tableIndex  = 0;
    public float    size        = 0f;
    public float    addSpeed    = 0f;
}
