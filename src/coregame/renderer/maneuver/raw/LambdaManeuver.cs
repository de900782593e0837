/*
 * Runs an action once, in the tick the maneuver executes, and completes immediately.
 */
using System;

namespace coregame.renderer.maneuver.raw {
	public class LambdaManeuver : Maneuver {
		private readonly Action _action;

		public LambdaManeuver(Action action) {
			_action = action;
		}

		protected override bool Execute() {
			_action();
			return true;
		}
	}
}
