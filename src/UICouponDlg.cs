using UnityEngine.UI;

/// <summary>
/// The coupon dialog. A used coupon is kept as the saved flag "use_coupon"; while it is set the main
/// menu hides its coupon button.
/// </summary>
public class UICouponDlg : UIDlgActiveBase
{
    public Button btnClose;

    public static bool IsUseCoupon()
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("use_coupon", false);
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
