/// <summary>
/// What an item or a draw is paid with.
/// </summary>
public enum eBUY_CAT
{
    gold = 0,
    cash,
}
