/// <summary>
/// The special stage on offer; mapIdx 0 means none.
/// </summary>
public class SpecialStageData
{
    public int mapIdx;
}
