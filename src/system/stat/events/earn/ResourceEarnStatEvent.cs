/*
 * Carries a resource id and amount and, on TouchYandex, reports them to AppMetrica as the
 * "resourceId" and "amount" parameters of an "EarnResource" event.
 */
using System.Collections.Generic;

namespace system.stat.events.earn
{
    public class ResourceEarnStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName    = "EarnResource";
        private readonly int _resourceId;
        private readonly int _amount;

        public ResourceEarnStatEvent(int resourceId, int amount)
        {
            _resourceId = resourceId;
            _amount     = amount;
        }
        
        
        public void TouchYandex()
        {
            // A new dictionary is built on each call, so repeated reports do not share parameters.
            var statParams = new Dictionary<string, object>();
            statParams["resourceId"] = _resourceId;
            statParams["amount"] = _amount;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
