/*
 * Declares a single TouchFacebook method that takes and returns nothing.
 */
using system.stat;

namespace system.stat.events
{
    public interface IFacebookStatEvent
    {
        void TouchFacebook();
    }
}
