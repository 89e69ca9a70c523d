/// <summary>
/// A single etc value, material, equal to 0.
/// </summary>
public enum eETC
{
    material = 0,
}
