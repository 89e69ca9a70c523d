/// <summary>
/// A single use value, potion, equal to 0.
/// </summary>
public enum eUSE
{
    potion = 0,
}
