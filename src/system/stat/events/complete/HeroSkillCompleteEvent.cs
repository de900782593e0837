/*
 * Reports a hero skill reaching a level to AppMetrica. DStat.TouchEvent calls TouchYandex through
 * IYandexStatEvent, which sends the fixed event name with the skill id and level set at
 * construction.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class HeroSkillCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteHeroSkill";
        private readonly int _skillId;
        private readonly int _level;

        public HeroSkillCompleteEvent(int skillId, int level)
        {
            _skillId = skillId;
            _level = level;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so each report carries only this event's two values.
            var statParams = new Dictionary<string, object>();
            statParams["skillId"] = _skillId;
            statParams["level"] = _level;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
