/*
 * Reports an event whose name is chosen by the caller, with or without a parameter dictionary, and
 * flushes AppMetrica's buffer after every report.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class SomeAbstractEvent: BasicEvent, IYandexStatEvent
    {
        private readonly string _eventName;
        private readonly string _error;
        private readonly string _stackTrace;
        private readonly Dictionary<string, object> _params;

        public SomeAbstractEvent(string eventName)
        {
            _eventName  = eventName;
        }
        
        public SomeAbstractEvent(string eventName, Dictionary<string, object> statParams)
        {
            _eventName  = eventName;
            _params     = statParams;
        }


        public void TouchYandex()
        {
            var ym     = AppMetrica.Instance;
            // A null dictionary, whether it comes from the one-argument constructor or is passed
            // explicitly, sends the bare event name.
            if (_params == null)
            {
                AppMetrica.Instance.ReportEvent(_eventName);
            }
            else
            {
                AppMetrica.Instance.ReportEvent(_eventName, _params);
            }
            // The flush runs in both branches, so every event of this kind is sent immediately.
            ym.SendEventsBuffer();
        }

       
    }
}
