/*
 * Reports "StateLoaded" to AppMetrica with the state name and its load time as "state" and "ms".
 * The parameters are fixed at construction, which also starts DStat.Profile watching.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class StateLoadedEvent : BasicEvent, IYandexStatEvent, IUnityStatEvent
    {
        private const string EventName = "StateLoaded";
        private readonly Dictionary<string, object> statParams = new Dictionary<string, object>();
        
        public StateLoadedEvent(string state ,int time)
        {
            DStat.Profile.StartWatching();
            statParams["state"] = state;
            statParams["ms"] = time;     
        }

        public void TouchYandex()
        {
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }

        public void TouchUnity()
        {
        }
    }
}
