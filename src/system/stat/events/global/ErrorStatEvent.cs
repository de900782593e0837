/*
 * Sends an error message and stack trace through AppMetrica's ReportError instead of ReportEvent.
 */
namespace system.stat.events.global
{
    public class ErrorStatEvent : BasicEvent, IYandexStatEvent
    {
        private string _eventName = "Auth";
        private readonly string _error;
        private readonly string _stackTrace;

        public ErrorStatEvent(string error, string stackTrace)
        {
            _error      = error;
            _stackTrace = stackTrace;
        }

        
        public void TouchYandex()
        {
            var ym     = AppMetrica.Instance;
            ym.ReportError(_error, _stackTrace);
            // Flushes the buffered events right away, so the error goes out without waiting for a
            // later send.
            ym.SendEventsBuffer();
        }

       
    }
}
