/*
 * Calls the predicate once per Execute and finishes on the first call where it returns true.
 */
using System;

namespace coregame.renderer.maneuver.raw
{
    public class WaitConditionManeuver : Maneuver
    {
        private readonly Func<bool> _predicate;

        public WaitConditionManeuver(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        protected override bool Execute()
        {
            return _predicate();
        }
    }
}
