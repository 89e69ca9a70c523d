using UnityEngine.UI;

/// <summary>
/// The screen of the select state: it shows its shop slots, and its back button returns to the
/// main menu.
/// </summary>
public class UIUserShopDlg : UIDlgActiveBase
{
    public UIShopSlot[] slotList;
    public Button btnBack;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if (null != btnBack)
        {
            btnBack.onClick.AddListener(OnClick_Back);
        }
    }

    public override void Open()
    {
        base.Open();

        if (null == slotList)
            return;

        foreach (UIShopSlot slot in slotList)
        {
            if (null != slot)
            {
                slot.Open();
            }
        }
    }

    void OnClick_Back()
    {
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }
}
