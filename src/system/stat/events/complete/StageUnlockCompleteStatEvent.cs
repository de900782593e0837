/*
 * Reports a stage being unlocked to AppMetrica. DStat.TouchEvent calls TouchYandex through
 * IYandexStatEvent, which sends the fixed event name with the stage id as its only parameter.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class StageUnlockCompleteStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "UnlockStage";
        private readonly int _stageId;

        public StageUnlockCompleteStatEvent(int stageId)
        {
            _stageId = stageId;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only the stage id.
            var statParams = new Dictionary<string, object>();
            statParams["stageId"] = _stageId;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
