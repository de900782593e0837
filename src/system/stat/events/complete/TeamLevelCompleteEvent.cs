/*
 * Reports each team level to AppMetrica under one event name, with the level as a parameter;
 * TeamLevelTargetCompleteEvent uses the same base name but appends the level to it instead.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class TeamLevelCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteTeamLevel";
        private readonly int _level;

        public TeamLevelCompleteEvent(int level)
        {
            _level = level;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only the level.
            var statParams = new Dictionary<string, object>();
            statParams["level"] = _level;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
