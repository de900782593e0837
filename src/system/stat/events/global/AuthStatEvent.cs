/*
 * Reports a parameterless "Auth" event to AppMetrica; constructing it already starts DStat.Profile
 * watching, before any report is sent.
 */
namespace system.stat.events.global
{
    public class AuthStatEvent : BasicEvent, IYandexStatEvent, IUnityStatEvent
    {
        private const string EventName = "Auth";

        public AuthStatEvent()
        {
            DStat.Profile.StartWatching();
        }

        public void TouchYandex()
        {
            AppMetrica.Instance.ReportEvent(EventName);
        }

        public void TouchUnity()
        {
        }
    }
}
