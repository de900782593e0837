/*
 * Reports a failed reward video load to AppMetrica as "RewardVideoLoadFailed", passing the
 * caller's message unchanged as the single "msg" parameter of a fresh dictionary.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class RewardVideoLoadFailed : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "RewardVideoLoadFailed";
        private readonly string _msg;

        public RewardVideoLoadFailed(string msg)
        {
            _msg = msg;
        }

        public void TouchYandex()
        {
            var statParams = new Dictionary<string, object>();
            statParams["msg"] = _msg;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
