using System.Collections.Generic;

namespace system.stat.events.complete
{
    /// <summary>
    /// Reports a completed quest to AppMetrica. DStat.TouchEvent calls TouchYandex through
    /// IYandexStatEvent, which sends the fixed event name with the quest id as its only parameter.
    /// </summary>
    public class QuestCompleteStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteQuest";
        private readonly int _questId;

        public QuestCompleteStatEvent(int questId)
        {
            _questId = questId;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only the quest id.
            var statParams = new Dictionary<string, object>();
            statParams["questId"] = _questId;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
