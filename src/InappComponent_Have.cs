/*
 * Permanent product whose ownership flag is set by a successful purchase or by being found among
 * retrieved purchases; nothing here clears the flag.
 */
using UnityEngine;

public class InappComponent_Have : InappComponent
{
    protected bool m_isHave = false;

    public InappComponent_Have(string _sku, eCOST_TYPE _state, long _amount, long _money) : base(_sku, _state, _amount, _money)
    {

    }

    public override bool IsHave()
    {
        
        return m_isHave;
    }
    public override void OnRetrieveProductsFinised(string _sku)
    {
        m_isHave = true;
    }

    public override void OnProductPurchased(string _sku)
    {
        m_isHave = true;

        // A zero-amount product closes the AdMob view. When the game system exists, it also resets
        // ad display on whichever of the main or pause dialogs is open.
        if (m_amount == 0)
        {
            AdMobMgr.Instance.Close();

            if (null != MonoSingletonBase<GameBaseSystem>.Instance)
            {
                if (MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.isOpenDlg)
                {
                    MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.ResetAdShow();
                }


                if (MonoSingletonBase<GameBaseSystem>.Instance.playDlg.pauseDlg.isOpenDlg)
                {
                    MonoSingletonBase<GameBaseSystem>.Instance.playDlg.pauseDlg.ResetAdShow();
                }
            }
        }
    }

    public override void Update()
    {
        if (false == m_isHave)
        {
            return;
        }
    }

    public override bool IsHaveInven()
    {
        return m_isHave;
    }
}
