/// <summary>
/// A single value, none, numbered 0.
/// </summary>
public enum ePONTENCY_TYPE
{
    none = 0,
}
