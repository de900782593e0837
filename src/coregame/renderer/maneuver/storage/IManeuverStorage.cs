/*
 * Accepts IExecutable children added through its single Add method.
 */
namespace coregame.renderer.maneuver.storage
{
    public interface IManeuverStorage
    {
        void Add(IExecutable child);
    }
}
