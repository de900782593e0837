namespace system.stat.events.complete
{
    /// <summary>
    /// Sent beside TeamLevelCompleteEvent when the team reaches a target level (5, 10, 15, 20): the level
    /// is part of the event name, so each target counts as its own event.
    /// </summary>
    public class TeamLevelTargetCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompleteTeamLevel";
        private readonly int _level;

        public TeamLevelTargetCompleteEvent(int level)
        {
            _level = level;
        }

        public void TouchYandex()
        {
            AppMetrica.Instance.ReportEvent(EventName + _level);
        }
    }
}
