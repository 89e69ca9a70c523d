using UnityEngine.UI;

/// <summary>
/// One slot of a dialog's list: it opens and closes like a dialog; its button presses it and its
/// text names it.
/// </summary>
public class UISlot : UIDlgActiveBase
{
    public Button btnSlot;
    public Text textName;
}
