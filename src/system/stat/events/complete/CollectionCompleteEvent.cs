/*
 * Reports a completed collection to AppMetrica. DStat.TouchEvent reaches TouchYandex through
 * IYandexStatEvent, and TouchYandex sends the fixed event name with the collection id and level
 * given to the constructor.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class CollectionCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteCollection";
        private readonly int _collectionId;
        private readonly int _level;

        public CollectionCompleteEvent(int collectionId, int level)
        {
            _collectionId = collectionId;
            _level = level;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call, so touching the event twice reports the same values
            // twice.
            var statParams = new Dictionary<string, object>();
            statParams["collectionId"] = _collectionId;
            statParams["level"] = _level;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
