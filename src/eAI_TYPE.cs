/// <summary>
/// A single AI type, TARGET_LOW_HP, with the value 0.
/// </summary>
public enum eAI_TYPE
{
    TARGET_LOW_HP = 0,
}
