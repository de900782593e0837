/*
 * Destroys the element on the first Execute and finishes at once by returning true.
 */
using ui.x.iface;

namespace coregame.renderer.maneuver.raw
{
    public class RemoveElementManeuver : Maneuver
    {
        private readonly IObj _element;

        public RemoveElementManeuver(IObj element)
        {
            _element = element;
        }

        protected override bool Execute()
        {
            _element.Destroy();
            return true;
        }
    }
}
