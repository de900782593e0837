/*
 * Facebook event kinds, Connect and Friends, explicitly numbered 0 and 1.
 */
namespace library.eventCondition.eventCondition.facebook
{
    public enum FacebookType
    {
        Connect = 0,
        Friends = 1,
    }
}
