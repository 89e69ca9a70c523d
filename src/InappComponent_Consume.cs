/*
 * Consumable product. Whether it is found owned at retrieval or has just been bought, it is
 * consumed through InappMgr. The reward is granted only when the consume is confirmed.
 */
using UnityEngine;

public class InappComponent_Consume : InappComponent
{
    public InappComponent_Consume(string _sku, eCOST_TYPE _state, long _amount, long _money)
        : base(_sku, _state, _amount, _money)
    {
    }

    public override void OnRetrieveProductsFinised(string _sku)
    {
        InappMgr.Instance.ConsumeProduct(_sku);
    }

    public override void OnProductPurchased(string _sku)
    {
        InappMgr.Instance.ConsumeProduct(_sku);
    }

    public override void OnProductConsumed(string _sku)
    {
        ReceiveReward();
    }

    public override string GetDest()
    {
        return XcSingleton<TableMgr>.Instance.stringTable.GetText(1360);
    }

    
}
