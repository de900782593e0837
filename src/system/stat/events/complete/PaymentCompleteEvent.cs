/*
 * Reports a finished payment to AppMetrica. DStat.TouchEvent calls TouchYandex through
 * IYandexStatEvent, which sends the fixed event name with four parameters set at construction: the
 * lot id and currency as strings, and amount and currencyAmount as the doubles given.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
    public class PaymentCompleteEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "CompletePayment";
        private readonly string _lotId;
        private readonly double _amount;
        private readonly double _currencyAmount;
        private readonly string _currency;

        public PaymentCompleteEvent(string lotId, double amount, double currencyAmount, string currency)
        {
            _lotId = lotId;
            _amount = amount;
            _currencyAmount = currencyAmount;
            _currency = currency;
        }

        public void TouchYandex()
        {
            // A new dictionary on each call; the two amounts are passed on as given, with no
            // rounding or conversion between them.
            var statParams = new Dictionary<string, object>();
            statParams["lotId"] = _lotId;
            statParams["amount"] = _amount;
            statParams["currencyAmount"] = _currencyAmount;
            statParams["currency"] = _currency;
            AppMetrica.Instance.ReportEvent(EventName, statParams);
        }
    }
}
