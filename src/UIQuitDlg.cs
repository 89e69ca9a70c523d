/// <summary>
/// The quit dialog of the main menu. The Escape key closes it while it is open (UIMainDlg.ExitUpdate).
/// </summary>
public class UIQuitDlg : UIDlgActiveBase
{
}
