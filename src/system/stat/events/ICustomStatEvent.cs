/*
 * Declares a single TouchUnity method, the same signature that IUnityStatEvent declares.
 */
using system.stat;

namespace system.stat.events
{
    public interface ICustomStatEvent
    {
        void TouchUnity();
    }
}
