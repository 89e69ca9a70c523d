/*
 * Slot whose Open and Close only pass through to the UISlot behaviour.
 */
using UnityEngine;

public class UIShopSlot : UISlot
{
    public UIShopSlot()
    {
    }
    
    //--------------------------------------
    #region override
    public override void Open()
    {
        base.Open();
    }

    public override void Close()
    {
        base.Close();
    }
    #endregion
}
