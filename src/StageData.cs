/// <summary>
/// Saved progress of one stage.
/// </summary>
public class StageData
{
    public int clearLevel;
}
