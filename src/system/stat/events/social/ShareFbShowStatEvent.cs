/*
 * Reports the showing of a Facebook share to AppMetrica as "ShareFbShow", with the originating
 * window as the single "fromWindow" parameter.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
    public class ShareFbShowStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "ShareFbShow";
        private readonly string _fromWindow;
        
        public ShareFbShowStatEvent(string fromWindow)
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
