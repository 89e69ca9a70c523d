/// <summary>
/// Dummy points of an entity model.
/// </summary>
public enum eDUMMY
{
    eat = 0,
}
