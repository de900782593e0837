/*
 * Reports a "CompleteRewardVideo" event to AppMetrica with the caller's video type as its only
 * "type" parameter, built fresh on each TouchYandex call.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class RewardVideoCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteRewardVideo";
        private string _type;
        
        public RewardVideoCompleteEvent(string type)
        {
            _type = type;
        }

        public void TouchYandex()
        {
            var statParams = new Dictionary<string, object>();
            statParams["type"] = _type;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
