/*
 * Reports a hero reaching a level to AppMetrica. DStat.TouchEvent calls TouchYandex through
 * IYandexStatEvent, which sends the fixed event name with the hero id and level fixed at
 * construction.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class HeroLevelCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteHeroLevel";
        private readonly int _heroId;
        private readonly int _level;

        public HeroLevelCompleteEvent(int heroId, int level)
        {
            _heroId = heroId;
            _level = level;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only this event's two values.
            var statParams = new Dictionary<string, object>();
            statParams["heroId"] = _heroId;
            statParams["level"] = _level;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
