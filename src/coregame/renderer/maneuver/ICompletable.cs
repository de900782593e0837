/*
 * Declares one Complete method that takes no arguments and returns no result.
 */
namespace coregame.renderer.maneuver
{
    public interface ICompletable
    {
        void Complete();
    }
}
