/*
 * Reports a "Window" event to AppMetrica whose parameters include a "name" entry. Extra parameters
 * come from the caller's dictionary or from AddParam calls made before TouchYandex.
 */
using System.Collections.Generic;

namespace system.stat.events.show
{
    public class ShowWindowStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "Window";
        private readonly Dictionary<string, object> statParams = new Dictionary<string, object>();
        
        public ShowWindowStatEvent(string name)
        {
            statParams["name"] = name;            
        }
        
        public ShowWindowStatEvent(string name, Dictionary<string, object> _params)
        {
            statParams = _params;
            statParams["name"] = name;            
        }

        public void AddParam(string key, object value)
        {
            // Overwrites an existing key, including "name".
            statParams[key] = value;
        }

        public void TouchYandex()
        {
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
