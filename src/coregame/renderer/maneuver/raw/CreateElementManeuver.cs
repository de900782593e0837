/*
 * Attaches a prepared element to its parent when the maneuver first runs and completes in that
 * same tick, so chained effects see it attached.
 */
using ui.x.iface;

namespace coregame.renderer.maneuver.raw {
	public class CreateElementManeuver : Maneuver {
		private readonly IObj _parent;
		private readonly IObj _target;

		public CreateElementManeuver(IObj parent, IObj target) {
			_parent = parent;
			_target = target;
		}

		protected override bool Execute() {
			_parent.Add(_target);
			return true;
		}
	}
}
