/*
 * Finishes after numFrames + 1 Execute calls: with 2, the count goes 1, 0, -1, and the third call
 * returns true.
 */
namespace coregame.renderer.maneuver.raw
{
    public class SkipFramesManeuver : Maneuver
    {
        private int _numFrames;

        public SkipFramesManeuver(int numFrames)
        {
            _numFrames = numFrames;
        }

        protected override bool Execute()
        {
            _numFrames--;
            return _numFrames < 0;
        }
    }
}
