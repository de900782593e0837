/*
 * Declares a single TouchUnity method that takes and returns nothing.
 */
namespace system.stat.events
{
    public interface IUnityStatEvent
    {
        void TouchUnity();
    }
}
