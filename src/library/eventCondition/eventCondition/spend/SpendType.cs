/*
 * Spend event kinds, Resource and Refillable, explicitly numbered 0 and 1.
 */
namespace library.eventCondition.eventCondition.spend
{
    public enum SpendType
    {
        Resource = 0,
        Refillable = 1,
    }
}
