/// <summary>
/// Item kind; the item sub type is parsed against eEQUIP, eUSE or eETC by it.
/// </summary>
public enum eITEM_TYPE
{
    equip = 0,
    use,
    etc,
}
