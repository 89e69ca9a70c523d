using UnityEngine;

/// <summary>
/// Store backend base; every method is a no-op, and IsHave always reports false.
/// </summary>
public class InAppBase : MonoBehaviour
{
    public virtual void Init()
    {

    }

    public virtual void SuccsesPurchase(string _strSku)
    {

    }

    public virtual void ConsumeProduct(string _cashConsume)
    {

    }

    public virtual void ResetInapp()
    {

    }

    public virtual bool IsHave(string _sku)
    {
        return false;
    }

    
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
