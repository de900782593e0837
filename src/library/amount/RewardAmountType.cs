/*
 * Four reward amount kinds, numbered 0 to 3 by default in declared order.
 */
namespace library.amount
{
    public enum RewardAmountType
    {
        Fixed,
        Values,
        Chanced,
        Interval
    }
}
