using UnityEngine.UI;

/// <summary>
/// Tells how to reach the boss while the player holds none. Opening it saves "show_boss", after
/// which UIMainDlg stops the boss button's scale tween.
/// </summary>
public class UIBossTutorialDlg : UIDlgActiveBase
{
    public Button btnClose;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(Close);
        }
    }

    public override void Open()
    {
        base.Open();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("show_boss", true);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }
}
