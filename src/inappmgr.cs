/// <summary>
/// In-app purchase hub, created lazily as a persistent GameObject on first Instance access. Its
/// Awake registers a fixed list of product components and attaches the Inapp_unity store backend.
/// Callers check ownership or report purchases by sku or by an int index, which is matched against
/// each component's getAmount and resolved to that component's sku. Store callbacks for retrieval,
/// purchase and consumption go to the first registered component that recognises the sku. Purchase
/// and consumption callbacks are routed only when the developer payload equals m_checking, ignoring
/// case, and Update ticks every component each frame.
/// </summary>
public class InappMgr : UnityEngine.MonoBehaviour
{
    private static InappMgr m_instance = null;
    private InAppBase m_inappBase;
    private System.Collections.Generic.List<InappComponent> m_inappComponentList = new System.Collections.Generic.List<InappComponent>();
    /// <summary>
    /// As an ObscuredString the value is kept encoded in memory; store callbacks must echo it back
    /// as their payload.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredString m_checking = "jalrarix_is_inapp";
    private bool m_isInit;
    /// <summary>
    /// Each enum has a single member equal to 0, and the overloads cast it to int, so both select
    /// the component whose getAmount is 0.
    /// </summary>
    public enum eINVEN_TYPE { eINVEN_ADS = 0 }
    public enum eITEM_TYPE { eITEM_1 = 0 }

    public static InappMgr Instance
    {
        get
        {
            bool flag = null == InappMgr.m_instance;
            if (flag)
            {
                UnityEngine.GameObject gameObject = new UnityEngine.GameObject("InAppMgr");
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                // AddComponent runs Awake immediately on this active object, so the component list
                // and store backend exist before Instance returns.
                InappMgr.m_instance = gameObject.AddComponent<InappMgr>();
            }
            return InappMgr.m_instance;
        }
    }

    public string getChecking
    {
        get
        {
            return this.m_checking;
        }
    }

    public bool isInit
    {
        get
        {
            return this.m_isInit;
        }
        set
        {
            this.m_isInit = value;
        }
    }

    public bool IsHaveInven(string _sku)
    {
        return this.m_inappBase.IsHave(_sku);
    }

    public System.Collections.Generic.List<InappComponent> getInappList
    {
        get
        {
            return this.m_inappComponentList;
        }
    }

    public void Init()
    {
        bool flag = null == this.m_inappBase;
        if (!flag)
        {
            this.m_inappBase.Init();
        }
    }

    public bool IsHaveInven(int _index)
    {
        // Finds the first component whose getAmount equals the index; with no match the result is
        // false, otherwise the backend decides ownership for that component's sku.
        InappComponent inappComponent = this.m_inappComponentList.Find((InappComponent _find) => _find.getAmount == _index);
        bool flag = inappComponent == null;
        return !flag && this.IsHaveInven(inappComponent.getSku);
    }
    public bool IsHaveInven(eINVEN_TYPE _type) { return this.IsHaveInven((int)_type); }
    public void SuccsesPurchase(eITEM_TYPE _type) { this.SuccsesPurchase((int)_type); }

    public void SuccsesPurchase(int _index)
    {
        InappComponent inappComponent = this.m_inappComponentList.Find((InappComponent _find) => _find.getAmount == _index);
        bool flag = inappComponent == null;
        if (!flag)
        {
            this.SuccsesPurchase(inappComponent.getSku);
        }
    }

    public void InappReset()
    {
        bool flag = null == this.m_inappBase;
        if (!flag)
        {
            this.m_inappBase.ResetInapp();
        }
    }

    public void SuccsesPurchase(string _strSku)
    {
        bool flag = null == this.m_inappBase;
        if (!flag)
        {
            bool flag2 = _strSku == null;
            if (!flag2)
            {
                // While isInit is false, this call only runs Init and does not pass the sku on;
                // only a call made after isInit is set through its setter reaches the backend.
                bool flag3 = !this.isInit;
                if (flag3)
                {
                    this.Init();
                }
                else
                {
                    this.m_inappBase.SuccsesPurchase(_strSku);
                }
            }
        }
    }

    public void ConsumeProduct(string _consume)
    {
        bool flag = _consume == null;
        if (!flag)
        {
            bool flag2 = null == this.m_inappBase;
            if (!flag2)
            {
                // Follows the same gate as SuccsesPurchase: before isInit is set, this call only
                // initialises the backend.
                bool flag3 = !this.isInit;
                if (flag3)
                {
                    this.Init();
                }
                else
                {
                    this.m_inappBase.ConsumeProduct(_consume);
                }
            }
        }
    }

    public void OnRetrieveProductsFinised(string _sku)
    {
        foreach (InappComponent inappComponent in this.m_inappComponentList)
        {
            bool flag = inappComponent.IsExist(_sku);
            if (flag)
            {
                inappComponent.OnRetrieveProductsFinised(_sku);
                // Only the first matching component is notified, so registration order in Awake
                // decides which component handles a sku that several recognise.
                break;
            }
        }
    }

    public void OnProductPurchased(string _sku, string developerPayload)
    {
        // A payload that differs from m_checking, ignoring case, shows a message box and is not
        // forwarded to any component.
        bool flag = string.Compare(InappMgr.Instance.getChecking, developerPayload, true) != 0;
        if (flag)
        {
            XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN, string.Empty, "hacking?", null, null);
        }
        else
        {
            foreach (InappComponent inappComponent in this.m_inappComponentList)
            {
                bool flag2 = inappComponent.IsExist(_sku);
                if (flag2)
                {
                    inappComponent.OnProductPurchased(_sku);
                    break;
                }
            }
        }
    }

    public void OnProductConsumed(string _sku, string developerPayload)
    {
        bool flag = string.Compare(InappMgr.Instance.getChecking, developerPayload, true) != 0;
        if (flag)
        {
            XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN, string.Empty, "hacking?", null, null);
        }
        else
        {
            foreach (InappComponent inappComponent in this.m_inappComponentList)
            {
                bool flag2 = inappComponent.IsExist(_sku);
                if (flag2)
                {
                    inappComponent.OnProductConsumed(_sku);
                    break;
                }
            }
        }
    }

    private void Awake()
    {
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_ads", InappComponent.eCOST_TYPE.cash, 0L, 1000L));
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_cahr_1", InappComponent.eCOST_TYPE.cash, 3L, 1000L));
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_cahr_2", InappComponent.eCOST_TYPE.cash, 4L, 1000L));
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_char_3", InappComponent.eCOST_TYPE.cash, 6L, 1000L));
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_char_4", InappComponent.eCOST_TYPE.cash, 9L, 1000L));
        this.m_inappComponentList.Add(new InappComponent_Have("inapp_char_5", InappComponent.eCOST_TYPE.cash, 11L, 1000L));
        // The backend is added to this same GameObject, so it shares the manager's lifetime across
        // scene loads.
        this.m_inappBase = base.gameObject.AddComponent<Inapp_unity>();
    }

    private void Update()
    {
        // Components are ticked every frame in registration order.
        for (int i = 0; i < this.m_inappComponentList.Count; i++)
        {
            this.m_inappComponentList[i].Update();
        }
    }
}
