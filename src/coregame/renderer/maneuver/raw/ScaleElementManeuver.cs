/*
 * Sets the element's X and Y scale together, from _from to _to, through the easing curve over
 * _duration of ElapsedTime.
 */
using coregame.renderer.maneuver.raw;
using ui.x.iface;

namespace coregame.renderer.maneuver.raw
{
    public class ScaleElementManeuver : Maneuver
    {
        private readonly IObj _element;

        private readonly double _duration;
        private readonly Easing _easing;
        private double _from;
        private readonly double _to;
      

        public ScaleElementManeuver(IObj element, double fromScale, double toScale, double duration = -1, Easing easing = null)
        {
            _element = element;
            _duration = duration;
            _from = fromScale;
            _to = toScale;
            // A null easing falls back to Easing.Linear.
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init()
        {
            // Init applies the eased start value so the element doesn't show its old scale before
            // the first Execute.
            _element.ScaleX = _from + (_to - _from) * _easing.Map(0);
            _element.ScaleY = _from + (_to - _from) * _easing.Map(0);
        }

        protected override bool Execute()
        {
            double k;
            bool done;

            // With a duration of zero or less (the default is -1), the first Execute jumps
            // straight to the end scale and finishes.
            if (_duration <= 0)
            {
                k = 1;
                done = true;
            }
            else
            {
                // For example, a duration of 0.5 and ElapsedTime 0.25 give k = 0.5. k is clamped
                // at 1 below, so a late frame doesn't go past _to.
                k = ElapsedTime / _duration;
                done = k >= 1;
            }

            if (k > 1) k = 1;
            _element.ScaleX = _from + (_to - _from) * _easing.Map(k);
            _element.ScaleY = _from + (_to - _from) * _easing.Map(k);

            return done;
        }
    }
}
