/*
 * Describes one store product: its SKU, cost type, amount to credit and price, plus virtual hooks
 * that InappMgr's purchase, consume and retrieval callbacks reach. Subclasses decide when
 * ReceiveReward runs. ReceiveReward credits gold only for the gold cost type and saves the game
 * file straight away.
 */
using UnityEngine;

public class InappComponent
{
    public enum eCOST_TYPE
    {
        gold,
        cash,
        heart,
    }

    protected string        m_sku;
	protected eCOST_TYPE	m_costType;
	protected long			m_amount;//충전 금액.
    protected long          m_money;

    public InappComponent( string _sku, eCOST_TYPE _state, long _amount, long _money )
    {
        m_sku = _sku;
        m_costType = _state;
        m_amount = _amount;
        m_money = _money;
    }

    public virtual bool IsHave()
    {
        return false;
    }

    public string getSku { get { return m_sku; } } 
    public long getAmount { get { return m_amount; } }
    public eCOST_TYPE getCostType { get { return m_costType; } }
    public long getMoney { get { return m_money; } }

    public bool IsExist(string _sku)
    {
        // string.Compare returns 0 only for equal strings under a case-sensitive comparison, so
        // SKUs that differ only in case do not match.
        return 0 == string.Compare(m_sku, _sku);
    }
    public virtual void OnProductPurchased(string _sku)
    {

    }
    public virtual void OnProductConsumed(string _sku)
    {

    }
    public virtual void OnRetrieveProductsFinised(string _sku)
    {

    }

    public virtual void Update()
    {
        
    }

    public virtual string GetDest()
    {
        return string.Empty;
    }

    public virtual bool IsHaveInven()
    {
        return false;
    }

    public virtual long GetRemainTime()
    {
        return 0;
    }

    public void ReceiveReward()
    {
        // Products with the cash or heart cost type credit nothing here.
        if (eCOST_TYPE.gold == m_costType)
        {
            XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(m_amount);
            XcSingleton<GameInfoMgr>.Instance.gameData.SaveFile();
        }
    }
}
