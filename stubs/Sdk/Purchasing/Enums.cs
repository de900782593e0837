// Stand-in for the store SDK's enums (UnityEngine.Purchasing): the values the game names and the failure reasons the stand-in store reports.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum FakeStoreUIMode
    {
        StandardUser = 1
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable = 2
    }

    public enum PurchaseProcessingResult
    {
        Pending = 1
    }
}
