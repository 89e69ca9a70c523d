// Stands in for Unity IAP's UnityEngine.Purchasing.Security (receipt validation; the game only names the namespace).
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
    }
}
