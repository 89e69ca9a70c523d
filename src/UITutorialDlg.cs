using UnityEngine.UI;

/// <summary>
/// The tutorial. UIMainDlg opens it while the saved flag "tutorial_show" is true; closing it with its
/// button clears the flag, so it opens by itself only until the player has closed it once.
/// </summary>
public class UITutorialDlg : UIDlgActiveBase
{
    public Button btnClose;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(OnClick_Close);
        }
    }

    void OnClick_Close()
    {
        Close();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("tutorial_show", false);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }
}
