using System.Collections.Generic;

namespace system.stat.events.complete
{
    /// <summary>
    /// Reports the end of a stage to AppMetrica. It sends the same two parameters as
    /// MissionCompleteStatEvent, the id under the key missionId and the win flag, but under its own
    /// event name.
    /// </summary>
    public class StageCompleteStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteStage";
        private readonly int _missionId;
        private readonly bool _win;

        public StageCompleteStatEvent(int missionId, bool win)
        {
            _missionId = missionId;
            _win = win;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call; a loss is still reported, with win set to false.
            var statParams = new Dictionary<string, object>();
            statParams["missionId"] = _missionId;
            statParams["win"] = _win;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
