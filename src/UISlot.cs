/// <summary>
/// One slot of a dialog's list: it opens and closes like a dialog.
/// </summary>
public class UISlot : UIDlgActiveBase
{
}
