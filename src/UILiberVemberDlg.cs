using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The main menu's notice popup. CheckOpen opens it the first time the main menu shows without the
/// tutorial; the saved flag "liber_show" keeps it closed after that.
/// </summary>
public class UILiberVemberDlg : UIDlgActiveBase
{
    public Button btnClose;

    public static bool CheckOpen()
    {
        if (!ObscuredPrefs.GetBool("liber_show", true))
        {
            return false;
        }
        ObscuredPrefs.SetBool("liber_show", false);
        ObscuredPrefs.Save();
        MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.liberDlg.Open();
        return true;
    }

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(Close);
        }
    }
}
