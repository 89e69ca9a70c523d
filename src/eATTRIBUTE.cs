/// <summary>
/// Four attribute values, with none at 0 and three numbered after it.
/// </summary>
public enum eATTRIBUTE
{
    none = 0,
    water,
    fire,
    lighting,
}
