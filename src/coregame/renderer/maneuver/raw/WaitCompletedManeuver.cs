/*
 * Finishes on the first Execute that finds at least one entry in Children.
 */
namespace coregame.renderer.maneuver.raw
{
    public class WaitCompletedManeuver : Maneuver
    {
        protected override bool Execute()
        {
            return Children.Count > 0;
        }
    }
}
