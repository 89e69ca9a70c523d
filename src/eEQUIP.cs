/// <summary>
/// Equipment slot of an equip item.
/// </summary>
public enum eEQUIP
{
    head = 0,
    body,
}
