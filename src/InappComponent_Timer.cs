/*
 * Owned product that grants its reward on purchase and again each time its period elapses, checked
 * from Update. The period start is stored in ObscuredPrefs under the SKU, so it survives restarts.
 * Retrieval alone sets ownership without granting a reward or restarting the period.
 */
using UnityEngine;

public class InappComponent_Timer : InappComponent
{
    protected long m_maxTime = 0;
    protected bool m_isHave = false;

    public InappComponent_Timer(string _sku, eCOST_TYPE _state, long _amount, long _maxTime, long _money)
        : base(_sku, _state, _amount, _money)
    {
        m_maxTime = _maxTime;
    }

    public override void OnRetrieveProductsFinised(string _sku)
    {
        m_isHave = true;
    }
    public override void OnProductPurchased(string _sku)
    {
        m_isHave = true;
        ReceiveReward();
        SaveStartTime();
    }

    public override void Update()
    {
        if (false == m_isHave)
        {
            return;
        }

        if (GetRemainTime() <= 0)
        {
            ReceiveReward();
            SaveStartTime();
        }
    }

    public override string GetDest()
    {
        return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(1335), MathUtil.GetHour((int)m_maxTime));
    }

    public override bool IsHaveInven()
    {
        return m_isHave;
    }

    public override long GetRemainTime()
    {
        long startTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong(getSku, 0);
        // Ticks are 100 ns, so dividing by 10,000,000 gives whole elapsed seconds. With m_maxTime
        // 3600 and 3700 s elapsed, the result is -100, so Update grants the reward and restarts
        // the period.
        return m_maxTime - (System.DateTime.Now.Ticks - startTime) / 10000000;
    }

    public void SaveStartTime()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong(getSku, System.DateTime.Now.Ticks);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }
}
