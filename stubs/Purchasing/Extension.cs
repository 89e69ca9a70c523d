// Stands in for Unity IAP's UnityEngine.Purchasing.Extension interfaces (store modules, configurations, extensions).
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IStoreExtension
    {
    }
}
