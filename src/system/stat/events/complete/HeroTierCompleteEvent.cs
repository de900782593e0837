/*
 * Reports a hero reaching a tier to AppMetrica. DStat.TouchEvent calls TouchYandex through
 * IYandexStatEvent, which sends the fixed event name with the hero id and tier set at
 * construction.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class HeroTierCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteHeroTier";
        private readonly int _heroId;
        private readonly int _tier;

        public HeroTierCompleteEvent(int heroId, int tier)
        {
            _heroId = heroId;
            _tier = tier;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only this event's two values.
            var statParams = new Dictionary<string, object>();
            statParams["heroId"] = _heroId;
            statParams["tier"] = _tier;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
