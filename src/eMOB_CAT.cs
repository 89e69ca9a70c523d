/// <summary>
/// Monster category of the monster table.
/// </summary>
public enum eMOB_CAT
{
    normal = 0,
    OBJECT,
    item,
    gold,
    peach,
    mushroom,
    gold_change,
    trap,
    portal,
    boss_portal,
}
