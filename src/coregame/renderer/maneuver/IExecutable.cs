/*
 * Declares Activate and Tick, each given a time and a storage for adding child executables, and
 * each returning a bool.
 */
using coregame.renderer.maneuver.storage;

namespace coregame.renderer.maneuver
{
    public interface IExecutable
    {
        bool Activate(double time, IManeuverStorage storage);

        bool Tick(double time, IManeuverStorage storage);
    }
}
