/*
 * Sets the element's scale to 3 × ElapsedTime and finishes once that passes 1. The last frame can
 * leave the scale a little above 1.
 */
using ui.x.iface;

namespace coregame.renderer.maneuver.raw
{
    public class ZoomTrapManeuver : Maneuver
    {
        private readonly IObj _trap;

        public ZoomTrapManeuver(IObj trap)
        {
            _trap = trap;
        }

        protected override bool Execute()
        {
            var scale = ElapsedTime * 3;

            var done = scale > 1;

            _trap.ScaleX = scale;
            _trap.ScaleY = scale;

            return done;
        }
    }
}
