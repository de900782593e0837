/*
 * Reports a successful Facebook share to AppMetrica as "ShareFbSuccess", with the originating
 * window as the single "fromWindow" parameter.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
    public class ShareFbSuccessStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "ShareFbSuccess";
        private readonly string _fromWindow;
        
        public ShareFbSuccessStatEvent(string fromWindow)
        {
            _fromWindow = fromWindow;
        }

        public void TouchYandex()
        {
            var statParams = new Dictionary<string, object>();
            statParams["fromWindow"] = _fromWindow;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
