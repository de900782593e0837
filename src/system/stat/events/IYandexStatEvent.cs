/*
 * Declares a single TouchYandex method that takes and returns nothing.
 */
using system.stat;

namespace system.stat.events
{
    public interface IYandexStatEvent
    {
        void TouchYandex();
    }
}
