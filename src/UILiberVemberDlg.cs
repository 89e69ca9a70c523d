/// <summary>
/// An event popup of the main menu. The game holds no event data, so CheckOpen finds no event to
/// show and the popup stays closed.
/// </summary>
public class UILiberVemberDlg : UIDlgActiveBase
{
    public static bool CheckOpen()
    {
        return false;
    }
}
