/*
 * Billing item markers, with None at 0 as the default value.
 */
namespace library.root.billingItem
{
    public enum BillingItemMarker
    {
        None, Hot, Hit
    }
}
