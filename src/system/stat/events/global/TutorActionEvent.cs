/*
 * Reports a tutorial step to AppMetrica as "TutorialAction" with scenarioId, sKey and type
 * parameters, and writes a Unity log line as soon as it is constructed.
 */
using System.Collections.Generic;

namespace system.stat.events.global
{
    public class TutorActionEvent : BasicEvent, IYandexStatEvent, IUnityStatEvent
    {
        private readonly int    _scenarioId;
        private readonly string _sKey;
        private readonly string _type;
        private const   string  EventName = "TutorialAction";

        public TutorActionEvent(int scenarioId, string sKey, string type)
        {
            _scenarioId = scenarioId;
            _sKey       = sKey;
            _type       = type;
            
            // Logs the three values separated by slashes, so scenario 2, key "intro" and type
            // "show" print "TutorAction: 2/intro/show".
            UnityEngine.Debug.Log("TutorAction: " + scenarioId+ "/" + _sKey + "/" + _type);
        }
        
        public void TouchYandex()
        {
            var statParams = new Dictionary<string, object>()
            {
                { "scenarioId", _scenarioId },
                { "sKey", _sKey },
                { "type", _type }
            };
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }

        public void TouchUnity()
        {
        }
    }
}
