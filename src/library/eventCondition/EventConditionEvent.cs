/*
 * Event kinds numbered 0 to 5 by default; Custom is 0 here, while EventConditionEvents gives
 * Custom the value 5.
 */
namespace library.eventCondition
{
    public enum EventConditionEvent
    {
        Custom, Spend, Earn, Facebook, Coregame, Complete
    }
}
