/*
 * Reports a forced end of a tutorial to AppMetrica as "TutorialForceEnd", carrying the scenario id
 * and step key. Unlike TutorActionEvent it has no type value and writes no log line.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class TutorForceEndEvent : BasicEvent, IYandexStatEvent, IUnityStatEvent
    {
        private readonly int    _scenarioId;
        private readonly string _sKey;
        private const   string  EventName = "TutorialForceEnd";

        public TutorForceEndEvent(int scenarioId, string sKey)
        {
            _scenarioId = scenarioId;
            _sKey       = sKey;
        }


        public void TouchYandex()
        {
            var statParams = new Dictionary<string, object>()
            {
                { "scenarioId", _scenarioId },
                { "sKey", _sKey }
            };
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }

        public void TouchUnity()
        {
        }
    }
}
