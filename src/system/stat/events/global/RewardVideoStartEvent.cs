/*
 * Reports the start of a reward video to AppMetrica as "StartRewardVideo", with the caller's type
 * string as the single "type" parameter of a fresh dictionary.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class RewardVideoStartEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "StartRewardVideo";
        private string _type;

        public RewardVideoStartEvent(string type)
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
