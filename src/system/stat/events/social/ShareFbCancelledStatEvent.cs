/*
 * Reports a cancelled Facebook share to AppMetrica as "ShareFbCancelled", with the window the
 * share started from as the single "fromWindow" parameter.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
    public class ShareFbCancelledStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "ShareFbCancelled";
        private readonly string _fromWindow;
        
        public ShareFbCancelledStatEvent(string fromWindow)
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
