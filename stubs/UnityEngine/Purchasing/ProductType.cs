// Stand-in for Unity IAP's ProductType (UnityEngine.Purchasing); not Unity's code.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }
}
