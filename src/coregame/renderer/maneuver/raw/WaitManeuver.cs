/*
 * Finishes once ElapsedTime exceeds the duration, or on the next Execute after StopWaiting is
 * called, whichever comes first.
 */
namespace coregame.renderer.maneuver.raw
{
    public class WaitManeuver : Maneuver
    {
        readonly double _duration;
        private bool _flag;

        public WaitManeuver(double duration)
        {
            _duration = duration;
        }

        public void StopWaiting()
        {
            _flag = true;
        }

        protected override bool Execute()
        {
            return _flag || ElapsedTime > _duration;
        }
    }
}
