/*
 * Holds the id and amount of a spent resource under the name "SpendResource". It implements only
 * the Facebook reporting interface, whose hook compares the id with PermanentId.IdGem.
 */
using state;

namespace system.stat.events.spend
{
    public class ResourceSpendStatEvent : BasicEvent, IFacebookStatEvent
    {
        private const string EventName = "SpendResource";
        private readonly int _resourceId;
        private readonly int _amount;

        public ResourceSpendStatEvent(int resourceId, int amount)
        {
            _resourceId = resourceId;
            _amount     = amount;
        }

        public void TouchFacebook()
        {
            if (_resourceId == PermanentId.IdGem)
            {
            }
        }
    }
}
